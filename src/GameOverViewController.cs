/*
 * Fills the game-over screen and handles its buttons and mission rows. LoadGameScore writes the
 * final score and a tally for each category. LoadGameSession shows the coins and gems the session
 * collected and builds the mission rows. A row's claim or skip goes to the mission manager, and on
 * success every row is destroyed and rebuilt from the active missions. Home and play again hand
 * off to GameSceneController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a run: the final tally, what the session collected and the active missions, whose
/// rows claim a completed mission's reward or skip a mission for gems. Home ends the run; play
/// again starts another one.
/// </summary>
public class GameOverViewController : ViewController
{
    public Text scoreText;
    public Text tallyText;
    public Text coinsText;
    public Text gemsText;

    public RectTransform missionsContainer;

    public Button homeButton;
    public Button playAgainButton;

    List<MissionUIElementController> missionRows = new List<MissionUIElementController>();

    /// <summary>
    /// Connects both buttons to their handlers once the base class reports that its start is
    /// complete.
    /// </summary>
    public override void OnStartComplete()
    {
        SetListener(homeButton, HomeButtonTouched);
        SetListener(playAgainButton, PlayAgainButtonTouched);
    }

    public void LoadGameScore(FinalScoreTally tally)
    {
        scoreText.text = tally.finalScore.FormattedInt();
        // Each category shows its count and, in parentheses, the points it earned; the costume
        // bonus has points only. Gems are labelled Nuts here.
        tallyText.text = string.Format(
            "Enemies: {0} ({1})\nCoins: {2} ({3})\nNuts: {4} ({5})\nDeforestation: {6} ({7})\nMissions: {8} ({9})\nSpecial: {10} ({11})\nCheckpoints: {12} ({13})\nCostume bonus: {14}",
            tally.enemyCount, tally.enemyScore.FormattedInt(),
            tally.coinCount, tally.coinScore.FormattedInt(),
            tally.gemCount, tally.gemScore.FormattedInt(),
            tally.deforestationCount, tally.deforestationScore.FormattedInt(),
            tally.missionCompleteCount, tally.missionCompleteScore.FormattedInt(),
            tally.specialBonusCount, tally.specialBonusScore.FormattedInt(),
            tally.checkpointCount, tally.checkpointScore.FormattedInt(),
            tally.costumeBonus.FormattedInt());
    }

    public void LoadGameSession(GameSession session)
    {
        // The plus sign marks amounts the session adds; GameData.AppendGameSession credits them to
        // the wallet.
        coinsText.text = string.Format("+{0}", session.coinsCollected.FormattedInt());
        gemsText.text = string.Format("+{0}", session.gemsCollected.FormattedInt());

        ReloadMissions();
    }

    /// <summary>
    /// One row per active mission; a claimed or skipped mission is replaced by the next one, so the
    /// rows are rebuilt after each.
    /// </summary>
    void ReloadMissions()
    {
        // SafeDestroy tolerates rows that are already gone. Unity destroys objects at the end of
        // the frame, so old and new rows briefly exist together.
        foreach (MissionUIElementController row in missionRows)
        {
            row.SafeDestroy();
        }
        missionRows.Clear();

        foreach (MissionProgress mission in GameData.Instance.missionManager.ActiveMissions())
        {
            GameObject rowObject = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.userInterface.missionUIElement);
            // Passing false keeps the prefab's local layout rather than its world position, so the
            // row sits inside the container.
            rowObject.transform.SetParent(missionsContainer, false);
            MissionUIElementController row = rowObject.GetComponent<MissionUIElementController>();
            row.SetMission(mission);
            // Handlers are subscribed on each new row; old rows are destroyed rather than
            // unsubscribed.
            row.OnMissionClaimed += OnMissionClaimed;
            row.OnMissionSkipped += OnMissionSkipped;
            missionRows.Add(row);
        }
    }

    void OnMissionClaimed(MissionUIElementController controller, MissionProgress mission)
    {
        // Plays the sound and rebuilds the rows only when ClaimMission reports success; otherwise
        // the rows are left as they are.
        if (GameData.Instance.missionManager.ClaimMission(mission))
        {
            SoundEffectsManager.Instance.audioClips.missionAccomplished.PlaySoundEffect(false);
            ReloadMissions();
        }
    }

    void OnMissionSkipped(MissionUIElementController controller, MissionProgress mission)
    {
        if (GameData.Instance.missionManager.SkipMission(mission))
        {
            ReloadMissions();
        }
    }

    void HomeButtonTouched()
    {
        Singleton<GameSceneController>.Instance.QuitToHome();
    }

    void PlayAgainButtonTouched()
    {
        Singleton<GameSceneController>.Instance.PlayAgain();
    }
}
