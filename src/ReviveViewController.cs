/*
 * Runs the revive offer: ShowRevive fills in the cost, shows the view and starts a real-time
 * countdown drawn on bar. The outcome reaches the caller through completion, from the revive or
 * accept-death buttons or from the countdown reaching zero. The currency button instead stops the
 * countdown and calls PushPurchasePopUp. While the view is enabled, wallet changes re-run Reload
 * so the revive button tracks affordability.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ReviveViewController : ViewController {
    public delegate void ReviveControllerCompletion(bool revived, bool cancelled, bool timedOut);

    public Button currencyButton;
    public Button reviveButton;
    public Button acceptDeathButton;
    public Text reviveCostText;

    public UIBar bar;

    private ReviveControllerCompletion completion;

    private GameRevive revive;

    private bool cancelledCountdown;

    private Coroutine countDown;

	public override void OnStartComplete() {
        SetListener(currencyButton, CurrencyButtonTouched);
        SetListener(reviveButton, ReviveButtonTouched);
        SetListener(acceptDeathButton, AcceptDeathButtonTouched);
	}

	public static void ShowRevive(GameRevive revive, ReviveControllerCompletion completion) {
        var vc = ViewControllerManager.GetVC<ReviveViewController>();

        vc.revive = revive;
        vc.reviveCostText.text = string.Format("{0}", revive.gemsCost);

        vc.Reload();
		vc.Show(true, null);
        vc.completion = completion;

        vc.StartCountdown();
	}

    public void Reload() {
        var image = reviveButton.GetComponent<Image>();
        var c = image.color;

        // An unaffordable revive dims the button to half alpha and disables it so clicks are
        // ignored.
        if (revive.CanAfford()) {
            c.a = 1.0f;
            reviveButton.enabled = true;
        } else {
            c.a = 0.5f;
            reviveButton.enabled = false;
        }
        image.color = c;
    }

    void OnEnable() {
        // Subscribing only while enabled keeps the static event from calling into a hidden or
        // destroyed view.
        GameData.OnWalletValueChanged += OnWalletValueChanged;
    }

    void OnDisable() {
        GameData.OnWalletValueChanged -= OnWalletValueChanged;
    }

    void OnWalletValueChanged(GameCurrencyWallet wallet) {
        Reload();
    }

    private void OnTimeout() {
        Finish(
            reviveTouched: false,
            cancelled: false,
            timedOut: true
        );
    }

    private void StartCountdown() {
        countDown = StartCoroutine(CountDownRoutine());
    }

    private void StopCountDown() {
        // After this no timeout fires; the offer waits for the revive or accept-death button.
        cancelledCountdown = true;
        StopCoroutine(countDown);
    }

    private IEnumerator CountDownRoutine() {
        float secondsLeft = GameRevive.secondsToRevive;

        float totalTime = GameRevive.secondsToRevive;
        UpdateTimer(secondsLeft, totalTime);

        //Slight delay before starting the countdown.
        yield return new WaitForSecondsRealtime(0.5f);

        // Real-time waits keep counting while Time.timeScale is zero, and each wait lasts at least
        // its interval, so the run takes a little over 0.5 plus secondsToRevive seconds. If
        // secondsToRevive were 5, it would take 167 steps, and the last fill passed would be
        // slightly below zero.
        while (secondsLeft > 0.0f) {
            float updateInterval = 0.03f;
            yield return new WaitForSecondsRealtime(updateInterval);
            secondsLeft -= updateInterval;
            UpdateTimer(secondsLeft, totalTime);
        }

        if (!cancelledCountdown) {
            OnTimeout();
        }
    }

    private void UpdateTimer(float secondsLeft, float totalTime) {
        bar.SetFillAmount(secondsLeft/totalTime);
    }

    private void CurrencyButtonTouched() {
        StopCountDown();

        Singleton<GameSceneController>.Instance.PushPurchasePopUp();
    }

    private void ReviveButtonTouched() {
        // The coroutine keeps running; this flag alone stops it from calling OnTimeout and
        // completion a second time.
        cancelledCountdown = true;
        Finish(
            reviveTouched: true,
            cancelled: false,
            timedOut: false
        );
    }

    private void AcceptDeathButtonTouched() {
        cancelledCountdown = true;
        Finish(
            reviveTouched: false,
            cancelled: true,
            timedOut: false
        );
    }

    private void Finish(bool reviveTouched, bool cancelled, bool timedOut) {
        // completion is called right after Hide is requested, not from its callback, which only
        // destroys the view.
        Hide(true, () => {
            this.SafeDestroy();
        });

        if (completion != null) {
            completion(reviveTouched, cancelled, timedOut);
        }
    }
}
