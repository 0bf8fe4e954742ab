using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A banner shown briefly over a run (BOOST!, CHECKPOINT!, ...). One at a time: a new banner
/// replaces the one still up.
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
        vc.wordArtText.text = TextForWordArt(wordArt);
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

    static string TextForWordArt(WordArt wordArt)
    {
        switch (wordArt)
        {
            case WordArt.Boost:
                return "BOOST!";
            case WordArt.Checkpoint:
                return "CHECKPOINT!";
            case WordArt.GoldRush:
                return "GOLD RUSH!";
            case WordArt.MachineGun:
                return "MACHINE GUN!";
            case WordArt.SuperSaw:
                return "SUPER SAW!";
            case WordArt.Nut:
                return "NUT!";
        }
        return wordArt.ToString();
    }
}
