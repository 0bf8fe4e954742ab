using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bar behind the menu screens. The screen in front chooses what it shows through
/// GetBaseViewMode. The play button opens the pre-game screen; the saws, costumes and map buttons
/// have no screen to open.
/// </summary>
public class BaseNavViewController : ViewController
{
    public enum BaseViewMode
    {
        Unchanged,
        NavButtonsAndWaynesawAndLogo,
        BackgroundOnly
    }

    public Button playButton;
    public Button sawsButton;
    public Button costumesButton;
    public Button mapButton;

    public override void OnStartComplete()
    {
        SetListener(playButton, PlayButtonTouched);
        playButton.MakeBounceOnClick(true);
    }

    /// <summary>
    /// Unchanged leaves the bar as it is; any other mode also brings the bar back if it was hidden.
    /// </summary>
    public void SetViewMode(BaseViewMode mode, bool animated)
    {
        if (mode == BaseViewMode.Unchanged)
        {
            return;
        }

        bool showNavButtons = mode == BaseViewMode.NavButtonsAndWaynesawAndLogo;
        playButton.gameObject.SetActive(showNavButtons);
        sawsButton.gameObject.SetActive(showNavButtons);
        costumesButton.gameObject.SetActive(showNavButtons);
        mapButton.gameObject.SetActive(showNavButtons);

        if (!isShowing)
        {
            Show(animated);
        }
    }

    void PlayButtonTouched()
    {
        Singleton<GameSceneController>.Instance.ShowPregamePowerUps();
    }
}
