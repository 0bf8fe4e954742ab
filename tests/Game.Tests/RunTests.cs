using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

public class RunTests
{
    // Boots and starts a run as the player does (start, home, pre-game play), tutorial already seen.
    static PlayerController StartRun(string dataDir = null)
    {
        TestScene.Home(dataDir);
        PlayerController player = TestScene.Play();
        Assert.True(player.IsPlaying);
        return player;
    }

    static void PlaceAhead(GameObject prefab, PlayerController player)
    {
        UnityEngine.Object.Instantiate(prefab).transform.position = player.transform.position + new Vector3(0f, 0f, 3f);
    }

    [Fact]
    public void ACoinInThePathRaisesTheScoreAndTheSessionCoins()
    {
        PlayerController player = StartRun();
        UIController hud = UnityEngine.Object.FindObjectOfType<UIController>();
        Assert.Equal("0", hud.pointsText.text);
        Assert.Equal("0", hud.coinsText.text);
        PlaceAhead(PrefabFetcher.Instance.gameplayCollectibles.coin, player);
        Commands.Frames(90);
        Assert.Equal("10", hud.pointsText.text);
        Assert.Equal("1", hud.coinsText.text);
    }

    [Fact]
    public void CrossingCheckpointsNumbersThemAfterTheLevelsLastSavedOne()
    {
        // A session of an earlier process saved checkpoint 4.
        string dir = TestScene.Boot();
        GameSession earlier = new GameSession();
        earlier.checkPoints.Add(new Checkpoint { levelID = GameData.Instance.selectedLevel, number = 4 });
        GameData.Instance.gameSessions.Add(earlier);
        GameData.Instance.Save();
        PlayerController player = StartRun(dir);
        // The rebuilt world follows the plan: each segment after the start segment holds its planned tag.
        WorldBuilder builder = WorldBuilder.Instance;
        List<WorldSegmentTag.Value> plan = (List<WorldSegmentTag.Value>)typeof(WorldBuilder).GetField("segmentSequence", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(builder);
        List<WorldSegment> built = (List<WorldSegment>)typeof(WorldBuilder).GetField("segments", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(builder);
        Assert.Equal(WorldSegmentTag.Value.StartSegment, built[0].GetSegmentTag());
        Assert.All(built.Skip(1), segment => Assert.Equal(plan[segment.sequenceIDX], segment.GetSegmentTag()));
        FieldInfo field = typeof(GameController).GetField("sessionCheckpoints", BindingFlags.NonPublic | BindingFlags.Instance);
        List<Checkpoint> crossed = (List<Checkpoint>)field.GetValue(UnityEngine.Object.FindObjectOfType<GameController>());
        List<float> crossedAt = new List<float>();
        for (int i = 0; i < 1500 && crossed.Count < 2; i++)
        {
            Commands.Frames(1);
            if (crossed.Count > crossedAt.Count)
            {
                crossedAt.Add(player.transform.position.z);
            }
        }
        Assert.Equal(new[] { 5, 6 }, crossed.Select(c => c.number));
        Assert.True(crossedAt[1] - crossedAt[0] > 20f); // two checkpoints, not one counted twice
    }

    [Fact]
    public void ASwipeRightMovesOneLaneRightButNotPastLaneThree()
    {
        PlayerController player = StartRun();
        Assert.Equal(2, player.GetCurrentLane());
        foreach (int lane in new[] { 3, 3 })
        {
            Commands.Swipe("right");
            Commands.Frames(30);
            Assert.Equal(lane, player.GetCurrentLane());
            Assert.Equal(WorldBuilder.xCoordinateForLane(3), player.transform.position.x, 3);
        }
    }

    [Fact]
    public void ASwipeUpJumpsAndLandsAgain()
    {
        PlayerController player = StartRun();
        Commands.Swipe("up");
        Assert.True(player.transform.position.y > 0.2f);
        Commands.Frames(60);
        Assert.Equal(0f, player.transform.position.y, 3);
        Assert.True(player.IsPlaying);
    }

    [Fact]
    public void HoldingDrainsTheSawMeterReleasingRechargesItAndAnEmptyMeterExhaustsSawMode()
    {
        PlayerController player = StartRun();
        float meter = 1f;
        bool exhausted = false;
        PlayerController.PlayerSawMeterUpdate onMeter = (p, value, previous, touching, touch) => meter = value;
        PlayerController.PlayerSawModeExhaustedUpdate onExhausted = (p, value) => exhausted = value;
        PlayerController.OnSawMeterUpdate += onMeter;
        PlayerController.OnSawModeExhaustedUpdate += onExhausted;
        try
        {
            Commands.Hold();
            Assert.True(player.sawModeActive);
            float x = player.transform.position.x;
            Commands.Swipe("left"); // a drag while holding steers
            Assert.True(player.transform.position.x < x);
            Commands.Frames(30);
            float drained = meter;
            Assert.InRange(drained, 0.5f, 0.95f);
            Commands.Release();
            Assert.False(player.sawModeActive);
            Commands.Frames(30);
            Assert.True(meter > drained);

            Commands.Hold();
            Commands.Frames(200);
            Assert.True(exhausted);
            Assert.False(player.sawModeActive);
            Commands.Release();
            Commands.Hold();
            Assert.False(player.sawModeActive);
            Commands.Release();
            Commands.Frames(200);
            Assert.False(exhausted);
            Assert.Equal(1f, meter);
        }
        finally
        {
            PlayerController.OnSawMeterUpdate -= onMeter;
            PlayerController.OnSawModeExhaustedUpdate -= onExhausted;
        }
    }

    [Fact]
    public void ASpeedPadRunsTheBoostThroughItsPhasesBackToNormalSpeed()
    {
        PlayerController player = StartRun();
        float normal = player.RunningSpeed();
        PlaceAhead(PrefabFetcher.Instance.otherGameplayPrefabs.speedBoost, player);
        List<SpeedBoostPhase> phases = new List<SpeedBoostPhase>();
        float top = 0f;
        for (int i = 0; i < 240; i++)
        {
            Commands.Frames(1);
            BoostPadSpeedController boost = player.GetComponent<BoostPadSpeedController>();
            if (boost != null && (phases.Count == 0 || phases[phases.Count - 1] != boost.phase))
            {
                phases.Add(boost.phase);
            }
            top = Math.Max(top, player.RunningSpeed());
        }
        Assert.Equal(new[] { SpeedBoostPhase.accelerating, SpeedBoostPhase.maxSpeed, SpeedBoostPhase.decelerating }, phases.Take(3));
        Assert.Equal(GameVariables.Instance.boostPadParams.speedMax, top, 3);
        Assert.True(top > normal);
        Assert.Null(player.GetComponent<BoostPadSpeedController>());
        Assert.Equal(PlayerGameplayMode.Normal, player.GetCurrentMode());
        Assert.Equal(normal, player.RunningSpeed());
    }

    [Fact]
    public void InSawModeEnemiesInThePathDieAndTheThirdKillInARowScoresTheCombo()
    {
        PlayerController player = StartRun();
        Commands.Hold();
        Assert.True(player.sawModeActive);
        for (int i = 0; i < 3; i++)
        {
            UnityEngine.Object.Instantiate(PrefabFetcher.Instance.enemies.squirrel).transform.position = player.transform.position + new Vector3(0f, 0f, 3f + 2f * i);
        }
        Commands.Frames(60);
        Commands.Release();
        Commands.Frames(60);
        UIController hud = UnityEngine.Object.FindObjectOfType<UIController>();
        Assert.Equal("x3", hud.comboText.text);
        Assert.Equal("40", hud.pointsText.text); // 10 and 10, then 10 doubled by the combo
        Assert.True(player.IsPlaying);
    }
}
