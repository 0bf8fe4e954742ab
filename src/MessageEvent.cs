using UnityEngine;

/// <summary>
/// A message a MessageEventTrigger in a segment sends when the player passes it. messageTag says
/// who it is for, message what happened.
/// </summary>
[System.Serializable]
public class MessageEvent
{
    public static string tagTutorial = "Tutorial";
    public static string tagCheckpoint = "Checkpoint";

    public static string tutorialStart = "TutorialStart";
    public static string tutorialSwipeLeft = "TutorialSwipeLeft";
    public static string tutorialSwipeRight = "TutorialSwipeRight";
    public static string tutorialSwipeJump = "TutorialSwipeJump";
    public static string tutorialSawModeHoldDown = "TutorialSawModeHoldDown";
    public static string tutorialSawModeHoldDown2 = "TutorialSawModeHoldDown2";
    public static string tutorialPayGold = "TutorialPayGold";
    public static string tutorialLookOutForNuts = "TutorialLookOutForNuts";
    public static string tutorialUpgradeAbilities = "TutorialUpgradeAbilities";
    public static string tutorialRestartPoint = "TutorialRestartPoint";

    public string messageTag;
    public string message;

    /// <summary>
    /// The trigger's object, set when the event is sent.
    /// </summary>
    [HideInInspector]
    public GameObject sender;
}
