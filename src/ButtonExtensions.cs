using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class ButtonExtensions
{
    /// <summary>
    /// Punches the button's scale on every click, with the default ButtonBounce. ignoreTimeScale
    /// lets the bounce run while the game is paused (time scale 0).
    /// </summary>
    public static void MakeBounceOnClick(this Button button, bool ignoreTimeScale = false)
    {
        button.MakeBounceOnClickWithParams(new ButtonBounce(), ignoreTimeScale);
    }

    public static void MakeBounceOnClickWithParams(this Button button, ButtonBounce bounce, bool ignoreTimeScale)
    {
        button.onClick.AddListener(() => {
            Tweener punch = button.transform.DOScale(Vector3.one * (1 + bounce.bounceStrength), bounce.duration / (2 * bounce.vibrato)).SetLoops(2 * bounce.vibrato, LoopType.Yoyo);
            if (ignoreTimeScale)
            {
                punch.IgnoreTimeScale();
            }
        });
    }

    /// <summary>
    /// After each click the button stops taking taps for the given seconds of real time.
    /// </summary>
    public static void DisableDoubleTap(this Button button, float seconds)
    {
        button.onClick.AddListener(() => {
            button.interactable = false;
            TimingHelper.PerformActionAfterRealTimeDelay(seconds, () => {
                if (button != null)
                {
                    button.interactable = true;
                }
            });
        });
    }
}
