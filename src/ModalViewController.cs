using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog over every other screen. Its ModalStyle picks the layout: normal has a done button,
/// yesNo a done and a cancel button, watchAd a done and a cancel button with the coin icon.
/// </summary>
public class ModalViewController : ViewController
{
    public delegate void ModalCompletion(bool donePressed, bool cancelPressed);

    /// <summary>
    /// The button a temporary modal offers besides closing on its own.
    /// </summary>
    public enum ModalButtonType
    {
        None,
        Done
    }

    public const int defaultSortingOrder = 100;

    public Text messageText;
    public Button doneButton;
    public Text doneButtonText;
    public Button cancelButton;
    public Text cancelButtonText;
    public Image coinIcon;

    ModalCompletion completion;
    ViewControllerCallBack tempCompletion;
    bool closed;

    public static ModalViewController ShowModal(string message, ModalCompletion completion)
    {
        var modal = CreateModal(message, ModalStyle.normal, defaultSortingOrder);
        modal.completion = completion;
        return modal;
    }

    /// <summary>
    /// A yes/no dialog with the watch-ad look: done means watch, cancel carries cancelTitle.
    /// </summary>
    public static ModalViewController ShowAdModal(string message, string cancelTitle, ModalCompletion completion)
    {
        var modal = CreateModal(message, ModalStyle.watchAd, defaultSortingOrder);
        modal.cancelButtonText.text = cancelTitle;
        modal.completion = completion;
        return modal;
    }

    /// <summary>
    /// Closes itself after duration seconds of real time, or earlier when its done button is
    /// pressed; completion is called once either way.
    /// </summary>
    public static ModalViewController ShowTempModal(string message, float duration, ViewControllerCallBack completion = null, int sortingOrder = defaultSortingOrder, ModalButtonType modalButtonType = ModalButtonType.None)
    {
        var modal = CreateModal(message, ModalStyle.normal, sortingOrder);
        modal.tempCompletion = completion;
        modal.ShowCancelButton(false);
        modal.ShowCoinIcon(false);
        modal.ShowDoneButton(modalButtonType == ModalButtonType.Done);
        modal.StartCoroutine(modal.CloseAfterRealTime(duration));
        return modal;
    }

    static ModalViewController CreateModal(string message, ModalStyle style, int sortingOrder)
    {
        var modal = ViewControllerManager.GetVC<ModalViewController>();
        modal.GetComponent<Canvas>().sortingOrder = sortingOrder;
        modal.messageText.text = message;
        modal.SetStyle(style);

        modal.SetListener(modal.doneButton, modal.DoneButtonTouched);
        modal.SetListener(modal.cancelButton, modal.CancelButtonTouched);

        modal.Show(true);
        return modal;
    }

    void SetStyle(ModalStyle style)
    {
        doneButtonText.text = style == ModalStyle.watchAd ? "Watch" : style == ModalStyle.yesNo ? "Yes" : "OK";
        cancelButtonText.text = "No";

        ShowDoneButton(true);
        ShowCancelButton(style != ModalStyle.normal);
        ShowCoinIcon(style == ModalStyle.watchAd);
    }

    public void ShowCancelButton(bool show)
    {
        cancelButton.gameObject.SetActive(show);
        cancelButtonText.gameObject.SetActive(show);
    }

    public void ShowDoneButton(bool show)
    {
        doneButton.gameObject.SetActive(show);
        doneButtonText.gameObject.SetActive(show);
    }

    public void ShowCoinIcon(bool show)
    {
        coinIcon.gameObject.SetActive(show);
    }

    IEnumerator CloseAfterRealTime(float duration)
    {
        yield return new WaitForSecondsRealtime(duration);
        Close(false, false);
    }

    void DoneButtonTouched()
    {
        Close(true, false);
    }

    void CancelButtonTouched()
    {
        Close(false, true);
    }

    /// <summary>
    /// The dialog hides and destroys itself before the completion runs, so a completion that opens
    /// another modal is not covered by this one.
    /// </summary>
    void Close(bool donePressed, bool cancelPressed)
    {
        if (closed)
        {
            return;
        }

        closed = true;

        Hide(false, () => {
            this.SafeDestroy();
        });

        if (completion != null)
        {
            completion(donePressed, cancelPressed);
        }

        if (tempCompletion != null)
        {
            tempCompletion();
        }
    }
}
