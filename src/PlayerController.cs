/*
 * Drives the player character of a three-lane runner. Each physics step casts a ray down to the
 * Floor layer, then moves the player forward at a speed set by the current mode. In normal mode it
 * also applies jump gravity; in saw mode it snaps to the floor and launches off ramps; in super
 * saw it hugs the floor along its slope. Touch events from ControlManager are subscribed only
 * while IsPlaying is true: swipes become lane changes and jumps, and long presses become saw mode
 * with drag steering. Update drains and refills the saw and super-saw meters, and an empty meter
 * forces its mode off. The mode flags choose which of three colliders is live and what enemy
 * contact does, and changes are broadcast through static events.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using VacuumShaders.CurvedWorld;

public class PlayerController : MonoBehaviour, IPauseListener {

    /// <summary>
    /// Single live instance. Awake destroys any later copy of this component's object, and
    /// Instance() builds one from the prefab when none exists yet.
    /// </summary>
    private static PlayerController instance;

    public Transform sawModeParticleOrigin;
    public Collider normalModeCollider;
    public Collider sawModeCollider;
    public Collider superSawCollider;
    public GameObject normalModeWaynesawGameObject;
    public GameObject superSawModeWaynesawGameObject;
    /// <summary>
    /// Shield state. While remainingHits is above zero the health bubble is shown, and
    /// OnVulnerableCollision spends one hit instead of reporting a fatal collision.
    /// </summary>
    public PlayerHealth _health;
    /// <summary>
    /// Z offset that Start passes to Reset, so the first placement is lane 2 at z = zOffsetStart.
    /// </summary>
    public float zOffsetStart;

    public delegate void PlayerCollision(PlayerController player, GameObject collidedObject);
    public static event PlayerCollision OnPlayerCollision;
    public static event PlayerCollision OnFallIntoPit;
    public delegate void PlayerGameplayModeUpdate(PlayerController player, PlayerGameplayMode gameplayMode);
    public static event PlayerGameplayModeUpdate OnPlayerGameplayModeUpdate;
    public delegate void PlayerSawMeterUpdate(PlayerController player, float sawMeter, float previousMeterValue, bool userInteraction, GenericTouch currentTouch);
    public static event PlayerSawMeterUpdate OnSawMeterUpdate;
    public delegate void PlayerSuperSawMeterUpdate(PlayerController player, float superSawMeter, bool superSawActive, bool superSawDidBecomeDeactive);
    public static event PlayerSuperSawMeterUpdate OnSuperSawMeterUpdate;
    public delegate void PlayerSawModeExhaustedUpdate(PlayerController player, bool exhausted);
    public static event PlayerSawModeExhaustedUpdate OnSawModeExhaustedUpdate;
    public delegate void PlayerMovementUpdate(PlayerController player, PlayerMovement movement);

    public static event PlayerMovementUpdate OnPlayerMoved;
    public delegate void PlayerHealthChange(PlayerController player, PlayerHealth health, EnemyType enemyType);

    public static event PlayerHealthChange OnPlayerHealthChange;

    /// <summary>
    /// Pooled saw-mode particle system. It is non-null only while ShowSawModeParticles(true) holds
    /// it, and SetSawMeter tints its start color by the meter.
    /// </summary>
    private ParticleSystem sawModeParticles;
    /// <summary>
    /// Per-instance copy of the body material, made in Start. Its color is lerped by the saw meter
    /// and flashed while exhausted without touching the shared asset.
    /// </summary>
    private Material normalModeBodyMaterial;

    public bool canDragToMove = true;

    /// <summary>
    /// Screen point where the current drag began. Paired with longPressStartPlayerPosition, the
    /// world position at that moment, it lets steering aim at the start x plus the scaled screen
    /// offset.
    /// </summary>
    private Vector2 longPressStartPosition;
    private Vector2 longPressCurrentPosition;
    private Vector3 longPressStartPlayerPosition;
    /// <summary>
    /// Touch currently held, or null after a touch end or a swipe. SetSawMeter reports a non-null
    /// touch to listeners as user interaction.
    /// </summary>
    private GenericTouch currentLongTouch;
     
    public bool sawModeActive = false;                      // Controlled by player/UI
    private bool sawModeExhausted = false;                  // Meter became exhausted and ran out
    public bool superSawModeActive = false;                 // Controlled by powerups
    private bool sawModeEndDelay = false;                   // Keeps track of when saw mode ends for a delay
    private bool superSawModeEndDelay = false;              // Keeps track of when super saw mode ends for a delay
    /// <summary>
    /// Super-saw drag steering waits for this flag so it never steers from a stale drag origin. It
    /// is set when a touch begins during super saw or is already down when super saw starts, and
    /// cleared when super saw ends.
    /// </summary>
    private bool superSawModeHasSetInitialTouch = false;

    /// <summary>
    /// Both meters run from 0 (empty) to 1 (full). The saw meter drains while saw mode is held and
    /// refills otherwise; the super-saw meter only drains, or gains time from boost pads.
    /// </summary>
    private float sawMeter = 0;
    private float superSawMeter = 0;

    /// <summary>
    /// True while the squish pose from a touch is showing; OnTouchEnd uses it to return to the
    /// running animation.
    /// </summary>
    private bool squish = false;
    private bool dead = false;

    /// <summary>
    /// Record of the saw-mode activation just begun: start time, position, floor Y, and whether it
    /// began snapped to the floor.
    /// </summary>
    SawModeRun currentSawModeRun;

    private Collider _collider;
    private Tweener lateralMovementTween;
    TimingHelper jumpApexTimer;
    TimingHelper sawModeJumpApexTimer;
    Tweener sawModeExhaustedTween;
    Sequence reviveInvincibleTween;
    bool playingReviveAnimation = false;
    private bool isInvincible = false;
    GameObject reviveAnimationParticles;
    Tweener sawModeVerticalMovementTween;

    private bool sawModeIsSnappedToFloor;           // When in saw mode, if player is touching floor or nearly touching floor
    bool sawingThroughEnemy = false;                // Playing is continuously sawing through enemies and shouldn't be hindered
    bool enableSawModeGravity = false;
    WaynesawAnimationController animationController;
    private const string bladeExhaustedAnimationKey = "bladesExhausted";

    private float jumpSpeed;
    private bool jumpCancelled;
    private float sawModeFallSpeed;

    private bool isJumping;

    private int currentLane;
    private bool fallIntoPit = false;
    private Vector3 positionBeforeFallingIntoPit;
    /// <summary>
    /// Floor contact at the previous normal-mode step, compared with the current one to detect
    /// take-off and landing.
    /// </summary>
    bool wasRunningOnFloor = true;
    /// <summary>
    /// Result of the latest downward ray. On a miss its collider is null, and every height,
    /// rotation and floor-contact check reads it.
    /// </summary>
    RaycastHit latestFloorHit;
    float lastTimeTouchedFloor;
    float floorY;                                       // The Y position of the floor collider, since runner raises and lowers collider

    private bool isListeningForControlEvents = false;
    /// <summary>
    /// Time.time of the previous long press, 0 until the first one. Two presses closer together
    /// than tappingPenaltyMaxDuration set penalizeTapping, which takes one extra chunk from the saw
    /// meter on the next drain step.
    /// </summary>
    private float lastLongPressStartTime = 0;
    private bool penalizeTapping;

    private Tweener rampJumpTween;
    private Tweener rampJumpAngleAnimationTween;
    /// <summary>
    /// Pitch in degrees written by rampJumpAngleAnimationTween. It runs from -45 to 0 during the
    /// rise of a saw-mode ramp launch and replaces the floor-derived pitch while that tween lives.
    /// </summary>
    private float rampJumpAnimationAngle;

    BarrelRollAnimation barrelRollAnimationController;

    /// <summary>
    /// World Y driven by rampJumpTween: from the ramp collider's bottom up to maxHeightAboveRamp,
    /// then back. UpdateSawModeGravity copies it straight into the player's y while the tween
    /// exists.
    /// </summary>
    private float rampSawModeHeightAboveGround;
    /// <summary>
    /// Time.time of the last step on which the ramp-launch condition held. A saw-mode landing more
    /// than one second after it ends the ramp jump.
    /// </summary>
    private float rampJumpTime;

    private bool _showHealthBubble = false;
    bool speedBoostActive;
    bool animatingBarrelRoll = false;
    /// <summary>
    /// Set by CancelRampJump and cleared on landing. It lets CancelJump run even when isJumping is
    /// false.
    /// </summary>
    bool cancelledRampJump = false;
    HealthBubbleController healthBubbleController;
    MachineGunController machineGunController;
    GameObject machineGun;
    bool machineGunActive;
    Transform rightHand;

    GameObject boostPadParticles;
    GameplaySawModifiers gameplaySawModifiers;

    // Ways of measuring how long the player has been off the floor
    float maxHeightOffFloor = 0;
    /// <summary>
    /// maxHeightOffFloor holds the highest absolute y reached while gravity runs, and timeLeftFloor
    /// holds when floor contact was lost. DidLandOnFloor uses both to decide on a landing shake,
    /// then clears the height.
    /// </summary>
    float timeLeftFloor = 0;

    /// <summary>
    /// Mode most recently broadcast by UpdateGameplayModeChange; Reset sets it back to Unset.
    /// </summary>
    private PlayerGameplayMode lastUpdateMode = PlayerGameplayMode.Unset;

    WaynesawAppearanceController appearanceController;
    SpeedUpController speedUpController;

    bool _isPlaying = false;
    /// <summary>
    /// True from PerformStartJumpAnimation until the prejump animation's callback. Meanwhile
    /// FixedUpdate and Update return early and RunningSpeed is 0.
    /// </summary>
    bool performingStartJumpAnimation = false;

    #region Initialization

    /// <summary>
    /// Runs before Start on every copy. The first copy becomes the instance and survives scene
    /// loads; any later copy destroys its whole GameObject and skips the rest.
    /// </summary>
    void Awake() {
        if (instance != null) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Lazily creates the player from PrefabFetcher. The new object's Awake also assigns instance,
    /// and the returned component is the same one.
    /// </summary>
    public static PlayerController Instance() {
        if (instance == null) {
            instance = Instantiate(Singleton<PrefabFetcher>.Instance.waynesawPlayer).GetComponent<PlayerController>();
        }
        return instance;
    }

    public WaynesawAnimationController GetAnimationController() {
        if (animationController == null) {
            animationController = gameObject.GetComponent<WaynesawAnimationController>();
        }
        return animationController;
    }

    /// <summary>
    /// Adds the component on first call rather than looking up an existing one, so later calls
    /// reuse the cached reference.
    /// </summary>
    public SpeedUpController GetSpeedUpController() {
        if (speedUpController == null) {
            speedUpController = gameObject.AddComponent<SpeedUpController>();
        }
        return speedUpController;
    }

    public GameObject GetMachineGun() {
        if (machineGun == null) {
            machineGun = transform.FindDeepChild("CHAINGUN").gameObject;
        }
        return machineGun;
    }

    public Transform GetRightHand() {
        if (rightHand == null) {
            rightHand = transform.FindDeepChild("Arm_Hand_R");
        }
        return rightHand;
    }

    public WaynesawAppearanceController GetAppearanceController() {
        if (appearanceController == null) {
            appearanceController = gameObject.AddComponent<WaynesawAppearanceController>();
        }
        return appearanceController;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Setting this subscribes or unsubscribes the touch handlers, so input reaches the player only
    /// while playing. Both calls are guarded, so repeated sets with the same value are harmless.
    /// </summary>
    public bool IsPlaying {
        get { return _isPlaying; }
        set {
            _isPlaying = value;
            if (IsPlaying) {
                ListenForControlEvents();
            }
            else {
                StopListeningForControlEvents();
            }
        }
    }

    #endregion

    #region Configuration

    public void SetGameplaySawModifiers(GameplaySawModifiers sawMod) {
        gameplaySawModifiers = sawMod;
    }

    #endregion

    #region Start Jump Animation

    /// <summary>
    /// Plays the pre-run jump. The camera switches to its pregame view and returns to normal after
    /// 1.5 real-time seconds. Play and input stay off until the animation controller calls back,
    /// which turns IsPlaying on and clears performingStartJumpAnimation.
    /// </summary>
    public void PerformStartJumpAnimation() {
        CameraController.Main().SetViewMode(CameraViewMode.PregameAnimation, false);
        TimingHelper.PerformActionAfterRealTimeDelay(1.5f, () => {
            CameraController.Main().SetViewMode(CameraViewMode.Normal);
        });
        performingStartJumpAnimation = true;
        IsPlaying = false;

        GetAnimationController().PlayRandomPrejumpAnimation(() => {
            IsPlaying = true;
            performingStartJumpAnimation = false;
        });
    }

    #endregion

    #region Reset

    /// <summary>
    /// Places the player in the center lane, fills the saw meter, and clones the body material
    /// before Reset runs. Reset's SetSawMeter calls can then tint the clone, and the super-saw
    /// blend shapes are loaded last.
    /// </summary>
    void Start() {
        MoveToLane(2, false);
        ResetSawMeter();
        normalModeWaynesawGameObject.SetActive(true);

        // Only renderers that share the first renderer's material get the clone; renderers with
        // other materials keep theirs. If the model has no renderers, normalModeBodyMaterial stays
        // null and the color updates are skipped.
        Renderer[] normalModeRenderers = normalModeWaynesawGameObject.GetComponentsInChildren<Renderer>();
        if (normalModeRenderers != null && normalModeRenderers.Length > 0) {
            Material material = normalModeRenderers[0].sharedMaterial;
            Material newMaterial = new Material(material);
            normalModeBodyMaterial = newMaterial;
            foreach (Renderer renderer in normalModeWaynesawGameObject.GetComponentsInChildren<Renderer>()) {
                if (renderer.sharedMaterial == material) {
                    renderer.sharedMaterial = newMaterial;
                }
            }
        }

        Reset(zOffsetStart);

        GetAnimationController().GetBlendShapeAnimator().LoadSuperSaw();
    }

    /// <summary>
    /// The isListeningForControlEvents guard keeps the five handlers from being added twice, which
    /// would make every touch event run its handler twice.
    /// </summary>
    public void ListenForControlEvents() {
        if (isListeningForControlEvents) { return; }

        isListeningForControlEvents = true;
        ControlManager.OnSwipe += OnSwipe;
        ControlManager.OnLongPressStart += OnLongPressStart;
        ControlManager.OnTouchContinued += OnTouchContinued;
        ControlManager.OnTouchEnd += OnTouchEnd;
        ControlManager.OnTouchBegan += OnTouchBegan;
    }

    /// <summary>
    /// Stores the health and shows the bubble exactly when at least one hit remains. A value of 0
    /// or below hides it.
    /// </summary>
    public void SetHealth(PlayerHealth health) {
        _health = health;

        if (_health.remainingHits > 0) {
            SetShowHealthBubble(true);
        } else {
            SetShowHealthBubble(false);
        }
    }

    /// <summary>
    /// The machine-gun collider object is instantiated on first use whatever the argument, then
    /// shown or hidden along with the gun model and its sound.
    /// </summary>
    public void SetMachineGunActive(bool machineGunActive) {
        this.machineGunActive = machineGunActive;

        if (machineGunController == null) {
            machineGunController = Instantiate(Singleton<PrefabFetcher>.Instance.machineGunCollider).GetComponent<MachineGunController>();
        }
        machineGunController.gameObject.SetActive(machineGunActive);

        GetMachineGun().SetActive(machineGunActive);

        if (machineGunActive) {
            Singleton<SoundEffectsManager>.Instance.PlayMachineGun();
            machineGunController.StartMachineGun();
        } else {
            Singleton<SoundEffectsManager>.Instance.StopMachineGun();
        }
    }

    /// <summary>
    /// Acts only when the visibility actually changes. The bubble is instantiated on first show,
    /// parented to the player with an identity local transform so it sits on the body, and
    /// deactivated rather than destroyed on hide.
    /// </summary>
    private void SetShowHealthBubble(bool showHealthBubble) {
        bool changed = (_showHealthBubble != showHealthBubble);
        _showHealthBubble = showHealthBubble;

        if (changed) {
            if (healthBubbleController == null) {
                healthBubbleController = Instantiate(Singleton<PrefabFetcher>.Instance.healthBubble).GetComponent<HealthBubbleController>();
            }
            if (showHealthBubble) {
                healthBubbleController.gameObject.SetActive(true);
                healthBubbleController.transform.SetParent(transform);
                healthBubbleController.transform.localScale = Vector3.one;
                healthBubbleController.transform.localPosition = Vector3.zero;
                healthBubbleController.transform.localRotation = Quaternion.Euler(Vector3.zero);

                healthBubbleController.StartRotating();
            } else {
                healthBubbleController.StopRotating();
                healthBubbleController.gameObject.SetActive(false);
            }
        }
    }

    #endregion

    public void StopListeningForControlEvents() {
        if (!isListeningForControlEvents) { return; }

        isListeningForControlEvents = false;
        ControlManager.OnSwipe -= OnSwipe;
        ControlManager.OnLongPressStart -= OnLongPressStart;
        ControlManager.OnTouchContinued -= OnTouchContinued;
        ControlManager.OnTouchEnd -= OnTouchEnd;
        ControlManager.OnTouchBegan -= OnTouchBegan;
    }

    /// <summary>
    /// Exactly one of the three colliders is enabled, chosen with super saw first, then saw, then
    /// normal. _collider points at it, and every height, floor and side-ray check measures from its
    /// bounds, so this must run after any mode flag changes.
    /// </summary>
    private void UpdateCollider() {
        if (superSawModeActive) {
            _collider = superSawCollider;
            superSawCollider.enabled = true;
            sawModeCollider.enabled = false;
            normalModeCollider.enabled = false;
        } else if (sawModeActive) {
            _collider = sawModeCollider;
            superSawCollider.enabled = false;
            sawModeCollider.enabled = true;
            normalModeCollider.enabled = false;
        } else {
            _collider = normalModeCollider;
            superSawCollider.enabled = false;
            sawModeCollider.enabled = false;
            normalModeCollider.enabled = true;
        }
    }

    private void ResetSquish() {
        GetAnimationController().ResetSquish();
    }

    /// <summary>
    /// Captures the drag origin both on screen and in the world. Steering moves relative to this
    /// pair, so it is refreshed whenever a new drag starts or a blocked move resets it.
    /// </summary>
    private void SetInitialDraggingPosition(GenericTouch touch) {
        longPressStartPosition = touch.position;
        longPressStartPlayerPosition = transform.position;
    }

    private void SetSuperSawModeInitialTouch(GenericTouch touch) {
        SetInitialDraggingPosition(touch);
        superSawModeHasSetInitialTouch = true;
    }

    #region Touch Controls

    /// <summary>
    /// Starts saw mode on a long press. The touch is stored even when exhausted, so meter updates
    /// still report the interaction. While exhausted or in super saw, saw mode is not entered.
    /// </summary>
    private void OnLongPressStart(GenericTouch touch) {
        if (!IsPlaying) { return; }

        this.currentLongTouch = touch;

        if (sawModeExhausted) { return; }

        float currentTime = Time.time;
        // Example: with tappingPenaltyMaxDuration 0.5, presses at t = 3.0 and t = 3.3 are 0.3
        // apart, so the next drain step subtracts the tapping penalty. The first press ever is
        // skipped because lastLongPressStartTime is still 0.
        if (lastLongPressStartTime > 0 && (currentTime - lastLongPressStartTime) < Singleton<GameVariables>.Instance.sawModeGameplay.tappingPenaltyMaxDuration) {
            penalizeTapping = true;
        }
        lastLongPressStartTime = currentTime;

        ResetSquish();
        squish = false;

        // Super saw ignores long presses for steering, because its drag origin is set in
        // OnTouchBegan.
        if (!sawModeExhausted && !superSawModeActive) {
            SetInitialDraggingPosition(touch);
            SetSawModeActive(true);
        }
    }

    /// <summary>
    /// Any touch squishes the character unless it is airborne. During super saw the same touch also
    /// becomes the drag origin. Nothing happens while the saw meter is exhausted.
    /// </summary>
    private void OnTouchBegan(GenericTouch touch) {
        if (!IsPlaying) { return; }
        if (sawModeExhausted) { return; }

        if (!IsJumping()) {
            squish = true;
            GetAnimationController().StartSquish();
        }

        if (superSawModeActive) {
            SetSuperSawModeInitialTouch(touch);
        }
    }

    private void OnTouchContinued(GenericTouch touch) {
        if (!IsPlaying) { return; }

        this.currentLongTouch = touch;

        longPressCurrentPosition = touch.position;
    }

    /// <summary>
    /// Picks the tuning for the active mode, checking saw before super saw. With neither active it
    /// returns a freshly constructed value with default fields.
    /// </summary>
    private PlayerDragControlVariables DragControls() {
        PlayerDragControlVariables controlVars = new PlayerDragControlVariables();

        if (sawModeActive) {
            controlVars = Singleton<GameVariables>.Instance.sawModeGameplay.dragControls;
        } else if (superSawModeActive) {
            controlVars = Singleton<GameVariables>.Instance.superSawModeGameplay.dragControls;
        }

        return controlVars;
    }

    /// <summary>
    /// Converts the finger's screen offset into world units. Dividing by Screen.width makes the
    /// same fraction of the screen move the player equally on any resolution. Example: sensitivity
    /// 3, a 360 px drag on a 1080 px screen gives 1.0 unit.
    /// </summary>
    private Vector2 LongPressVector() {
        return DragControls().dragSensitivity * (longPressCurrentPosition - longPressStartPosition) / Screen.width;
    }

    private float PlayerTargetPositionX() {
        return longPressStartPlayerPosition.x + LongPressVector().x;
    }

    /// <summary>
    /// Releasing any touch ends saw mode. The squish is cleared only on the ground; mid-air it is
    /// left for the jump animation.
    /// </summary>
    private void OnTouchEnd(GenericTouch touch) {
        currentLongTouch = null;

        if (sawModeActive) {
            SetSawModeActive(false);
        }
        if (squish) {
            StartRunningAnimation();
        }

        if (!IsJumping()) {
            squish = false;
            ResetSquish();
        }
    }

    /// <summary>
    /// Swipes are ignored in both saw modes, where dragging steers instead. A down swipe keeps the
    /// squish pose, because CancelJump handles it.
    /// </summary>
    private void OnSwipe(ControlsSwipeDirection swipe) {
        if (sawModeActive) { return; }
        if (superSawModeActive) { return; }

        currentLongTouch = null;
        if (!IsJumping() && swipe != ControlsSwipeDirection.down) {
            squish = false;
            ResetSquish();
        }

        if (swipe == ControlsSwipeDirection.up) {
            Jump();
        } else if (swipe == ControlsSwipeDirection.down) {
            CancelJump();
        } else if (swipe == ControlsSwipeDirection.left) {
            MoveLeft();
        } else if (swipe == ControlsSwipeDirection.right) {
            MoveRight();
        }
    }

    #endregion

    #region Movement



    private bool IsJumping() {
        return isJumping;
    }

    /// <summary>
    /// Besides standing on the floor, a jump is allowed while falling within jumpBuffer of the
    /// floor. A swipe made just before landing still jumps.
    /// </summary>
    private bool CanJump() {
        if (IsRunningOnFloor() || (jumpSpeed < 0 && HeightAboveFloor() < Singleton<GameVariables>.Instance.normalModeGameplay.jumpBuffer)) {
            return true;
        } else {
            return false;
        }
    }

    public void Jump() {
        if (!CanJump()) { return; }
        jumpCancelled = false;
        isJumping = true;
        float jumpHeight = Singleton<GameVariables>.Instance.normalModeGameplay.jumpHeight;
        float gravity = Singleton<GameVariables>.Instance.normalModeGameplay.jumpGravity;
        // Launch speed needed to peak at jumpHeight under constant jumpGravity, so jumpGravity
        // must be negative. Example: gravity -40 and height 2 give sqrt(160), about 12.6 units per
        // second.
        jumpSpeed = Mathf.Sqrt(-2 * gravity * jumpHeight);

        GetAnimationController().JumpUp();
        if (OnPlayerMoved != null) {
            OnPlayerMoved(this, PlayerMovement.jumped);
        }
    }

    /// <summary>
    /// Allowed while jumping or after a ramp jump was cancelled. It kills any apex hang and sets a
    /// fixed downward speed, so UpdateNormalModeGravity drops the player fast from wherever it is.
    /// </summary>
    private void CancelJump() {
        if (!IsJumping() && !cancelledRampJump) { return; }
        if (jumpApexTimer != null) {
            jumpApexTimer.Cancel();
        }
        jumpCancelled = true;
        StartRunningAnimation();
        jumpSpeed = -Singleton<GameVariables>.Instance.normalModeGameplay.cancelJumpFallSpeed;
    }

    public int GetCurrentLane() {
        return currentLane;
    }

    /// <summary>
    /// Snaps x to the closest lane center after free drag steering. The strict comparison keeps the
    /// lower lane on an exact tie.
    /// </summary>
    private void MoveToNearestLane() {
        float[] laneCenters = WorldBuilder.LaneCenters();
        float lowestDistance = float.MaxValue;
        int bestLane = 0;
        float currentPosition = transform.position.x;
        for (var i = 0; i < laneCenters.Length; i++) {
            float thisDistance = Mathf.Abs(currentPosition - laneCenters[i]);
            if (thisDistance < lowestDistance) {
                lowestDistance = thisDistance;
                bestLane = i;
            }
        }
        // Lanes are 1-based (1 to 3) while LaneCenters is indexed from 0, hence the +1.
        MoveToLane(bestLane + 1, true);
    }

    /// <summary>
    /// At the left edge lane no move or event happens, but the sideways jump animation still plays.
    /// MoveRight behaves the same way at lane 3.
    /// </summary>
    public void MoveLeft() {
        if (currentLane > 1) {
            MoveToLane(currentLane - 1);
            if (OnPlayerMoved != null) {
                OnPlayerMoved(this, PlayerMovement.movedLeft);
            }
        }
        GetAnimationController().JumpLeft();
    }

    public void MoveRight() {
        if (currentLane < 3) {
            MoveToLane(currentLane + 1);
            if (OnPlayerMoved != null) {
                OnPlayerMoved(this, PlayerMovement.movedRight);
            }
        }
        GetAnimationController().JumpRight();
    }

    /// <summary>
    /// currentLane changes at once, even while the tween is still travelling. Killing the previous
    /// tween first stops two DOMoveX tweens from fighting over x.
    /// </summary>
    private void MoveToLane(int lane, bool animated = true) {
        currentLane = lane;
        float lanePosition = WorldBuilder.xCoordinateForLane(lane);
        if (lateralMovementTween != null && lateralMovementTween.IsActive()) {
            lateralMovementTween.Kill();
        }
        if (!animated) {
            Vector3 movedPosition = transform.position;
            movedPosition.x = lanePosition;
            transform.position = movedPosition;
        } else { 
            // The duration keeps lateral speed constant whatever the distance. Example: moving
            // from x 0 to x 2.5 at lateralMoveSpeed 25 takes 0.1 s.
            float duration = Mathf.Abs(lanePosition - transform.position.x) / Singleton<GameVariables>.Instance.normalModeGameplay.lateralMoveSpeed;
            lateralMovementTween = transform.DOMoveX(lanePosition, duration);
        }
    }
            
    /// <summary>
    /// Like the animated branch of MoveToLane, but to an arbitrary x, without touching currentLane
    /// or killing an earlier tween.
    /// </summary>
    private void MoveToLanePosition(float lanePosition) {
        float duration = Mathf.Abs(lanePosition - transform.position.x) / Singleton<GameVariables>.Instance.normalModeGameplay.lateralMoveSpeed;
        lateralMovementTween = transform.DOMoveX(lanePosition, duration);
    }

    private bool isAnimatingLateralMovement() {
        return lateralMovementTween != null && !lateralMovementTween.IsComplete();
    }


    #endregion
    #region Saw Mode Functions


    /// <summary>
    /// Clearing the exhausted state also turns saw mode off and stops the flash before the meter is
    /// set to full.
    /// </summary>
    private void ResetSawMeter(bool resetExhausted = true) {
        if (resetExhausted && sawModeExhausted) {
            SetSawModeExhausted(false);
        }
        SetSawMeter(1f);
    }

    private void ResetSuperSawMeter() {
        superSawMeter = 1f;
    }

    /// <summary>
    /// Tints the body and particles between the depleted color (s = 0) and the normal color (s =
    /// 1), then reports the new and previous values. It does not clamp; callers keep s in 0 to 1.
    /// </summary>
    private void SetSawMeter(float s) {
        float prevSawMeterVal = sawMeter;
        sawMeter = s;

        SawModeVisuals sawModeVisuals = Singleton<GameVariables>.Instance.sawModeVisuals;

        if (normalModeBodyMaterial != null) {
            normalModeBodyMaterial.color = Color.Lerp(sawModeVisuals.bodyColorSawModeDepleted, sawModeVisuals.bodyColor, s);
        }
        if (sawModeParticles != null) {
            Color particleColor = Color.Lerp(sawModeVisuals.sawModeParticleColorSawModeDepleted, sawModeVisuals.sawModeParticleColor, s);
            var particleMain = sawModeParticles.main;
            particleMain.startColor = particleColor;
        }

        if (OnSawMeterUpdate != null) {
            bool userInteraction = (currentLongTouch != null);
            OnSawMeterUpdate(this, sawMeter, prevSawMeterVal, userInteraction, this.currentLongTouch);
        }
    }

    /// <summary>
    /// Central saw-mode switch. It handles lane snapping, effects, sounds, the kill-grace delay,
    /// vertical snapping and the run record, and updates the collider last. Calling it with the
    /// current value is allowed and still resets some state.
    /// </summary>
    public void SetSawModeActive(bool sawModeActive) {
        bool prevSawMode = this.sawModeActive;
        this.sawModeActive = sawModeActive;

        bool sawModeStatusChanged = (prevSawMode != sawModeActive);

        // Leaving saw mode
        if (!sawModeActive && sawModeStatusChanged) {
            // When leaving saw mode, move the player to the nearest legal lane
            MoveToNearestLane();
        } else {
            // Reached when entering saw mode, or when the value did not change. Calling this with
            // false while already off therefore also ends any running end-delay window.
            sawModeEndDelay = false;
            
            // Not sure if I need this, when the player is in saw mode and jumps with the button, 
            // they seem to immediately fall back down when they land on the ramp if this isn't set
            enableSawModeGravity = false;
        }

        // Listeners hear the mode change before particles and animation switch.
        UpdateGameplayModeChange();
        ShowSawModeParticles(sawModeActive);

        // Entering saw mode kills any lane tween so drag steering does not fight it.
        if (sawModeActive) {
            // Reset lateral movement tween
            if (isAnimatingLateralMovement()) {
                lateralMovementTween.Kill();
            }

            GetAnimationController().StartSawMode();
        }

        // Leaving saw mode. An exhausted exit plays the burn-out sound and starts the recovery
        // loop; a normal exit plays end effects. Both open an endDelay window during which
        // CanKillNormalEnemy stays true.
        if (prevSawMode && !sawModeActive) {
            GetAnimationController().GetBlendShapeAnimator().SetPlaySawAnimation(false);

            if (sawModeExhausted) {
                Singleton<SoundEffectsManager>.Instance.PlaySawExhausted();
                StartCoroutine(PlayRecoveringSound());
            } else {
                PlaySawModeEndEffects();
                Singleton<SoundEffectsManager>.Instance.PlayStopSaw();
            }
            GetAnimationController().ExitSawMode();
            sawModeEndDelay = true;

            // The callback clears the flag after endDelay, so enemies touched just after release
            // still die.
            TimingHelper.PerformActionAfterDelay(Singleton<GameVariables>.Instance.sawModeGameplay.endDelay, () => {
                sawModeEndDelay = false;
            });
        }

        // Entering saw mode snaps the player to a whole vertical unit above the floor and starts a
        // new SawModeRun.
        if (!prevSawMode && sawModeActive) {
            PlaySawModeStartEffects();
            GetAnimationController().GetBlendShapeAnimator().SetPlaySawAnimation(true);
            Singleton<SoundEffectsManager>.Instance.PlayStartSaw();
            // UpdateCollider runs at the end of this method, so this snap still measures the
            // collider that was active before the call.
            SnapToClosestVerticalUnit(floorY);

            currentSawModeRun = new SawModeRun();
            currentSawModeRun.startTime = Time.time;
            currentSawModeRun.startedOnFloor = sawModeIsSnappedToFloor;
            currentSawModeRun.startPosition = transform.position;
            currentSawModeRun.startFloorY = floorY;
        }

        // Runs whenever saw mode was on, even if it stays on. Vertical speed, any barrel roll and
        // any ramp jump are all cleared.
        if (prevSawMode) {
            FallToGround();
            EndBarrelRoll(true);
            CancelRampJump();
        }

        UpdateCollider();
    }

    /// <summary>
    /// Holds the recovery loop sound until sawModeExhausted clears, which happens when the meter
    /// refills or on reset. It checks once per frame.
    /// </summary>
    IEnumerator PlayRecoveringSound() {
        if (sawModeExhausted) {
            Singleton<SoundEffectsManager>.Instance.audioClips.sawRecoveryLoop.PlaySoundEffect(true);
        }
        while(sawModeExhausted) {
            yield return null;
        }
        Singleton<SoundEffectsManager>.Instance.audioClips.sawRecoveryLoop.StopLoopingSoundEffect();
    }

    private void SnapToFloor() {
        SnapToClosestVerticalUnit(floorY);
    }

    /// <summary>
    /// Keeps saw mode on discrete heights. The collider's height above the floor is rounded to
    /// whole units, with a floor of 0. Example: a bottom 2.4 above the floor rounds to 2, giving a
    /// target of floorY + 2 + floorOffset, while -0.3 rounds to 0 and marks the player as snapped.
    /// </summary>
    private void SnapToClosestVerticalUnit(float floorY, bool animated = false) {
        if (sawModeVerticalMovementTween != null && sawModeVerticalMovementTween.IsActive()) {
            sawModeVerticalMovementTween.Kill();
        }
        Vector3 playerPosition = transform.position;
        var floorUnitCount = Mathf.RoundToInt(_collider.bounds.min.y - floorY);
        floorUnitCount = Mathf.Max(0, floorUnitCount);

        // Multiplying and dividing by verticalSnap leaves floorUnitCount, so the target is a whole
        // number of units above floorY.
        var aboveFloor = (Singleton<GameVariables>.Instance.sawModeGameplay.verticalSnap * floorUnitCount) / Singleton<GameVariables>.Instance.sawModeGameplay.verticalSnap + floorY;

        playerPosition.y = aboveFloor + Singleton<GameVariables>.Instance.sawModeGameplay.floorOffset;
        sawModeIsSnappedToFloor = (floorUnitCount == 0);
        // Asks JAAlignUsingColliders to place the collider's yMin at the target. The tween it
        // returns is kept so the next snap can kill it.
        sawModeVerticalMovementTween = JAAlignUsingColliders.AlignToPosition(this.transform, ColliderAlignmentTag.Value.yMin, playerPosition, _collider, animated, 0.5f);
    }

    // Shows or hides the saw mode particles
    private void ShowSawModeParticles(bool show) {
        if (show) {
            if (sawModeParticles == null) {
                GameObject particle = Singleton<PrefabFetcher>.Instance.particleFabs.sawModeParticles;
                sawModeParticles = Singleton<PrefabFetcher>.Instance.GetPooledPrefab(particle).GetComponent<ParticleSystem>();
                sawModeParticles.transform.SetParent(sawModeParticleOrigin, false);
                sawModeParticles.transform.localPosition = new Vector3(0, 0, 0);
                sawModeParticles.transform.localScale = new Vector3(1, 1, 1);
            }
        } else {
            if (sawModeParticles != null) {
                sawModeParticles.GetComponent<PoolerInstance>().Free();
                sawModeParticles = null;
            }
        }
    }

    /// <summary>
    /// Zeroing jumpSpeed makes the next gravity step start from rest instead of continuing any
    /// upward motion.
    /// </summary>
    private void FallToGround() {
        jumpSpeed = 0;
    }

    /// <summary>
    /// Precedence is speed boost, then super saw, then saw, then normal. Death is not reflected
    /// here.
    /// </summary>
    public PlayerGameplayMode GetCurrentMode() {
        PlayerGameplayMode mode = PlayerGameplayMode.Normal;

        if (speedBoostActive) {
            mode = PlayerGameplayMode.SpeedBoost;
        } else if (superSawModeActive) {
            mode = PlayerGameplayMode.SupersawMode;
        } else if (sawModeActive) {
            mode = PlayerGameplayMode.SawMode;
        }

        return mode;
    }

    /// <summary>
    /// Broadcasts the current mode. The enteredSawMode movement event fires on every call made
    /// while the mode is SawMode, not only on the first.
    /// </summary>
    private void UpdateGameplayModeChange() {
        PlayerGameplayMode mode = GetCurrentMode();
        lastUpdateMode = mode;

        // Send event
        if (OnPlayerGameplayModeUpdate != null) {
            OnPlayerGameplayModeUpdate(this, mode);
        }

        if (OnPlayerMoved != null && mode == PlayerGameplayMode.SawMode) {
            OnPlayerMoved(this, PlayerMovement.enteredSawMode);
        }
    }

    #endregion
    #region Super Saw Functions

    /// <summary>
    /// Switches super saw. Saw mode is always forced off first. Entering refills the meter, hides
    /// the bubble and plays start effects. Leaving restores the bubble from _health, clears revive
    /// particles, snaps to a lane and opens a grace window. The collider is updated last.
    /// </summary>
    public void SetSuperSawModeActive(bool superSawModeActive) {
        bool prevSuperSawMode = this.superSawModeActive;
        this.superSawModeActive = superSawModeActive;

        // Always called, so entering or leaving super saw also exits saw mode and gets that
        // method's lane snapping and effects.
        SetSawModeActive(false);
        if (superSawModeActive) {
            ResetSuperSawMeter();
        }
        
        UpdateGameplayModeChange();

        if (!prevSuperSawMode && superSawModeActive) {
            SetShowHealthBubble(false);
            animationController.GetBlendShapeAnimator().RandomSuperSawFaceAnimation(1, Ease.Linear);
            Singleton<SoundEffectsManager>.Instance.PlayStartSuperSaw();
            PlaySuperSawModeStartEffects();
        }

        // Entering super saw ends any speed boost and swaps to the super-saw model. A finger
        // already down becomes the drag origin, so steering works without lifting it.
        if (superSawModeActive) {
            EndSpeedBoost(false);
            normalModeWaynesawGameObject.SetActive(false);
            superSawModeWaynesawGameObject.SetActive(true);

            // Check if the player has already started touching the screen
            if (Singleton<ControlManager>.Instance.IsTouching()) {
                SetSuperSawModeInitialTouch(Singleton<ControlManager>.Instance.GetLastTouch());
            }
        } else {
            normalModeWaynesawGameObject.SetActive(true);
            superSawModeWaynesawGameObject.SetActive(false);
            superSawModeHasSetInitialTouch = false;
        }

        // On exit, SetHealth brings back the bubble if hits remain. superSawModeEndDelay stays
        // true for endDelay seconds; during that time normal enemies still die and indestructible
        // ones cannot hurt the player.
        if (prevSuperSawMode && !superSawModeActive) {
            SetHealth(_health);

            EndReviveAnimation();

            StartRunningAnimation();
            Singleton<SoundEffectsManager>.Instance.StopSuperSaw();
            PlaySuperSawModeEndEffects();
            superSawModeEndDelay = true;

            // Jump to lane
            MoveToNearestLane();

            TimingHelper.PerformActionAfterDelay(Singleton<GameVariables>.Instance.superSawModeGameplay.endDelay, () => {
                superSawModeEndDelay = false;
            });
        }

        UpdateCollider();
    }
    #endregion
    #region Saw Mode / Super Saw Mode Animations

    public void PlaySuperSawModeEndEffects() {
        PlayParticleEffect(Singleton<PrefabFetcher>.Instance.particleFabs.superSawModeEndParticles);
    }

    public void PlaySuperSawModeStartEffects() {
        PlayParticleEffect(Singleton<PrefabFetcher>.Instance.particleFabs.superSawModeStartParticles);
    }

    public void PlaySawModeEndEffects() {
        GameObject particleFab = Singleton<PrefabFetcher>.Instance.particleFabs.sawModeEndParticles;
        PlayParticleEffect(particleFab);
    }

    public void PlaySawModeStartEffects() {
        GameObject particleFab = Singleton<PrefabFetcher>.Instance.particleFabs.sawModeStartParticles;
        PlayParticleEffect(particleFab);
    }

    public void PlayParticleEffect(GameObject fab) {
        PlayParticleEffect(fab, Vector3.zero);
    }

    public void PlayParticleEffect(GameObject fab, Vector3 posOffset) {
        transform.PlayParticleEffect(fab, posOffset);
    }

    #endregion

    #region animations

    /// <summary>
    /// Returns the player to a fresh run state. Meter and modes are cleared through their setters,
    /// so events and colliders follow. The player goes to lane 2 at z = zOffset, and input starts
    /// only when startPlaying is true.
    /// </summary>
    public void Reset(float zOffset = 0, bool startPlaying = false) {
        lastUpdateMode = PlayerGameplayMode.Unset;
        fallIntoPit = false;
        dead = false;
        ResetSawMeter();
        SetSawModeActive(false);
        SetSuperSawModeActive(false);
        SetMachineGunActive(false);
        jumpSpeed = 0;
        StartRunningAnimation();
        Vector3 resetPosition = new Vector3(0,0,0);
        resetPosition.z += zOffset;
        transform.position = resetPosition;
        MoveToLane(2, false);

        // Aligns using the floor hit from the last raycast, then clears it. Until the next
        // FixedUpdate raycast, floor checks see no floor.
        AlignVerticalPositionToFloor(0);
        latestFloorHit = new RaycastHit();
        
        UpdateCollider();
        IsPlaying = startPlaying;
    }

    /// <summary>
    /// Prepares the body for revive. After a normal death the player moves to the z of the last
    /// floor hit and is re-grounded; after a pit fall it returns to the position stored before the
    /// fall. Passing false keeps the current position.
    /// </summary>
    public void ResetForRevive(bool resetZCoordinate = true) {
        bool wasFallenIntoPit = fallIntoPit;

        GetAnimationController().ResetTriggeredAnimations();

        jumpSpeed = 0;
        Vector3 playerPosition = transform.position;
        if (resetZCoordinate) {
            if (!wasFallenIntoPit) {
                playerPosition.z = latestFloorHit.point.z;
                transform.position = playerPosition;
                AlignVerticalPositionToFloor(0);
            } else {
                transform.position = PositionBeforeFallingIntoPit();
            }
        }
        dead = false;
        fallIntoPit = false;
    }

    private void StartRunningAnimation() {
        GetAnimationController().StartRunning();
    }

    /// <summary>
    /// Chooses an explosion for an indestructible enemy hit in saw mode or for an explosive barrel,
    /// and the normal death with its sound otherwise.
    /// </summary>
    public void PlayDeathAnimation(EnemyController collision) {
        Singleton<SoundEffectsManager>.Instance.audioClips.sawLoop.StopLoopingSoundEffect();
        if (collision.isIndestructible && sawModeActive) {
            PlayDeathAnimation(DeathAnimation.Explode);
        } else if (collision.EnemyType().value == EnemyTypeValue.ExplosiveBarrel) {
            PlayDeathAnimation(DeathAnimation.Explode);
        } else {
            Singleton<SoundEffectsManager>.Instance.audioClips.normalDeath.PlaySoundEffect(false);
            PlayDeathAnimation(DeathAnimation.Normal);
        }
    }

    /// <summary>
    /// Death stops input and sets dead, which freezes running speed and the meters. FixedUpdate
    /// still runs normal-mode gravity, so the body keeps falling.
    /// </summary>
    public void PlayDeathAnimation(DeathAnimation animation) {
        StopListeningForControlEvents();
        dead = true;
        UpdateGameplayModeChange();

        if (animation == DeathAnimation.Normal) {
            GetAnimationController().PlayNormalDeath();
            // Knocks the body up and back (negative z) for the normal death.
            gameObject.AddImpulse(new Vector3(0,10, -50), 0.3f);
        } else {
            Explode();
        }
    }

    /// <summary>
    /// Spawns the explosion at the player and hides the normal model; nothing else is changed.
    /// </summary>
    private void Explode() {
        Singleton<SoundEffectsManager>.Instance.audioClips.explosionDeath.PlaySoundEffect(false);
        GameObject particleFab = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.waynesawDeathExplosion);
        particleFab.transform.position = transform.position;
        normalModeWaynesawGameObject.SetActive(false);
    }

    public void NuclearExplosion() {
        normalModeWaynesawGameObject.SetActive(false);
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Drag steering needs a saw mode, no speed boost, and canDragToMove.
    /// </summary>
    private bool DragSteeringEnabled() {
        return !speedBoostActive && canDragToMove && (superSawModeActive || sawModeActive);
    }

    /// <summary>
    /// The flag is assigned before saw mode is switched off, so SetSawModeActive sees the exhausted
    /// state and plays the burn-out sound instead of the normal end.
    /// </summary>
    private void SetSawModeExhausted(bool sawModeExhausted) {
        this.sawModeExhausted = sawModeExhausted;
        SetSawModeActive(false);

        if (sawModeExhausted) {
            PlaySawModeExhaustedAnimation();
        } else {
            EndSawModeExhaustedAnimation();
        }
        if(OnSawModeExhaustedUpdate != null) {
            OnSawModeExhaustedUpdate(this, this.sawModeExhausted);
        }
    }

    #endregion Helper Functions

    private void PlaySawModeExhaustedAnimation() {
        CameraController.Main().StartSawModeExhaustedShake();
        SawModeVisuals sawModeVisuals = Singleton<GameVariables>.Instance.sawModeVisuals;
        if (normalModeBodyMaterial != null) {
            if (sawModeExhaustedTween != null && sawModeExhaustedTween.IsPlaying()) {
                sawModeExhaustedTween.Kill();
            }
            normalModeBodyMaterial.color = sawModeVisuals.bodyColor;
            // From() makes each loop start at the depleted color and ease to bodyColor, and -1
            // loops with Yoyo flash back and forth until EndSawModeExhaustedAnimation kills it.
            sawModeExhaustedTween = normalModeBodyMaterial.DOColor(sawModeVisuals.bodyColorSawModeDepleted, sawModeVisuals.exhaustedFlashDuration).From().SetLoops(-1, LoopType.Yoyo);
        }

        GameObject particle = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.sawModeBurnOutParticles);
        particle.transform.SetParent(gameObject.transform);
        particle.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Revives straight into super saw with a full meter. It re-grounds the player and adds
    /// invincibility particles, which are removed when super saw ends.
    /// </summary>
    public void Revive() {
        ResetForRevive();
        StartRunningAnimation();
        PlayReviveInvincibleAnimation();
        ResetSuperSawMeter();
        dead = false;
        SetSuperSawModeActive(true);
    }

    private void EndReviveAnimation() {
        if (reviveAnimationParticles != null) {
            Destroy(reviveAnimationParticles);
        }
    }

    private void PlayReviveInvincibleAnimation() {
        EndReviveAnimation();
        reviveAnimationParticles = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.reviveInvincibleParticles);
        reviveAnimationParticles.transform.SetParent(transform);
        reviveAnimationParticles.transform.localPosition = Vector3.zero;
    }

    private void EndSawModeExhaustedAnimation() {
        if (sawModeExhaustedTween != null && sawModeExhaustedTween.IsPlaying()) {
            sawModeExhaustedTween.Kill();
        }
    }

    public void ResetSpeedUp() {
        GetSpeedUpController().Reset();
    }

    public void StartSpeedUp() {
        GetSpeedUpController().StartSpeedUp();
    }

    private float SpeedModifier() {
        return GetSpeedUpController().GetSpeedModifier();
    }
    
    /// <summary>
    /// Forward speed, in priority order: standing still (not playing, start animation, dead), then
    /// speed boost, the saw-through burst, super saw, saw and normal. The result is scaled by the
    /// debug run-speed factor.
    /// </summary>
    public float RunningSpeed() {
        float runningSpeed = 0;

        if (!IsPlaying) {
            runningSpeed = 0;
        } else if (performingStartJumpAnimation) {
            runningSpeed = 0;
        } else if (dead) {
            runningSpeed = 0;
        } else if (speedBoostActive) {
            runningSpeed = SpeedBoostCurrentSpeed();
        } else if (sawingThroughEnemy) {
            runningSpeed = Singleton<GameVariables>.Instance.sawModeGameplay.sawThroughEnemySpeed;
        } else if (superSawModeActive) {
            runningSpeed = Singleton<GameVariables>.Instance.superSawModeGameplay.runSpeed;
        } else if (sawModeActive) {
            runningSpeed = Singleton<GameVariables>.Instance.sawModeGameplay.runSpeed;
        } else {
            runningSpeed = Singleton<GameVariables>.Instance.normalModeGameplay.runSpeed;
        }

        runningSpeed *= Singleton<Debugging>.Instance.gameplayModifiers.runSpeedScale;
        return runningSpeed;
    }

    /// <summary>
    /// Holds sawThroughEnemySpeed for sawThroughEnemyDuration after a kill. OnEnemyCollision starts
    /// it only when it is not already running, so chained kills do not extend it.
    /// </summary>
    IEnumerator StartSawingThroughEnemy() {
        sawingThroughEnemy = true;
        yield return new WaitForSeconds(Singleton<GameVariables>.Instance.sawModeGameplay.sawThroughEnemyDuration);
        sawingThroughEnemy = false;
    }
    
    /// <summary>
    /// Raycasting first makes every branch below use this step's floor. Take-off time is recorded
    /// even while frozen, so landing checks stay accurate.
    /// </summary>
    void FixedUpdate() {
        CastRayToFloor();

        bool runningOnFloor = IsRunningOnFloor();
        if (!runningOnFloor && wasRunningOnFloor) {
            timeLeftFloor = Time.time;
        }

        // During the start animation or a pit fall, physics is skipped entirely. A dead player
        // still gets normal gravity and floor alignment.
        if (performingStartJumpAnimation) { return; }
        if (fallIntoPit) { return; }
        if (dead) {
            FixedUpdateNormalMode();
            return;
        }

        if (sawModeActive) {
            FixedUpdateSawMode();
        } else if (superSawModeActive) {
            FixedUpdateSuperSawMode();
        } else {
            FixedUpdateNormalMode();
        }
    }

    /// <summary>
    /// Normal mode: wall bumps push the player to the other lane, floor contact and landing are
    /// tracked, a grounded player is aligned to the floor, it moves forward, and gravity applies
    /// only when airborne.
    /// </summary>
    void FixedUpdateNormalMode() {
        UpdateSideBumpsNormalMode();
        Vector3 playerPos = transform.position;
        Vector3 currentRotation = CurrentRotation();
        Quaternion currentQuaternion = Quaternion.Euler(currentRotation);
        float rotationXAngle = currentRotation.x;
        // eulerAngles reports 0 to 360, so a negative x only appears when CurrentRotation replaces
        // it with a floor-normal pitch. Below -10 means standing on a ramp steep enough to tilt
        // the body.
        bool hugLeftSideOfRamp = rotationXAngle < -10;

        bool runningOnFloor = IsRunningOnFloor();
        if (!runningOnFloor && wasRunningOnFloor) {
            timeLeftFloor = Time.time;
        }

        if (runningOnFloor){
            lastTimeTouchedFloor = Time.time;
        }

        // A rising edge of floor contact counts as a landing: it spawns a poof and may shake the
        // camera.
        if (runningOnFloor && !wasRunningOnFloor) {
            DidLandOnFloor();
        }

        wasRunningOnFloor = runningOnFloor;

        // Grounded frames re-seat the collider on the floor hit; this also zeroes jumpSpeed and
        // isJumping.
        if (runningOnFloor) {
            AlignVerticalPositionToFloor();
        }

        bool shouldUpdateGravity = !runningOnFloor;
        playerPos = transform.position;
        Vector3 movementDelta = Vector3.zero;

        float runningSpeed = RunningSpeed();
        if (hugLeftSideOfRamp && runningOnFloor) {
            transform.rotation = currentQuaternion;
        } else {
            transform.rotation = Quaternion.identity;
        }
        // Forward only along world z; any tilt is visual.
        movementDelta = Vector3.forward * runningSpeed * Time.deltaTime;

        playerPos += movementDelta;
        transform.position = playerPos;
        if (shouldUpdateGravity) {
            UpdateGravity();
        }
    }

    /// <summary>
    /// Saw mode: steer, launch off a ramp when snapped to it, snap to the floor, choose the pitch,
    /// move forward, and run saw gravity while a launch or saw gravity is active.
    /// </summary>
    void FixedUpdateSawMode() {
        if (DragSteeringEnabled()) {
            UpdateDragSteering();
        }
        Vector3 playerPos = transform.position;
        Vector3 currentRotation = CurrentRotation();
        Quaternion currentQuaternion = Quaternion.Euler(currentRotation);
        float rotationXAngle = currentRotation.x;
        bool hugLeftSideOfRamp = rotationXAngle < -10;

        if (hugLeftSideOfRamp && sawModeActive && sawModeIsSnappedToFloor) {
            enableSawModeGravity = true;
            rampJumpTime = Time.time;
            // How far the collider's front has passed the ramp collider's start in z. A launch
            // needs more than 0.5 units, and no launch is in progress.
            float distanceFromRampBoard =_collider.bounds.max.z - latestFloorHit.collider.bounds.min.z;
            if (rampJumpTween == null && distanceFromRampBoard > 0.5f) {
                float rampMinY = latestFloorHit.collider.bounds.min.y;
                enableSawModeGravity = true;
                SawModeRampParams rampParams = Singleton<GameVariables>.Instance.rampParams;
                // Two chained tweens in fixed update: the height rises from the ramp's bottom to
                // maxHeightAboveRamp, waits timeApex, then falls back. rampJumpTween is non-null
                // for the whole flight.
                rampJumpTween = DOTween.To(x => rampSawModeHeightAboveGround = x, rampMinY, rampParams.maxHeightAboveRamp, rampParams.timeUpward)
                    .SetEase(rampParams.easeUpward)
                    .SetUpdate(UpdateType.Fixed)
                    .OnComplete(() => {
                        rampJumpTween = DOTween.To(x => rampSawModeHeightAboveGround = x, rampParams.maxHeightAboveRamp, rampMinY, rampParams.timeDownward)
                        .SetEase(rampParams.easeDownward)
                        .SetUpdate(UpdateType.Fixed)
                        .SetDelay(rampParams.timeApex)
                        .OnComplete(() => {
                            rampJumpTween = null;
                        });
                    });

                // Pitches the body from -45 to 0 degrees over the rise, and clears its own
                // reference when done so the rotation code goes back to the floor or level.
                rampJumpAngleAnimationTween = DOTween.To(x => rampJumpAnimationAngle = x, -45, 0, rampParams.timeUpward)
                    .SetEase(Ease.InQuad)
                    .SetUpdate(UpdateType.Fixed)
                    .OnComplete(() => {
                        rampJumpAngleAnimationTween = null;
                    });

                PlayRampParticleEffect();
                StartBarrelRoll(Singleton<GameVariables>.Instance.barrelRollAnimationParams);
            }
        }

        bool shouldSnapToFloor = IsSawModeSnappedToFloor();
        if (shouldSnapToFloor) {
            SnapToFloor();
        }

        // In saw mode this comes down to a live ramp tween or enabled saw gravity.
        bool shouldUpdateGravity = rampJumpTween != null || (!sawModeActive && !shouldSnapToFloor) || (sawModeActive && enableSawModeGravity);
        playerPos = transform.position;
        Vector3 movementDelta = Vector3.zero;

        // Pitch priority: follow the ramp while snapped to it, else the launch tween's angle, else
        // level.
        if (hugLeftSideOfRamp && shouldSnapToFloor) {
            transform.rotation = hugLeftSideOfRamp && shouldSnapToFloor ? currentQuaternion : Quaternion.identity;
        } else if (rampJumpAngleAnimationTween != null) {
            currentRotation.x = rampJumpAnimationAngle;
            transform.rotation = Quaternion.Euler(currentRotation);
        } else {
            transform.rotation = Quaternion.identity;
        }

        movementDelta = Vector3.forward * RunningSpeed() * Time.deltaTime;

        playerPos += movementDelta;
        transform.position = playerPos;
        if (shouldUpdateGravity) {
            UpdateGravity();
        }
    }

    /// <summary>
    /// Super saw: steer once a drag origin exists, tilt to the floor normal, put the collider's
    /// bottom on the floor hit, then move along the tilted forward so slopes are climbed instead of
    /// passed through.
    /// </summary>
    void FixedUpdateSuperSawMode() {
        CastRayToFloor();
        if (superSawModeHasSetInitialTouch && DragSteeringEnabled()) {
            UpdateDragSteering(false);
        }
        Vector3 currentRotation = CurrentRotation();
        gameObject.transform.rotation = Quaternion.Euler(currentRotation);
        Vector3 currentPosition = transform.position;
        float floorY = latestFloorHit.point.y;
        currentPosition.y = floorY;
        JAAlignUsingColliders.AlignToPosition(this.transform, ColliderAlignmentTag.Value.yMin, currentPosition, _collider, false, 0f);
        currentPosition = transform.position;

        Vector3 delta = gameObject.transform.rotation * Vector3.forward * RunningSpeed() * Time.deltaTime;
        currentPosition += delta;
        transform.position = currentPosition;
    }

    /// <summary>
    /// Grounds the collider's bottom on the latest floor hit.
    /// </summary>
    void AlignVerticalPositionToFloor(float heightAbove = 0, float maxHeight = Mathf.Infinity) {
        float y = latestFloorHit.point.y;
        AlignVerticalPosition(y, heightAbove, maxHeight);
    }

    /// <summary>
    /// Aligns the collider's bottom to posY, lifts by heightAbove, and ends any jump. It acts only
    /// while HeightAboveFloor is below maxHeight; the default Infinity means always.
    /// </summary>
    void AlignVerticalPosition(float posY, float heightAbove = 0, float maxHeight = Mathf.Infinity) {
        Vector3 playerPos = transform.position;
        playerPos.y = posY;
        if (maxHeight > HeightAboveFloor()) {
            JAAlignUsingColliders.AlignToPosition(this.transform, ColliderAlignmentTag.Value.yMin, playerPos, _collider, false, 0f);
            jumpSpeed = 0;
            isJumping = false;
            playerPos = transform.position;
            playerPos.y += heightAbove;
            transform.position = playerPos;
        }
    }

    /// <summary>
    /// True while the apex hang timer has not yet fired.
    /// </summary>
    private bool isAtJumpApex() {
        return jumpApexTimer != null && jumpApexTimer.IsWaitingToFire();
    }

    private bool isAtSawModeJumpApex() {
        return sawModeJumpApexTimer != null && sawModeJumpApexTimer.IsWaitingToFire();
    }
    
    /// <summary>
    /// Kills both launch tweens and marks the jump as cancelled, which keeps CancelJump usable
    /// until the next landing.
    /// </summary>
    void CancelRampJump() {
        cancelledRampJump = true;
        if (rampJumpAngleAnimationTween != null) {
            rampJumpAngleAnimationTween.Kill();
            rampJumpAngleAnimationTween = null;
        }
        if (rampJumpTween != null) {
            rampJumpTween.Kill();
            rampJumpTween = null;
            rampSawModeHeightAboveGround = 0;
        }
    }

    float BarrelRollCurrentRotation() {
        float currentRotation = 0;
        if (barrelRollAnimationController != null) {
            currentRotation = barrelRollAnimationController.currentRotation;
        }
        return currentRotation;
    }

    void PlayRampParticleEffect() {
        GameObject rampBoostParticles = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.particleFabs.rampBoostParticles);
        rampBoostParticles.transform.SetParent(transform);
        rampBoostParticles.transform.position = transform.position;
    }

    /// <summary>
    /// Adds a fresh BarrelRollAnimation. The flag blocks overlapping rolls, and the roll calls
    /// EndBarrelRoll when it finishes.
    /// </summary>
    public void StartBarrelRoll(BarrelRollAnimationParams rollParams) {
        if (animatingBarrelRoll) { return; }
        animatingBarrelRoll = true;
        barrelRollAnimationController = gameObject.AddComponent<BarrelRollAnimation>();
        barrelRollAnimationController.animationParams = rollParams;
        barrelRollAnimationController.StartRoll(rollParams.delay, () => {
            EndBarrelRoll();
        });
    }

    /// <summary>
    /// Cancels and removes the roll component. Update stops applying the roll's z rotation once the
    /// component is destroyed.
    /// </summary>
    public void EndBarrelRoll(bool cancelled = false) {
        animatingBarrelRoll = false;
        if (barrelRollAnimationController != null) {
            barrelRollAnimationController.Cancel();
            Destroy(barrelRollAnimationController);
        }
    }

    /// <summary>
    /// Reads the speed of the boost controller on this object, or 0 when there is none.
    /// </summary>
    private float SpeedBoostCurrentSpeed() {
        float currentSpeed = 0;
        BoostPadSpeedController speedController = GetComponent<BoostPadSpeedController>();
        if (speedController != null) {
            currentSpeed = speedController.currentSpeed;
        }
        return currentSpeed;
    }

    /// <summary>
    /// During super saw a boost pad only adds super-saw time. Otherwise it ends saw mode, restarts
    /// any running boost, and hands a new BoostPadSpeedController the normal run speed as its base.
    /// The controller's callback ends the boost.
    /// </summary>
    public void StartSpeedBoost() {
        if (superSawModeActive) {
            AddTimeToSuperSaw(Singleton<GameVariables>.Instance.boostPadParams.superSawTimeBonus);
        } else {
            Singleton<SoundEffectsManager>.Instance.audioClips.speedBoost.PlaySoundEffect(false);
            GameplayWordArtViewController.ShowPopup(WordArt.Boost);

            boostPadParticles = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.particleFabs.boostPadActivationParticles);
            boostPadParticles.transform.SetParent(transform);
            boostPadParticles.transform.localPosition = Vector3.zero;

            if (sawModeActive) {
                SetSawModeActive(false);
            }
            // Ending a running boost first removes its controller and particles, so exactly one
            // controller is present afterwards.
            if (speedBoostActive) {
                EndSpeedBoost(false);
            }
            speedBoostActive = true;
            UpdateGameplayModeChange();

            BoostPadSpeedController boostController = gameObject.AddComponent<BoostPadSpeedController>();
            BoostPadParams boostParams = Singleton<GameVariables>.Instance.boostPadParams;
            float runningSpeed = Singleton<GameVariables>.Instance.normalModeGameplay.runSpeed;
            GetAnimationController().StartSawMode();
            StartBarrelRoll(Singleton<GameVariables>.Instance.boostPadBarrelRollAnimationParams);
            boostController.StartBoost(boostParams, runningSpeed, () => {
                EndSpeedBoost();
            });
        }
    }

    /// <summary>
    /// Returns to running, broadcasts the mode, and removes the boost particles and controller. A
    /// super saw that starts mid-boost also calls this.
    /// </summary>
    private void EndSpeedBoost(bool completed = true) {
        StartRunningAnimation();

        speedBoostActive = false;
        UpdateGameplayModeChange();

        if (boostPadParticles != null) {
            Destroy(boostPadParticles);
            boostPadParticles = null;
        }

        if (gameObject.HasComponent<BoostPadSpeedController>()) {
            BoostPadSpeedController boostController = GetComponent<BoostPadSpeedController>();
            Destroy(boostController);
        }
    }

    /// <summary>
    /// Integrates vertical speed: jumpGravity while rising and fallGravity otherwise. Example:
    /// speed 12.6, gravity -40, dt 0.02 gives 11.8, and y rises 0.236.
    /// </summary>
    private void UpdateNormalModeGravity() {
        Vector3 playerPos = transform.position;

        float jumpSpeedBeforeVelocity = jumpSpeed;
        float gravity = jumpSpeed > 0 ? Singleton<GameVariables>.Instance.normalModeGameplay.jumpGravity : Singleton<GameVariables>.Instance.normalModeGameplay.fallGravity;
        float nextSpeed = jumpSpeed + Time.deltaTime * gravity;

        // The step where speed passes through zero starts a hang timer of jumpHangTime. When it
        // fires, the callback applies the speed computed at the apex.
        bool crossedApex = jumpSpeedBeforeVelocity > 0 && nextSpeed <= 0;
        if (crossedApex && !isAtJumpApex()) {
            jumpApexTimer = TimingHelper.PerformAction(Singleton<GameVariables>.Instance.normalModeGameplay.jumpHangTime, false, () => { 
                jumpSpeed = nextSpeed;
            });
        }

        // While the hang timer waits, vertical speed is held at 0 unless the jump was cancelled.
        if (isAtJumpApex() && !jumpCancelled) {
            jumpSpeed = 0;
        } else {
            jumpSpeed = nextSpeed;
        }

        playerPos.y += Time.deltaTime * jumpSpeed;
        transform.position = playerPos;
    }



    /// <summary>
    /// Tracks peak height for the landing shake, then applies saw or normal gravity.
    /// </summary>
    private void UpdateGravity() {
        float heightOffFloor = transform.position.y;
        if (heightOffFloor > maxHeightOffFloor) {
            maxHeightOffFloor = heightOffFloor;
        }

        if (!sawModeActive) {
            UpdateNormalModeGravity();
        } else {
            UpdateSawModeGravity();
        }
    }


    /// <summary>
    /// During a ramp launch y follows the tween. Otherwise the player sinks at 10 units per second
    /// until within 0.1 of the floor, then snaps.
    /// </summary>
    private void UpdateSawModeGravity() {
        Vector3 playerPos = transform.position;

        if (rampJumpTween != null) {
            playerPos.y = rampSawModeHeightAboveGround;
        } else {
            playerPos.y += -10 * Time.deltaTime;
        }
        transform.position = playerPos;

        float heightAbove = HeightAboveFloor();
        if (heightAbove <= 0.1f) {
            // A landing more than one second after the last launch step ends the ramp jump, turns
            // saw gravity off and restores particles.
            if (rampJumpTime != 0f) {
                float timeInAir = Time.time - rampJumpTime;
                if (timeInAir > 1.0f) {
                    CancelRampJump();
                    enableSawModeGravity = false;
                    ShowSawModeParticles(true);
                }
            }
            SnapToFloor();
        }
    }

    void CheckAndFixVerticalClipping() {
        CastRayToFloor();

    }

    /// <summary>
    /// A Floor collider within 0.1 on one side pushes the player one lane toward the other side,
    /// using MoveRight or MoveLeft with their events.
    /// </summary>
    void UpdateSideBumpsNormalMode() {
        bool hitLeft = false;
        bool hitRight = false;
        CastSideRays(ref hitLeft, ref hitRight, 0.1f);
        if (hitLeft) {
            MoveRight();
        } else if (hitRight) {
            MoveLeft();
        }
    }
    
    void UpdateSideBumpsSawMode() {

    }

    /// <summary>
    /// Spawns the landing poof at the collider's front on the floor. It shakes the camera if the
    /// peak height above the floor or the air time passes its threshold. Example: peak y 5 over
    /// floor 1 is 4 units.
    /// </summary>
    void DidLandOnFloor() {
        GameObject poof = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.jumpLandingPoof);
        Vector3 pos = transform.position;
        Vector3 localOffset = new Vector3(0, 0, 0);
        poof.transform.position = new Vector3(pos.x, floorY, _collider.bounds.max.z) + localOffset;
        poof.transform.SetParent(transform, true);

        cancelledRampJump = false;

        float timeOffFloorAirTime = Time.time - timeLeftFloor;
        float heightOffFloor = maxHeightOffFloor - floorY;
        bool shouldShakeForLanding = heightOffFloor > Singleton<GameVariables>.Instance.heightLandImpactShake || timeOffFloorAirTime > Singleton<GameVariables>.Instance.airTimeLandImpactShake;

        maxHeightOffFloor = 0;
        timeOffFloorAirTime = 0;

        if (shouldShakeForLanding) {
            CameraController.Main().LandImpactShake();
        }
    }

    private float FallingDuration() {
        if (IsRunningOnFloor()) {
            return 0;
        }
        return Time.time - lastTimeTouchedFloor;
    }

    /// <summary>
    /// Grounded means a floor was hit, the player is not rising, and the collider's bottom is
    /// within 0.1 of the hit point.
    /// </summary>
    private bool IsRunningOnFloor() {
        bool runningOnFloor = latestFloorHit.collider != null && jumpSpeed <= 0 && HeightAboveFloor() < 0.1f;
        return runningOnFloor;
    }

    /// <summary>
    /// Saw mode rides floorOffset above the floor, so the snap threshold includes that offset.
    /// </summary>
    private bool IsSawModeSnappedToFloor() {
        return HeightAboveFloor() < 0.1f + Singleton<GameVariables>.Instance.sawModeGameplay.floorOffset;
    }

    /// <summary>
    /// Distance from the collider's bottom to the latest hit point; it is negative when sunk into
    /// the floor.
    /// </summary>
    private float HeightAboveFloor() {
        float delta = _collider.bounds.min.y - latestFloorHit.point.y;
        return delta;
    }

    /// <summary>
    /// Returns the current rotation unless the floor normal should set the pitch: in either saw
    /// mode within 0.5 of the floor, or when grounded and not in saw mode.
    /// </summary>
    private Vector3 CurrentRotation() {
        Vector3 rotation = transform.rotation.eulerAngles;
        
        if (latestFloorHit.collider != null) {
            Vector3 normal = latestFloorHit.normal;
            // Treats the normal's z component as radians. Example: z -0.26 gives about -14.9
            // degrees, steep enough for the ramp checks.
            Vector3 angled = new Vector3(normal.z * 180 / Mathf.PI, 0, 0);

            if ((sawModeActive || superSawModeActive) && _collider.bounds.min.y - latestFloorHit.point.y < 0.5f) {
                rotation = angled;
            } else if (!sawModeActive && jumpSpeed <= 0 && IsRunningOnFloor()) {
                rotation = angled;
            }
        }
        return rotation;
    }

    /// <summary>
    /// Casts straight down from 2 units above the collider's bottom, up to 100 units, on the Floor
    /// layer. Starting above the bottom still finds a floor the collider has sunk into.
    /// </summary>
    void CastRayToFloor() {
        Ray ray = new Ray();
        Vector3 origin = transform.position;
        origin.y = _collider.bounds.min.y + 2;
        ray.origin = origin;
        ray.direction = new Vector3(0, -1, 0);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, 100, LayerMask.GetMask("Floor"));

        // latestFloorHit is overwritten even on a miss, leaving its collider null, while floorY
        // keeps the last real hit.
        latestFloorHit = hit;
        if (latestFloorHit.collider != null) {
            floorY = latestFloorHit.point.y;
        }
    }

    /// <summary>
    /// Tests right first, and left only when right misses, so only one flag can be set per call.
    /// Only Floor-layer colliders count.
    /// </summary>
    void CastSideRays(ref bool hitLeft, ref bool hitRight, float rayLength = 0.1f) {
        Ray ray = new Ray();
        ray.origin = _collider.bounds.center;
        ray.direction = new Vector3(1, 0, 0);
        RaycastHit hit;
        bool collides = Physics.Raycast(ray, out hit, rayLength, LayerMask.GetMask("Floor"));
        if (collides) {
            hitRight = true;
        } else {
            ray.direction = new Vector3(-1, 0, 0);
            collides = Physics.Raycast(ray, out hit, rayLength, LayerMask.GetMask("Floor"));
            if (collides) {
                hitLeft = true;
            }
        }
    }

    public RaycastHit GetLatestFloorHit() {
        return latestFloorHit;
    }

    /// <summary>
    /// Per frame: position the gun, run the meters (the saw meter is paused during super saw), and
    /// apply the barrel roll's z angle over the rotation set in FixedUpdate.
    /// </summary>
    void Update() {
        if (dead || performingStartJumpAnimation) { return; }

        if (machineGunActive) {
            UpdateMachineGun();
        }

        if (!superSawModeActive) {
            UpdateSawMeter();
        }

        UpdateSuperSawMeter();

        if (barrelRollAnimationController != null) {
            Vector3 euler = transform.rotation.eulerAngles;
            euler.z = BarrelRollCurrentRotation();
            transform.rotation = Quaternion.Euler(euler);
        }
    }

    /// <summary>
    /// Keeps the gun model on the right hand with a small x offset.
    /// </summary>
    void UpdateMachineGun() {
        Vector3 rightHandPos = GetRightHand().position;
        rightHandPos.x += 0.034f;
        GetMachineGun().transform.position = rightHandPos;
    }
    
    /// <summary>
    /// Moves x toward the drag target at a speed that grows with distance. It can cancel the move
    /// against Floor walls and keeps x inside the current lane's padded bounds.
    /// </summary>
    void UpdateDragSteering(bool detectSideHits = true) {
        Vector3 playerPos = transform.position;
        float originalX = playerPos.x;
        float targetX = PlayerTargetPositionX();
        float playerDragDelta = targetX - playerPos.x;

        float maxClampedValue = 1;
        
        // Limits the gap used for speed to 1 unit, which caps the steering speed.
        playerDragDelta = Mathf.Clamp(playerDragDelta, -maxClampedValue, maxClampedValue);

        if (Mathf.Abs(playerDragDelta) > 0) {
            PlayerDragControlVariables controlVars = DragControls();
            // Example: a gap of 0.4 with sensitivity 10 and minDragSpeed 2 gives speed 4. Steps of
            // 0.1 units or less are skipped, so at dt 0.02 the speed must exceed 5 for x to
            // change.
            float speed = Mathf.Max(Mathf.Abs(playerDragDelta * controlVars.dragSensitivity), controlVars.minDragSpeed);
            float dir = playerDragDelta / Mathf.Abs(playerDragDelta);
            float finalSpeed = dir * speed;
            float frameDelta = finalSpeed * Time.deltaTime;
            if (Mathf.Abs(frameDelta) > 0.1f) {
                playerPos.x += finalSpeed * Time.deltaTime;
            }
            transform.position = playerPos;

            bool trackingLeft = playerDragDelta < 0;
            bool trackingRight = playerDragDelta > 0;

            bool hitLeft = false;
            bool hitRight = false;


            if (detectSideHits) {
                CastSideRays(ref hitLeft, ref hitRight, 0.3f);
            }
            // Blocked in the direction of travel: x goes back to its start, and the drag origin is
            // re-based so the target follows from here.
            if (hitLeft && trackingLeft || hitRight && trackingRight) {
                // Cancel this move
                playerPos.x = originalX;
                longPressStartPlayerPosition = transform.position;
            }

            // Clamps x inside the bounds of the lane at the new position, shrunk by laneBoundsSize
            // on each side.
            WorldBound lane = Singleton<WorldBuilder>.Instance.boundsForPosition(playerPos);
            float laneSizePadding = Singleton<GameVariables>.Instance.laneBoundsSize;
            float leftBound = lane.left + laneSizePadding;
            float rightBound = lane.right - laneSizePadding;

            if (playerPos.x < leftBound) {
                playerPos.x = leftBound;
            } else if (playerPos.x > rightBound) {
                playerPos.x = rightBound;
            }
        }
        transform.position = playerPos;
    }

    private float SawModeDrainTime() {
        return gameplaySawModifiers.drainTime;
    }

    private float SawModeChargeTime() {
        return gameplaySawModifiers.chargeTime;
    }

    /// <summary>
    /// While sawing, the meter drains 1/drainTime per second; otherwise it refills 1/chargeTime per
    /// second. Example: drainTime 4 empties a full meter in 4 s. Empty marks exhausted, and only a
    /// full refill clears it.
    /// </summary>
    private void UpdateSawMeter() {
        if (sawModeActive) {
            if (sawMeter > 0) {
                // With the debug flag, the huge divisor makes the drain per frame negligible.
                float drainTime = Singleton<Debugging>.Instance.gameplayModifiers.unlimitedSawMode ? 3.4028235e+37f : SawModeDrainTime();
                float newSawMeterVal = sawMeter - (Time.deltaTime / drainTime);
                // The penalty is a percentage of the full meter, taken once. Example: 10 subtracts
                // 0.1.
                if (penalizeTapping) {
                    newSawMeterVal -= Singleton<GameVariables>.Instance.sawModeGameplay.tappingPenaltyPercent / 100f;
                    penalizeTapping = false;
                }
                newSawMeterVal = Mathf.Max(0, newSawMeterVal);
                SetSawMeter(newSawMeterVal);
                // An empty meter forces saw mode off through SetSawModeExhausted, which also
                // starts the flash and the burn-out particles.
                if (newSawMeterVal == 0) {
                    SetSawModeExhausted(true);
                }
            }
        } else if (sawMeter < 1f) {
            float newSawMeterVal = sawMeter + (Time.deltaTime / SawModeChargeTime());
            newSawMeterVal = Mathf.Min(1, newSawMeterVal);
            SetSawMeter(newSawMeterVal);
            // A full meter goes through ResetSawMeter, which clears exhausted.
            if (newSawMeterVal == 1) {
                ResetSawMeter();
            }
        }
    }

    /// <summary>
    /// Sinks the player to 10 below the pit's top over 1 s after a 0.5 s delay, and spawns a splash
    /// at the pre-fall x and z on the pit's surface.
    /// </summary>
    void AnimateFallIntoPit(Collider pit) {
        float delay = 0.5f;
        float pitBoundsMaxY = pit.bounds.max.y;
        transform.DOMoveY(pitBoundsMaxY - 10, 1).SetDelay(delay);
        Vector3 playerPos = transform.position;

        TimingHelper.PerformActionAfterDelay(delay, () => { 
            GameObject splash = Instantiate(Singleton<PrefabFetcher>.Instance.particleFabs.toxicPitSplash);
            Vector3 splashPoint = playerPos;
            splashPoint.y = pitBoundsMaxY;
            splash.transform.position = splashPoint;
        });
    }

    public float GetSuperSawMeter() {
        return superSawMeter;
    }

    /// <summary>
    /// Drains 1/superSawDrainTime per second. At empty it ends super saw and refills the saw meter,
    /// so saw mode is available right away.
    /// </summary>
    private void UpdateSuperSawMeter() {
        bool superSawDidDeactivate = false;
        if (superSawModeActive) {
            float drainThisFrame = Time.deltaTime / SuperSawDrainTime();
            float newSuperSawMeter = superSawMeter - drainThisFrame;
            newSuperSawMeter = Mathf.Max(0, newSuperSawMeter);
            superSawMeter = newSuperSawMeter;
            if (newSuperSawMeter == 0) {
                superSawDidDeactivate = true;
                SetSuperSawModeActive(false);
                ResetSawMeter();
            }
        }

        // Reported every frame, even when inactive, with a flag for the frame super saw ended.
        if (OnSuperSawMeterUpdate != null) {
            OnSuperSawMeterUpdate(this, superSawMeter, superSawModeActive, superSawDidDeactivate);
        }
    }

    private float SuperSawDrainTime() {
        return gameplaySawModifiers.superSawDrainTime;
    }

    /// <summary>
    /// Converts seconds to meter fraction. Example: drain time 8 and a 2 s bonus add 0.25, capped
    /// at full. Outside super saw it does nothing.
    /// </summary>
    private void AddTimeToSuperSaw(float seconds) {
        if (superSawModeActive) {
            superSawMeter += seconds / SuperSawDrainTime();
            superSawMeter = Mathf.Min(superSawMeter, 1); 
        }
    }

    /// <summary>
    /// Two independent chains: the first handles floor, pit and power-up tags, and the second
    /// handles enemy, collectible, booster and trigger events. A pit or power-up collider still
    /// reaches the trigger-event check.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.tag == Tags.floor) {
        }
        else if (other.tag == Tags.pit) {
            OnPitCollision(other);
        }
        else if (other.tag == Tags.powerUp) {
            OnPowerUpCollision(other);
        }

        if (other.tag == Tags.enemy) {
            OnEnemyCollision(other);
        }
        else if (other.tag == Tags.collectible) {
            OnCollectibleCollision(other);
        } else if (other.tag == Tags.speedBooster) {
            OnEnteredSpeedBooster(other);
        } else if (other.gameObject.IsColliderTriggerEvent()) {
            OnTriggerCollision(other);
        }
    }

    /// <summary>
    /// Disabling the booster's collider makes each pad fire once.
    /// </summary>
    void OnEnteredSpeedBooster(Collider speedBoosterCollider) {
        speedBoosterCollider.enabled = false;
        StartSpeedBoost();
    }

    #region Collisions

    public Vector3 PositionBeforeFallingIntoPit() {
        return positionBeforeFallingIntoPit;
    }

    public bool IsFallingIntoPit() {
        return fallIntoPit;
    }

    private void OnPowerUpCollision(Collider other) {
        PowerUpItemController powerUpItem = other.GetComponent<PowerUpItemController>();
        powerUpItem.Collect();
    }

    /// <summary>
    /// A pit kills only in normal mode, without invincibility, god mode or prior death. It stores
    /// the return position and lifts 0.1. Otherwise a player below the pit's top is raised onto it,
    /// which also ends any jump.
    /// </summary>
    private void OnPitCollision(Collider other) {
        if (!sawModeActive && !superSawModeActive && !isInvincible && !Singleton<Debugging>.Instance.gameplayModifiers.godMode && !dead) {
            if (!fallIntoPit) {
                Vector3 top = transform.position;
                positionBeforeFallingIntoPit = transform.position;
                top.y += 0.1f;
                transform.position = top;
                fallIntoPit = true;
                dead = true;
                AnimateFallIntoPit(other);
                if (OnFallIntoPit != null) {
                    OnFallIntoPit(this, other.gameObject);
                }
            }
        } else if (_collider.bounds.min.y < other.bounds.max.y) {
            AlignVerticalPosition(other.bounds.max.y, 0, Mathf.Infinity);
        }
    }

    private void OnTriggerCollision(Collider other) {
        ColliderTriggerEvent eventController = other.gameObject.GetComponent<ColliderTriggerEvent>();
        if (eventController != null) {
            eventController.StartColliderTriggerEvent();
        }
    }

    /// <summary>
    /// Normal enemies die during either saw mode, their end-delay grace windows, or a speed boost.
    /// </summary>
    private bool CanKillNormalEnemy() {
        return sawModeActive || superSawModeActive || sawModeEndDelay || superSawModeEndDelay || speedBoostActive;
    }

    /// <summary>
    /// The default is sawMode, so kills made during the end-delay windows also report sawMode.
    /// </summary>
    private PlayerKillingState CurrentKillingState() {
        PlayerKillingState state = PlayerKillingState.sawMode;
        if (superSawModeActive) {
            state = PlayerKillingState.superSawMode;
        } else if (speedBoostActive) {
            state = PlayerKillingState.speedBost;
        }
        return state;
    }

    private bool CanDestroyIndestructibleEnemy() {
        return superSawModeActive || speedBoostActive;
    }

    /// <summary>
    /// Only the super-saw end window protects against indestructible enemies.
    /// </summary>
    bool IsVulnerableToIndestructible() {
        return !superSawModeEndDelay;
    }

    /// <summary>
    /// Normal enemies die when the player can kill them and hurt it otherwise. Indestructible ones
    /// are destroyed by super saw or boost and hurt it otherwise, except during the super-saw grace
    /// window.
    /// </summary>
    private void OnEnemyCollision(Collider other) {
        if (isInvincible) { return; }
        EnemyController enemy = other.gameObject.GetComponent<EnemyController>();
        if (!enemy.isIndestructible) {
            if (CanKillNormalEnemy()) {
                CameraController.Main().Shake();
                // Pauses time for a frame-length beat so the kill lands with weight, after the
                // camera shake.
                TimeScaleManager.SleepFrame(Singleton<GameVariables>.Instance.enemyKillSleepFrameDuration);
                enemy.KillEnemy(CurrentKillingState());

                if (!sawingThroughEnemy) {
                    StartCoroutine(StartSawingThroughEnemy());
                }
                if (superSawModeActive) {
                    animationController.GetBlendShapeAnimator().RandomSuperSawFaceAnimation(1, Ease.Linear);
                }

            } else {
                OnVulnerableCollision(other);
            }
        } else {
            if (!CanDestroyIndestructibleEnemy()) {
                if (IsVulnerableToIndestructible()) {
                    OnVulnerableCollision(other);
                }
            } else {
                enemy.DestroyIndestructable();
            }
        }
    }

    /// <summary>
    /// A remaining bubble hit absorbs the collision. The decremented health is passed back through
    /// SetHealth, so reaching 0 hides the bubble. Without hits, a living player raises
    /// OnPlayerCollision.
    /// </summary>
    private void OnVulnerableCollision(Collider other) {
        EnemyController enemy = other.gameObject.GetComponent<EnemyController>();
        if (_health.remainingHits > 0) {
            // Health bubble prevents death.
            CameraController.Main().BubbleShieldShake();
            GameObject destroyParticles = Instantiate<GameObject>(Singleton<PrefabFetcher>.Instance.particleFabs.healthBubbleBurstParticles);
            destroyParticles.transform.position = transform.position;

            PlayerHealth health = _health;
            health.remainingHits--;
            SetHealth(health);
            Singleton<SoundEffectsManager>.Instance.audioClips.bubbleShieldPopped.PlaySoundEffect(false);

            if (OnPlayerHealthChange != null) {
                OnPlayerHealthChange(this, health, enemy.EnemyType());
            }
        } else if (!dead && OnPlayerCollision != null) {
            OnPlayerCollision(this, other.gameObject);
        }
        // The enemy is told of the collision either way.
        enemy.OnVulnerableCollision();
    }

    private void OnCollectibleCollision(Collider other) {
        CollectibleController collectible = other.GetComponent<CollectibleController>();
        collectible.Collect();
    }

    #endregion

    #region Interfaces

    void IPauseListener.OnPause() {
        
    }

    void IPauseListener.OnResume() {
    }

    #endregion

}
