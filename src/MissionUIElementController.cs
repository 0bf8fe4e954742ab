/*
 * Displays one mission's progress and offers either a skip or a claim button for it. SetMission
 * stores the progress, fills the text, completion bar and coin label, and picks the button mode.
 * The shared click handler then raises OnMissionClaimed or OnMissionSkipped, depending on that
 * mode, passing this controller and the stored progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionUIElementController : MonoBehaviour
{
    public delegate void MissionUIElementButtonDelegate(MissionUIElementController controller, MissionProgress mission);
    public MissionUIElementButtonDelegate OnMissionClaimed;
    public MissionUIElementButtonDelegate OnMissionSkipped;
    
    public Button skipButton;
    public Button claimButton;
    public Text text;
    public Image completionBar;
    public Text coinsText;
    public Image coinImage;
    
    MissionProgress mission;
    MissionUIButtonMode buttonMode = MissionUIButtonMode.Skip;

    void Awake()
    {
        skipButton.onClick.AddListener(ButtonTouched);
        claimButton.onClick.AddListener(ButtonTouched);
    }

    /// <summary>
    /// Both buttons share this handler, and buttonMode decides which event fires; in Hidden mode
    /// neither fires. An event with no subscriber is skipped.
    /// </summary>
    void ButtonTouched()
    {
        if(buttonMode == MissionUIButtonMode.Claim)
        {
            if(OnMissionClaimed != null)
            {
                OnMissionClaimed(this, mission);
            }
        }
        else if(buttonMode == MissionUIButtonMode.Skip)
        {
            if(OnMissionSkipped != null)
            {
                OnMissionSkipped(this, mission);
            }
        }
    }

    public void SetMission(MissionProgress missionProgress)
    {
        mission = missionProgress;

        Mission missionMeta = missionProgress.GetMission();

        // Only additive missions show partial progress. percentComplete is divided by 100 to fit
        // fillAmount, so 40 fills 0.4 of the bar, while single-run missions start empty.
        if(missionMeta.type == Mission.TypeAdditive)
        {
            text.text = missionMeta.name;
            completionBar.fillAmount = missionProgress.percentComplete / 100.0f;
        }
        else
        {
            completionBar.fillAmount = 0.0f;
            text.text = missionMeta.name;
        }

        if(!missionProgress.HasCompleted())
        {
            SetButtonMode(MissionUIButtonMode.Skip);
        }
        else
        {
            // Image clamps fillAmount to the range 0 to 1, so 100 shows a full bar.
            completionBar.fillAmount = 100.0f;
            SetButtonMode(MissionUIButtonMode.Claim);
        }

        coinsText.text = missionMeta.coinReward.FormattedInt();
    }

    public void HideButton()
    {
        SetButtonMode(MissionUIButtonMode.Hidden);
    }

    /// <summary>
    /// Changing the mode also changes what a click does in ButtonTouched.
    /// </summary>
    void SetButtonMode(MissionUIButtonMode mode)
    {
        buttonMode = mode;

        skipButton.gameObject.SetActive(mode != MissionUIButtonMode.Hidden);

        if(mode == MissionUIButtonMode.Hidden)
        {
            skipButton.gameObject.SetActive(false);
            claimButton.gameObject.SetActive(false);
        }
        else if(mode == MissionUIButtonMode.Skip)
        {
            skipButton.gameObject.SetActive(true);
            claimButton.gameObject.SetActive(false);
        }
        else if(mode == MissionUIButtonMode.Claim)
        {
            skipButton.gameObject.SetActive(false);
            claimButton.gameObject.SetActive(true);
        }
    }

    enum MissionUIButtonMode
    {
        Skip,
        Claim,
        Hidden
    }
}
