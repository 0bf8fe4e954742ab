/*
 * Checks SpeedUpController's ramp and TimeScaleManager's animations by stepping frames at 60 per
 * second. With startTime 1 s and duration 1 s, the modifier stays at 1 for 60 frames, then rises
 * linearly to 1.5 over the next 60.
 */
using DG.Tweening;
using Player;
using UnityEngine;
using Xunit;

public class TweenTests
{
    [Fact]
    public void SpeedUpRampsFromOneToMaxSpeedAfterStartTimeAndRestartsFromOne()
    {
        TestScene.Home();
        GameVariables.Instance.runSpeedVariables = new RunSpeedVariables { startTime = 1f, duration = 1f, maxSpeed = 1.5f, ease = Ease.Linear };
        PlayerController player = PlayerController.Instance();
        SpeedUpController speedUp = player.GetSpeedUpController();

        player.StartSpeedUp();
        // 50 frames is under the 60-frame start delay, so the modifier is still 1.
        Commands.Frames(50);
        Assert.Equal(1f, speedUp.GetSpeedModifier());
        Commands.Frames(30);
        float midway = speedUp.GetSpeedModifier();
        // At 80 frames, the ramp is 20 frames in, about 1.17.
        Assert.InRange(midway, 1.05f, 1.45f);

        player.StartSpeedUp();
        Assert.Equal(1f, speedUp.GetSpeedModifier());
        Commands.Frames(30);
        Assert.Equal(1f, speedUp.GetSpeedModifier());
        Commands.Frames(120);
        // 150 frames after the restart is past 60 + 60, so the ramp has ended at the maximum, and
        // Time.timeScale tracks it.
        Assert.Equal(1.5f, speedUp.GetSpeedModifier(), 3);
        Assert.Equal(1.5f, Time.timeScale, 3);
    }

    [Fact]
    public void TimeScaleManagerAnimatesOnRealTimeAndASetCancelsTheAnimation()
    {
        TestScene.Home();
        TimeScaleManager.SetGameplayTimeScale(0f);
        Commands.Frames(1);
        Assert.Equal(0f, Time.timeScale);

        // Timescale is 0, so this can only advance on real time: 0 to 1 over 30 frames, about 0.5
        // after 15.
        TimeScaleManager.AnimateGameplayTimeScale(1f, 0.5f, Ease.Linear);
        Commands.Frames(15);
        Assert.InRange(Time.timeScale, 0.3f, 0.7f);
        Commands.Frames(20);
        Assert.Equal(1f, Time.timeScale, 3);

        TimeScaleManager.EnterSlowMo(0.2f, 1f);
        Commands.Frames(10);
        TimeScaleManager.SetGameplayTimeScale(0.5f);
        Commands.Frames(70);
        // The set cancelled the 1 s slow-mo, so 70 frames later the scale stays at 0.5 instead of
        // being restored.
        Assert.Equal(0.5f, Time.timeScale, 3);
    }
}
