/*
 * Shows a bar through its image's fill amount, which Unity's Image keeps between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBar : MonoBehaviour {
    public Text textLabel;
    public Image filledImage;

    public void SetFillAmount(float filled) {
        filledImage.fillAmount = filled;
    }
}
