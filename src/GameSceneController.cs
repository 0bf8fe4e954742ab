using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs the menus of the game scene and hands over to GameController for a run. Its GameObject is
/// the UI root: every screen ViewControllerManager makes is put under it.
/// A Show* call replaces the screen in front (hiding and destroying it and anything pushed over
/// it); a pushed screen covers the current one until it is popped.
/// </summary>
public class GameSceneController : Singleton<GameSceneController>
{
    /// <summary>
    /// Set by GameController once the gameplay prefabs are preloaded; stays set for the scene.
    /// </summary>
    public bool hasPreloadedPrefabs;

    BaseNavViewController baseNavViewController;
    ViewController currentViewController;
    List<ViewController> pushedViewControllers = new List<ViewController>();
    LoadingScreenViewController loadingScreen;

    void Start()
    {
        FrameRateManager.Instance.SetTargetFrameRate(FrameRateManager.TargetMenuFrameRate);
        SoundEffectsManager.Instance.PlayMenuMusic(true);

        baseNavViewController = ViewControllerManager.GetVC<BaseNavViewController>();
        baseNavViewController.Show(false);

        ShowHomeView(false);
    }

    #region Menus

    public BaseNavViewController GetBaseNavViewController()
    {
        return baseNavViewController;
    }

    public void ShowHomeView(bool animated = true)
    {
        ShowViewController(ViewControllerManager.GetVC<HomeViewController>(), animated, true);
    }

    public void ShowSettings()
    {
        ShowViewController(ViewControllerManager.GetVC<SettingsViewController>(), true, true);
    }

    public void ShowSkinnerBox()
    {
        ShowViewController(ViewControllerManager.GetVC<SkinnerBoxViewController>(), true, true);
    }

    public void ShowPregamePowerUps()
    {
        ShowViewController(ViewControllerManager.GetVC<PregamePowerUpsViewController>(), true, true);
    }

    public void PushPurchasePopUp()
    {
        PushViewController(ViewControllerManager.GetVC<PurchasePopUpViewController>(), true);
    }

    /// <summary>
    /// Puts vc in front. With removePrevious the screen that was in front and every pushed screen
    /// are hidden and destroyed. The bar behind takes vc's base view mode.
    /// </summary>
    public void ShowViewController(ViewController vc, bool animated, bool removePrevious)
    {
        if (removePrevious)
        {
            RemoveMenus(animated);
        }

        currentViewController = vc;
        vc.Show(animated);
        baseNavViewController.SetViewMode(vc.GetBaseViewMode(), animated);
    }

    /// <summary>
    /// Shows vc over the screens already up, drawn above the topmost of them.
    /// </summary>
    public void PushViewController(ViewController vc, bool animated)
    {
        vc.GetComponent<Canvas>().sortingOrder = TopSortingOrder() + 1;
        pushedViewControllers.Add(vc);
        vc.Show(animated);
    }

    public void PopViewController(ViewController vc)
    {
        pushedViewControllers.Remove(vc);
        vc.Hide(true, () => {
            vc.SafeDestroy();
        });
    }

    int TopSortingOrder()
    {
        ViewController top = currentViewController;
        if (pushedViewControllers.Count > 0)
        {
            top = pushedViewControllers[pushedViewControllers.Count - 1];
        }

        if (top == null)
        {
            return 0;
        }

        return top.GetComponent<Canvas>().sortingOrder;
    }

    void RemoveMenus(bool animated)
    {
        foreach (ViewController pushed in pushedViewControllers)
        {
            RemoveViewController(pushed, animated);
        }
        pushedViewControllers.Clear();

        RemoveViewController(currentViewController, animated);
        currentViewController = null;
    }

    void RemoveViewController(ViewController vc, bool animated)
    {
        // A destroyed screen compares equal to null, e.g. a game-over screen GameController has
        // already cleaned up.
        if (vc != null)
        {
            vc.Hide(animated, () => {
                vc.SafeDestroy();
            });
        }
    }

    /// <summary>
    /// No video clip is referenced anywhere and none can be played here, so the placeholder shows
    /// nothing and the menus stay as they are.
    /// </summary>
    public void PlayPayToWinVideo()
    {
        Debug.Log("Pay-to-win video: no video can be played, back to the menus");
    }

    #endregion

    #region Playing

    /// <summary>
    /// Hides the menus behind the loading screen, builds a run and, once the world is ready and the
    /// loading screen has been up for loadingScreenMinDuration, lets the run begin.
    /// </summary>
    public void StartPlaying()
    {
        RemoveMenus(true);
        baseNavViewController.Hide(true, null);

        StartRun(false);
    }

    /// <summary>
    /// From the game-over screen: another run straight away.
    /// </summary>
    public void PlayAgain()
    {
        // GameController destroys its game-over screen itself when the game resets.
        currentViewController = null;
        RemoveMenus(false);

        StartRun(true);
    }

    /// <summary>
    /// From the game-over screen: end the run and go home.
    /// </summary>
    public void QuitToHome()
    {
        // GameController destroys its game-over screen itself when it quits.
        currentViewController = null;
        GetGameController().QuitGame();

        FrameRateManager.Instance.SetTargetFrameRate(FrameRateManager.TargetMenuFrameRate);
        ShowHomeView(true);
    }

    void StartRun(bool resetGame)
    {
        loadingScreen = LoadingScreenViewController.ShowLoadingScreen();
        FrameRateManager.Instance.SetTargetFrameRate(FrameRateManager.TargetGameplayFrameRate);

        float loadingStartTime = Time.realtimeSinceStartup;
        UnityAction worldReady = () => {
            StartCoroutine(FinishLoadingScreen(loadingStartTime));
        };

        if (resetGame)
        {
            GetGameController().ResetGame(true, worldReady);
        }
        else
        {
            GetGameController().StartGame(worldReady);
        }
    }

    IEnumerator FinishLoadingScreen(float loadingStartTime)
    {
        float remaining = Singleton<GameVariables>.Instance.loadingScreenMinDuration - (Time.realtimeSinceStartup - loadingStartTime);
        if (remaining > 0)
        {
            yield return new WaitForSecondsRealtime(remaining);
        }

        LoadingScreenViewController finishedLoadingScreen = loadingScreen;
        loadingScreen = null;
        finishedLoadingScreen.Hide(true, () => {
            finishedLoadingScreen.SafeDestroy();
        });

        GameController gameController = GetGameController();
        // The tutorial keeps the HUD hidden until it finishes.
        if (gameController.shouldShowUI)
        {
            gameController.ShowUI(false);
        }
        gameController.OnFinishLoadingScreen();
    }

    GameController GetGameController()
    {
        return FindObjectOfType(typeof(GameController)) as GameController;
    }

    #endregion
}
