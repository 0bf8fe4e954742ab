using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public delegate void ViewControllerCallBack();

/// <summary>
/// Base of every screen. A screen is a copy of a prefab made by ViewControllerManager; its root holds
/// a Canvas and a CanvasGroup, which Show and Hide fade. Subclasses wire their buttons in
/// OnStartComplete. Some subclasses declare their own Awake, so nothing here depends on one.
/// </summary>
public class ViewController : MonoBehaviour
{
    public float fadeDuration = 0.25f;

    /// <summary>
    /// True between a Show and the next Hide.
    /// </summary>
    protected bool isShowing;

    Tweener fadeTween;

    /// <summary>
    /// Runs once, before the first frame this screen is active, after every field has been set.
    /// </summary>
    protected virtual void Start()
    {
        OnStartComplete();
    }

    public virtual void OnStartComplete()
    {
    }

    /// <summary>
    /// The mode the bar behind the menus takes while this screen is in front; the default leaves
    /// the bar as it is.
    /// </summary>
    public virtual BaseNavViewController.BaseViewMode GetBaseViewMode()
    {
        return BaseNavViewController.BaseViewMode.Unchanged;
    }

    /// <summary>
    /// Activates the screen and fades it in (in real time, so menus over a paused game still move),
    /// then calls completion.
    /// </summary>
    public virtual void Show(bool animated, ViewControllerCallBack completion = null)
    {
        isShowing = true;
        gameObject.SetActive(true);
        CanvasGroup canvasGroup = this.GetOrAddComponent<CanvasGroup>();
        KillFade();

        if (animated)
        {
            canvasGroup.alpha = 0;
            fadeTween = canvasGroup.DOFade(1, fadeDuration).SetUpdate(true).OnComplete(() => {
                fadeTween = null;
                if (completion != null)
                {
                    completion();
                }
            });
        }
        else
        {
            canvasGroup.alpha = 1;
            if (completion != null)
            {
                completion();
            }
        }
    }

    /// <summary>
    /// Fades the screen out and deactivates it, then calls completion. Callers that are done with
    /// the screen destroy it in the completion.
    /// </summary>
    public virtual void Hide(bool animated, ViewControllerCallBack completion)
    {
        isShowing = false;
        CanvasGroup canvasGroup = this.GetOrAddComponent<CanvasGroup>();
        KillFade();

        if (animated)
        {
            fadeTween = canvasGroup.DOFade(0, fadeDuration).SetUpdate(true).OnComplete(() => {
                fadeTween = null;
                gameObject.SetActive(false);
                if (completion != null)
                {
                    completion();
                }
            });
        }
        else
        {
            canvasGroup.alpha = 0;
            gameObject.SetActive(false);
            if (completion != null)
            {
                completion();
            }
        }
    }

    /// <summary>
    /// Makes action the button's only listener.
    /// </summary>
    protected void SetListener(Button button, UnityAction action)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(action);
    }

    void KillFade()
    {
        if (fadeTween != null)
        {
            fadeTween.Kill();
            fadeTween = null;
        }
    }

    protected virtual void OnDestroy()
    {
        KillFade();
    }
}
