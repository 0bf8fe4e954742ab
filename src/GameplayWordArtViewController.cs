using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A banner shown briefly over a run; its text, the word art's name, stands in for the art. One
/// at a time: a new banner replaces the one still up.
/// </summary>
public class GameplayWordArtViewController : ViewController
{
    static GameplayWordArtViewController current;

    public Text wordArtText;

    public float displayDuration = 1f;
    public float popDuration = 0.2f;

    public static void ShowPopup(WordArt wordArt)
    {
        if (current != null)
        {
            current.SafeDestroy();
        }

        var vc = ViewControllerManager.GetVC<GameplayWordArtViewController>();
        current = vc;
        vc.wordArtText.text = wordArt.ToString();
        vc.Show(false);

        // Real time, so a banner shown in slow motion or while paused still goes away.
        vc.wordArtText.transform.localScale = Vector3.zero;
        vc.wordArtText.transform.DOScale(1f, vc.popDuration).SetUpdate(true);
        TimingHelper.PerformActionAfterRealTimeDelay(vc.displayDuration, () => {
            if (vc != null)
            {
                vc.Hide(true, () => {
                    vc.SafeDestroy();
                });
            }
        });
    }
}
