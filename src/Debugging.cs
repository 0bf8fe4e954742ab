/*
 * Debug settings, grouped into nested serializable option classes and edited as plain fields,
 * which Debugging's Update turns into effects each frame. CheckTriggers acts on one-shot trigger
 * flags and clears them. The camera view is pushed to CameraController only when the debug camera
 * flag or view changes. The FPS overlay is shown or hidden when its logging flag differs from what
 * was last applied. Options such as timeScale and godMode are only stored here, and Update does
 * not act on them, while a static event reports text popup requests.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DebuggingGameplayModifiers
{
    public bool godMode = false;
    public bool unlimitedSawMode = false;
    public float timeScale = 1f;
    public float runSpeedScale = 1f;
}

[System.Serializable]
public class DebuggingCurvedWorldOptions
{
    public bool cycleBetweenPresets = false;
    public float animationDuration;
    public float cycleInterval;
}

[System.Serializable]
public class DebuggingLaunchOptions
{
    public bool skipMenuScreen = false;
    public bool fastLoad = false;
    public bool skipPregameAnimation = false;
    public bool useSimpleEnvironment = false;
    public WorldSegmentEnvironmentTag simpleEnvironment;
    public bool showQualitySettingsToggle = false;
}

[System.Serializable]
public class DebuggingCameraOptions
{
    public bool debugCamera = false;
    public CameraViewMode view;

}

[System.Serializable]
public class DebuggingGameplayTriggers
{
    /// <summary>
    /// Each bool in this group is a one-shot request: CheckTriggers acts on it during the next
    /// Update and sets it back to false.
    /// </summary>
    public bool startSuperSaw = false;
    public bool smallImpactShake = false;
    public bool largeImpactShake = false;
    public bool sawModeShake = false;
    public bool superSawModeShake = false;
    public bool speedBoost = false;
    public bool showTextPopup = false;
    public string popupText;

    public bool showWordArt = false;
    public WordArt wordArt;
}

[System.Serializable]
public class DebugLoggingOptions
{
    public bool showFramesPerSecond = false;
    public bool logRecognizedGestures = false;
    public bool editorSendsAnalyticsEvents = false;
}   

[System.Serializable]
public class DebugGameSave
{
    public GameData gameData;
    /// <summary>
    /// NonSerialized keeps hasLoaded out of serialization, so it is not stored alongside gameData.
    /// </summary>
    [NonSerialized]
    public bool hasLoaded;
}

[System.Serializable]
public class ObjectPoolDebugging
{
    public bool hideInHierarchyWhenInactive = false;
}

[System.Serializable]
public class Debugging : Singleton<Debugging>
{

    public DebuggingLaunchOptions launchOptions;
    public ObjectPoolDebugging objectPool;
    public bool skipRevive = false;
    public DebuggingGameplayModifiers gameplayModifiers;

    public DebuggingGameplayTriggers gameplayTriggers;

    public DebuggingCameraOptions cameraOptions;

    public DebuggingCurvedWorldOptions curvedWorld; 

    public DebugLoggingOptions logging;

    public bool playerPosBreadCrumbs = false;
    public BreadCrumbSettings breadCrumbSettings;

    public bool debugSaveData = false;
    public DebugGameSave saveData;

    public bool testWorldSequence = false;
    public TestWorldSequence enabledSequence;

    public TestWorldSequence[] sequences;


    public void ToggleGodMode()
    {
        gameplayModifiers.godMode = !gameplayModifiers.godMode;
    }

    public void ToggleBreadCrumbs()
    {
        playerPosBreadCrumbs = !playerPosBreadCrumbs;
    }

    public void StartSuperSawMode()
    {
        gameplayTriggers.startSuperSaw = true;
    }

    /// <summary>
    /// These private fields record what was last applied, so Update can act only when a setting
    /// changes.
    /// </summary>
    FramesPerSecondUI framesPerSecondUI;
    bool showingFPS = false;


    bool debuggingCamera = false;
    CameraViewMode cameraViewMode;
    bool hasSetCamera = false;

    public delegate void DebuggingEventDelegate(Debugging debugging, DebuggingEvent debugEvent);
    /// <summary>
    /// The event is static, so listeners subscribe without a reference to the instance; the
    /// instance comes as the first argument.
    /// </summary>
    public static event DebuggingEventDelegate OnDebuggingEvent;

    void Update()
    {
        CheckTriggers();
        UpdateCameraOptions();

        // Comparing with showingFPS means ShowFramesPerSecondUI runs only when the setting
        // changes, not every frame.
        if (logging.showFramesPerSecond != showingFPS)
        {
            ShowFramesPerSecondUI(logging.showFramesPerSecond);
        }
    }

    void CheckTriggers()
    {
        if (gameplayTriggers.startSuperSaw)
        {
            // If super saw mode is already active the request is dropped, but the flag is still
            // cleared below.
            if (!PlayerController.Instance().superSawModeActive)
                PlayerController.Instance().SetSuperSawModeActive(true);

            gameplayTriggers.startSuperSaw = false;
        }

        if (gameplayTriggers.largeImpactShake)
        {
            CameraController.Main().LargeShake();
            gameplayTriggers.largeImpactShake = false;
        }

        if (gameplayTriggers.smallImpactShake)
        {
            CameraController.Main().SmallShake();
            gameplayTriggers.smallImpactShake = false;
        }

        if (gameplayTriggers.sawModeShake)
        {
            CameraController.Main().StartSawModeShake();
            gameplayTriggers.sawModeShake = false;
        }

        if (gameplayTriggers.superSawModeShake)
        {
            CameraController.Main().StartSuperSawShake();
            gameplayTriggers.superSawModeShake = false;
        }

        if (gameplayTriggers.speedBoost)
        {
            PlayerController.Instance().StartSpeedBoost();
            gameplayTriggers.speedBoost = false;
        }

        if (gameplayTriggers.showTextPopup)
        {
            if (Debugging.OnDebuggingEvent != null)
            {
                // Only the event kind is sent; listeners receive this instance and can read
                // gameplayTriggers from it.
                Debugging.OnDebuggingEvent(this, DebuggingEvent.ShowTextPopup);
            }

            gameplayTriggers.showTextPopup = false;
        }

        if(gameplayTriggers.showWordArt)
        {
            GameplayWordArtViewController.ShowPopup(gameplayTriggers.wordArt);
            gameplayTriggers.showWordArt = false;
        }
    }

    void UpdateCameraOptions()
    {
        bool wasDebuggingCamera = debuggingCamera;
        debuggingCamera = cameraOptions.debugCamera;

        bool cameraFlagChanged = wasDebuggingCamera != debuggingCamera;
        bool didChangeCamera = false;

        if (debuggingCamera)
        {
            // The first frame with debugCamera on always applies the view, because hasSetCamera is
            // false. After that, a frame applies it only when the view differs or the flag was
            // just switched back on. Turning debugCamera off calls nothing, so the last view set
            // stays on the camera.
            didChangeCamera = !hasSetCamera || cameraFlagChanged || cameraViewMode != cameraOptions.view;
            cameraViewMode = cameraOptions.view;
        }

        if (didChangeCamera)
        {
            CameraController.Main().SetViewMode(cameraViewMode);
            hasSetCamera = true;
        }
    }

    void ShowFramesPerSecondUI(bool show)
    {
        showingFPS = show;

        if (show)
        {
            if (framesPerSecondUI == null)
            {
                // The first show fetches the overlay from ViewControllerManager. Later shows
                // reactivate the cached object, and hiding deactivates it without dropping the
                // reference.
                framesPerSecondUI = ViewControllerManager.GetVC<FramesPerSecondUI>();
            }
            else
            {
                framesPerSecondUI.gameObject.SetActive(true);
            }
        }
        else if (framesPerSecondUI != null)
        {
            framesPerSecondUI.gameObject.SetActive(false);
        }


    }
}

/// <summary>
/// A named list of world segment tags plus a loop flag; Debugging keeps several in sequences and
/// one in enabledSequence.
/// </summary>
[System.Serializable]
public class TestWorldSequence
{
    public string name;
    public bool loops; 
    public WorldSegmentTag[] sequence;
}
