using DG.Tweening;
using UnityEngine;

/// <summary>
/// The main gameplay camera. It follows the player at the pose of the current CameraViewMode
/// (GameVariables.cameraParams) and plays the camera shakes on top of that pose.
/// </summary>
public class CameraController : MonoBehaviour
{
    private static CameraController mainCameraController;

    public bool allowTiltShift;

    private CameraViewMode viewMode = CameraViewMode.Normal;
    private bool holdCameraTransform = false;

    // Current pose relative to the player; tweened between the view modes.
    private Vector3 distance;
    private Vector3 rotation;
    private Vector3 followPosition;
    private Vector3 shakeOffset;

    private Tweener transformTween;
    private Tweener fovTween;
    private Tweener shakeTween;

    private Transform target;
    private Camera cameraComponent;
    private PostProcessingSettings postProcessingSettings;

    public static CameraController Main()
    {
        if (mainCameraController == null)
        {
            mainCameraController = (CameraController)FindObjectOfType(typeof(CameraController));
        }
        return mainCameraController;
    }

    void Start()
    {
        SetViewMode(viewMode, false, false);
    }

    #region View Modes

    /// <summary>
    /// Moves the camera to the pose of mode. Animated, the distance and rotation tween over
    /// transformAnimationDuration and the field of view over fovAnimationDuration, each with its
    /// ease; useDelay waits animationDelay first.
    /// </summary>
    public void SetViewMode(CameraViewMode mode, bool animated = true, bool useDelay = true)
    {
        viewMode = mode;
        CameraSettings settings = Singleton<GameVariables>.Instance.cameraParams.SettingsForMode(mode);

        KillTween(transformTween);
        KillTween(fovTween);
        transformTween = null;
        fovTween = null;

        if (!animated)
        {
            distance = settings.distance;
            rotation = settings.rotation;
            SetFieldOfView(settings.fieldOfView);
            return;
        }

        float delay = useDelay ? settings.animationDelay : 0;

        Vector3 startDistance = distance;
        Vector3 startRotation = rotation;
        transformTween = DOTween.To((x) => {
            distance = startDistance * (1 - x) + settings.distance * x;
            rotation = startRotation * (1 - x) + settings.rotation * x;
        }, 0, 1, settings.transformAnimationDuration).SetEase(settings.transformEase).SetDelay(delay);

        Camera camera = GetCamera();
        if (camera != null)
        {
            fovTween = DOTween.To((x) => {
                SetFieldOfView(x);
            }, camera.fieldOfView, settings.fieldOfView, settings.fovAnimationDuration).SetEase(settings.fovEase).SetDelay(delay);
        }
    }

    /// <summary>
    /// While held, the camera stays where it is instead of following the player.
    /// </summary>
    public void SetHoldCameraTransform(bool hold)
    {
        holdCameraTransform = hold;
    }

    public CurvedWorldController CurvedWorldController()
    {
        return Singleton<CurvedWorldController>.Instance;
    }

    public void SetPostProcessingSettings(PostProcessingSettings settings)
    {
        postProcessingSettings = settings;
    }

    #endregion

    #region Shakes

    public void Shake()
    {
        StartShake(Params().shake);
    }

    public void SmallShake()
    {
        StartShake(Params().smallShake);
    }

    public void LargeShake()
    {
        StartShake(Params().largeShake);
    }

    public void BubbleShieldShake()
    {
        StartShake(Params().bubbleShieldShake);
    }

    public void LandImpactShake()
    {
        StartShake(Params().landImpactShake);
    }

    public void StartSawModeShake()
    {
        StartShake(Params().sawModeShake);
    }

    public void StartSuperSawShake()
    {
        StartShake(Params().superSawShake);
    }

    public void StartSawModeExhaustedShake()
    {
        StartShake(Params().sawModeExhaustedShake);
    }

    public void StartNukeDeathShake()
    {
        StartShake(Params().nukeDeathShake);
    }

    /// <summary>
    /// A new shake replaces the one running. The offset swings along strength vibrato times and
    /// fades out, so the camera is back on its pose when the tween ends.
    /// </summary>
    private void StartShake(CameraParams.ShakeSettings shake)
    {
        KillTween(shakeTween);
        shakeOffset = Vector3.zero;

        shakeTween = DOTween.To((x) => {
            float swing = (float)System.Math.Sin(x * shake.vibrato * 2 * Mathf.PI);
            shakeOffset = shake.strength * (swing * (1 - x));
        }, 0, 1, shake.duration).SetEase(Ease.Linear).OnComplete(() => {
            shakeOffset = Vector3.zero;
        });
    }

    #endregion

    void LateUpdate()
    {
        if (!holdCameraTransform)
        {
            followPosition = Target().position + distance;
            transform.rotation = Quaternion.Euler(rotation);
        }

        transform.position = followPosition + shakeOffset;
    }

    void OnDestroy()
    {
        KillTween(transformTween);
        KillTween(fovTween);
        KillTween(shakeTween);
    }

    private Transform Target()
    {
        if (target == null)
        {
            target = PlayerController.Instance().transform;
        }
        return target;
    }

    private CameraParams Params()
    {
        return Singleton<GameVariables>.Instance.cameraParams;
    }

    private Camera GetCamera()
    {
        if (cameraComponent == null)
        {
            cameraComponent = GetComponent<Camera>();
        }
        return cameraComponent;
    }

    private void SetFieldOfView(float fieldOfView)
    {
        Camera camera = GetCamera();
        if (camera != null)
        {
            camera.fieldOfView = fieldOfView;
        }
    }

    private void KillTween(Tween tween)
    {
        if (tween != null && tween.IsActive())
        {
            tween.Kill();
        }
    }
}
