using Player;
using UnityEngine;
using Xunit;

// The debug tools, joined, through the scene SceneBuilder builds.
public class DebugTests
{
    static Debugging RunWithTutorialShown()
    {
        TestScene.Home();
        Assert.True(TestScene.Play().IsPlaying);
        return Debugging.Instance;
    }

    [Fact]
    public void TriggerTakesEffectOnTheNextFrameAndIsCleared()
    {
        Debugging debugging = RunWithTutorialShown();
        debugging.gameplayTriggers.popupText = "Debug popup";
        debugging.gameplayTriggers.showTextPopup = true;
        Commands.Frames(1);
        Assert.False(debugging.gameplayTriggers.showTextPopup);
        Assert.Contains("Debug popup", Commands.Screen());
    }

    [Fact]
    public void KeysStartBoostGoldRushMachineGunAndSuperSawAndKeyGTogglesGodMode()
    {
        Debugging debugging = RunWithTutorialShown();
        Commands.Key(KeyCode.S);
        Assert.NotNull(PlayerController.Instance().GetComponent<BoostPadSpeedController>());
        Commands.Key(KeyCode.R);
        Assert.Contains(WordArt.GoldRush.ToString(), Commands.Screen());
        Commands.Key(KeyCode.M);
        Assert.True(PlayerController.Instance().GetMachineGun().activeSelf);
        Assert.False(PlayerController.Instance().superSawModeActive);
        Commands.Key(KeyCode.A);
        Assert.True(PlayerController.Instance().superSawModeActive);
        Assert.False(debugging.gameplayTriggers.startSuperSaw);

        Commands.Key(KeyCode.G);
        Assert.True(debugging.gameplayModifiers.godMode);
        Commands.Key(KeyCode.G);
        Assert.False(debugging.gameplayModifiers.godMode);
    }

    [Fact]
    public void DebugPanelTogglesGodModeAndTheFpsDisplayAndItsDoneButtonHidesIt()
    {
        TestScene.Home();
        Assert.True(Commands.Tap("God Mode"));
        Assert.True(Debugging.Instance.gameplayModifiers.godMode);

        Assert.True(Commands.Tap("Show FPS"));
        Commands.Frames(2);
        FramesPerSecondUI fps = Object.FindObjectOfType<FramesPerSecondUI>();
        Assert.True(Debugging.Instance.logging.showFramesPerSecond && fps.gameObject.activeInHierarchy);
        Assert.False(string.IsNullOrEmpty(fps.text.text));
        Assert.True(Commands.Tap("Show FPS"));
        Assert.Null(Object.FindObjectOfType<FramesPerSecondUI>());

        Assert.True(Commands.Tap("doneButton"));
        Assert.False(Commands.Tap("God Mode"));
    }
}
