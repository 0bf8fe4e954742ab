using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The HUD of a run: points, coins and gems, the combo counter, the saw and super saw meters, the
/// active missions and short text popups. GameController makes a new one for every run.
/// </summary>
public class UIController : ViewController
{
    public Text pointsText;
    public Text coinsText;
    public Text gemsText;
    public Text comboText;

    public UIBar sawMeter;
    public UIBar superSawMeter;
    public Image superSawActiveImage;

    public RectTransform missionsContainer;

    public float pointsCountDuration = 0.5f;
    public float textPopupDuration = 1f;
    public float missionPromptDuration = 3f;
    public float comboPopDuration = 0.2f;
    public float sawMeterShowDuration = 0.2f;
    public float sawMeterFlashDuration = 0.15f;
    public Color sawMeterExhaustedColor = new Color(1f, 0f, 0f, 1f);

    TextCounter pointsCounter;
    int displayedPoints;

    Sequence comboTimer;
    Sequence missionPromptTimer;
    Tweener sawMeterFlash;
    Color sawMeterColor;
    bool flashingSawMeter;

    List<MissionUIElementController> missionRows = new List<MissionUIElementController>();

    public void SetPoints(int points, bool animated)
    {
        if (pointsCounter == null)
        {
            pointsCounter = new TextCounter(pointsText);
        }

        if (animated)
        {
            pointsCounter.StartCount(displayedPoints, points, pointsCountDuration);
        }
        else
        {
            pointsCounter.countingAnimation.Kill();
            pointsText.text = points.FormattedInt();
        }

        displayedPoints = points;
    }

    public void SetCurrency(int coins, int gems)
    {
        coinsText.text = coins.FormattedInt();
        gemsText.text = gems.FormattedInt();
    }

    /// <summary>
    /// Shows the combo count; it disappears when no kill extends the combo within interval seconds.
    /// </summary>
    public void SetCombo(int count, float interval, bool animated)
    {
        comboText.gameObject.SetActive(true);
        comboText.text = string.Format("x{0}", count);

        if (animated)
        {
            comboText.transform.localScale = Vector3.one * 1.5f;
            comboText.transform.DOScale(1f, comboPopDuration);
        }

        KillTween(comboTimer);
        comboTimer = DOTween.Sequence();
        comboTimer.AppendInterval(interval);
        comboTimer.AppendCallback(() => {
            comboText.gameObject.SetActive(false);
        });
    }

    public void ShowTextPopup(string text)
    {
        ViewControllerManager.GetVC<SimpleTextViewController>().ShowWithText(text, textPopupDuration);
    }

    /// <summary>
    /// An exhausted saw meter flashes until it is no longer exhausted.
    /// </summary>
    public void FlashSawMeter(bool exhausted)
    {
        if (exhausted == flashingSawMeter)
        {
            return;
        }

        flashingSawMeter = exhausted;
        Image meterImage = sawMeter.filledImage;

        if (exhausted)
        {
            sawMeterColor = meterImage.color;
            sawMeterFlash = meterImage.DOColor(sawMeterExhaustedColor, sawMeterFlashDuration).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            KillTween(sawMeterFlash);
            sawMeterFlash = null;
            meterImage.color = sawMeterColor;
        }
    }

    /// <summary>
    /// The meter runs from 0 (empty) to 1 (full).
    /// </summary>
    public void SetSawMeterPercentage(float meter, float previousMeterValue, bool userInteraction, GenericTouch touch)
    {
        sawMeter.SetFillAmount(meter);
    }

    /// <summary>
    /// Shows or hides the saw meter, and the super saw meter with it when includeSuperSawMeter is set.
    /// </summary>
    public void SetShowSawMeter(bool show, bool animated, bool includeSuperSawMeter)
    {
        SetShowBar(sawMeter, show, animated);
        if (includeSuperSawMeter)
        {
            SetShowBar(superSawMeter, show, animated);
        }
    }

    /// <summary>
    /// Once super saw is off the saw meter comes back.
    /// </summary>
    public void SetSuperSawActive(bool active)
    {
        superSawActiveImage.gameObject.SetActive(active);
        if (!active)
        {
            SetShowSawMeter(true, true, false);
        }
    }

    public void SetSuperSawPercentage(float percentage, bool active)
    {
        superSawMeter.SetFillAmount(percentage);
    }

    /// <summary>
    /// Fills the mission list with rows without buttons; ShowMissionPrompt shows it.
    /// </summary>
    public void LoadMissions(List<MissionProgress> missions)
    {
        foreach (MissionUIElementController row in missionRows)
        {
            row.SafeDestroy();
        }
        missionRows.Clear();

        foreach (MissionProgress mission in missions)
        {
            GameObject rowObject = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.userInterface.missionUINoButtons);
            rowObject.transform.SetParent(missionsContainer, false);
            MissionUIElementController row = rowObject.GetComponent<MissionUIElementController>();
            row.SetMission(mission);
            row.HideButton();
            missionRows.Add(row);
        }

        missionsContainer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the mission list for missionPromptDuration seconds at the start of a run.
    /// </summary>
    public void ShowMissionPrompt()
    {
        missionsContainer.gameObject.SetActive(true);

        KillTween(missionPromptTimer);
        missionPromptTimer = DOTween.Sequence();
        missionPromptTimer.AppendInterval(missionPromptDuration);
        missionPromptTimer.AppendCallback(() => {
            missionsContainer.gameObject.SetActive(false);
        });
    }

    void SetShowBar(UIBar bar, bool show, bool animated)
    {
        if (bar.gameObject.activeSelf == show)
        {
            return;
        }

        bar.gameObject.SetActive(show);
        if (show && animated)
        {
            bar.transform.localScale = Vector3.zero;
            bar.transform.DOScale(1f, sawMeterShowDuration);
        }
    }

    void KillTween(Tween tween)
    {
        if (tween != null)
        {
            tween.Kill();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        KillTween(comboTimer);
        KillTween(missionPromptTimer);
        KillTween(sawMeterFlash);
    }
}
