using System;
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine.Advertisements;
using Xunit;

// GameData and the classes it holds, as the screens and the run use them.
public class SaveDataTests
{
    static Checkpoint WoodsCheckpoint(int number)
    {
        return new Checkpoint { levelID = GameLevel.WoodsZone1.identifier, number = number, dateTime = PersistedDateTime.Now() };
    }

    [Fact]
    public void SaveSurvivesAFreshLoad()
    {
        string dir = TestScene.Boot();
        GameData saved = GameData.Instance;
        saved.HasShownTutorial = true;
        GameSession session = new GameSession { coinsCollected = 30, gemsCollected = 2, startTime = PersistedDateTime.Now() };
        session.checkPoints.Add(WoodsCheckpoint(2));
        session.checkPoints.Add(WoodsCheckpoint(1));
        saved.AppendGameSession(session);

        TestScene.Boot();
        Assert.Equal(0, GameData.Instance.GetWallet().coins);
        TestScene.Boot(dir);
        GameData loaded = GameData.Instance;
        Assert.NotSame(saved, loaded);
        Assert.True(loaded.HasShownTutorial);
        Assert.Equal(30, loaded.GetWallet().coins);
        Assert.Equal(2, loaded.GetWallet().gems);
        Assert.Single(loaded.gameSessions);
        Assert.Equal(2, loaded.LastCheckpointForLevel(GameLevel.WoodsZone1.identifier).number);
        Assert.Null(loaded.LastCheckpointForLevel("elsewhere"));
    }

    [Fact]
    public void SkinnerBoxRefreshedByAnAdOpensAndPays()
    {
        TestScene.Home();
        SkinnerBoxHistory history = GameData.Instance.skinnerBoxHistory;
        TimeSpan interval = SkinnerBox.TimeSpanBetweenBoxes();
        Assert.Equal(GameData.Instance.dateInstalled.value + interval, history.DateNextBoxAvailable());

        Assert.True(Commands.Tap("skinnerBoxButton"));
        Advertisement.StandInAdReady = true;
        Advertisement.StandInResult = ShowResult.Finished;
        Assert.True(Commands.Tap("doneButton"));
        Assert.True(history.DateNextBoxAvailable() <= DateTime.Now);
        Assert.NotNull(ShownAd.MostRecentlyShownAd("adContenxtSkinnerBox"));

        Commands.Frames(60);
        Assert.True(Commands.Tap("skinnerBoxButton"));
        Commands.Frames(60);
        Assert.True(Commands.Tap("tapButton"));
        SkinnerBox box = history.LastOpenedBox();
        Assert.InRange(box.coinsReward, 20, 30);
        Assert.Equal(box.coinsReward, GameData.Instance.GetWallet().coins);
        Assert.Equal(box.dateOpened.value + interval, history.DateNextBoxAvailable());
        Commands.Frames(180);
        Assert.Equal(box.coinsReward + " Coins!", UnityEngine.Object.FindObjectOfType<SkinnerBoxViewController>().rewardText.text);
    }

    static GameSession SquirrelKills(int kills)
    {
        GameSession session = new GameSession();
        for (int i = 0; i < kills; i++)
        {
            session.AddEnemyKill("Squirrel");
        }
        return session;
    }

    [Fact]
    public void SingleRunMissionCountsOneSessionWhileAdditiveSumsThem()
    {
        TestScene.Boot();
        MissionManager missions = GameData.Instance.missionManager;
        MissionProgress single = new MissionProgress(Mission.KillSquirrelSinglePlaythrough5.identifier);
        MissionProgress additive = new MissionProgress(Mission.KillSquirrelAdditive1.identifier);
        List<GameSession> history = new List<GameSession> { SquirrelKills(6) };

        Assert.Equal(new[] { additive }, missions.GetAndMarkCompleted(new List<MissionProgress> { single, additive }, SquirrelKills(6), history));
        Assert.False(single.HasCompleted());
        Assert.Equal(60f, single.percentComplete);

        Assert.Equal(new[] { single }, missions.GetAndMarkCompleted(new List<MissionProgress> { single, additive }, SquirrelKills(10), history));
    }

    [Fact]
    public void EachCheckpointGetsItsSegmentsThenTheCheckpointSegment()
    {
        TestScene.Boot();
        GameLevel level = GameLevel.WoodsZone1;
        List<WorldSegmentTag.Value> segments = WorldSegmentTransitions.GenerateSegments(level, 0, 6);
        // The first checkpoint is a fixed sequence: the tutorial segment.
        Assert.Equal(WorldSegmentTag.Value.Tutorial, segments[0]);
        Assert.Equal(WorldSegmentTag.Value.WooodsCheckpoint1, segments[1]);
        int at = 2;
        for (int n = 1; n <= 5; n++)
        {
            WorldSegmentSequence sequence = level.SequenceForCheckpoint(n);
            for (int i = 0; i < sequence.segmentsPerCheckpoint; i++, at++)
            {
                Assert.Contains(sequence.categoryWeights.Keys, c => WorldSegmentTransitions.segmentCategories[c].Contains(segments[at]));
            }
            Assert.Equal(WorldSegmentTag.Value.WooodsCheckpoint1, segments[at++]);
        }
        Assert.Equal(at, segments.Count);
    }
}
