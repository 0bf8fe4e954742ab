using UnityEngine;

/// <summary>
/// Control manager.
/// Singleton that manages the touch controls for the current view.
/// </summary>
public class ControlManager : Singleton<ControlManager> {

	/// <summary>
	/// The start position of the swipe.
	/// </summary>
	Vector2 fingerStartPos = Vector2.zero;
	/// <summary>
	/// The time at which the touch started.
	/// </summary>
	float fingerStartTime;
	/// <summary>
	/// The minimum length of the swipe to be counted as a swipe gesture.
	/// </summary>
	float minSwipeDist = 50;
	/// <summary>
	/// The maximum time allowed between the start and finish of the
	/// swipe gesture.
	/// </summary>
	float maxSwipeTime = 0.5f;

	/// <summary>
	/// A flag to let us know if we're waiting for a swipe gesture.
	/// </summary>
	bool waitingForSwipe;

	/// <summary>
	/// A flag to let us know if we're waiting for a long press gesture.
	/// </summary>
	bool waitingForLongPress;

	/// <summary>
	/// The amount of pixels the mouse has to move before it's considered a
	/// moved-touch when simulating touches with a mouse.
	/// </summary>
	float simulatedTouchMouseMoveDistance = 10f;

	/// <summary>
	/// A delegate for swipe events.
	/// </summary>
	/// <param name="swipeDirection">Swipe direction.</param>
	public delegate void ControlsSwipeDelegate(ControlsSwipeDirection swipeDirection);
	/// <summary>
	/// Occurs when a swipe gesture is recognized.
	/// </summary>
	public static event ControlsSwipeDelegate OnSwipe;

	/// <summary>
	/// A delegate for notifying observers of touch events.
	/// </summary>
	/// <param name="touch">Touch.</param>
	public delegate void ControlsTouchDelegate(GenericTouch touch);

	/// <summary>
	/// Occurs when a long press gesture is recognized.
	/// </summary>
	public static event ControlsTouchDelegate OnLongPressStart;

	/// <summary>
	/// Occurs when on touches began recognized.
	/// Fires when the finger touches the screen.
	/// For example, can be used to keep track of
	/// <value>OnTouchesBegan</value> event.
	/// </summary>
	public static event ControlsTouchDelegate OnTouchBegan;

	/// <summary>
	/// Occurs when a touch ends or is cancelled.
	/// Fires when the finger leaves the screen.
	/// </summary>
	public static event ControlsTouchDelegate OnTouchEnd;

	/// <summary>
	/// Occurs when on touches continued recognized.
	/// fires every frame while the finger is touching the screen.
	/// </summary>
	public static event ControlsTouchDelegate OnTouchContinued;

	/// <summary>
	/// Null when no touch or mouse button is active this frame, which makes IsTouching return
	/// false.
	/// </summary>
	GenericTouch lastTouch;

	void Start() {

	}

	public bool IsTouching() {
		if (lastTouch != null) {
			switch (lastTouch.phase) {
			case TouchPhase.Began:
			case TouchPhase.Stationary:
			case TouchPhase.Moved:
				return true;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				return false;
			}
		}
		return false;
	}

	public GenericTouch GetLastTouch() {
		return lastTouch;
	}

	/// <summary>
	/// Handheld devices read real touches; every other device type simulates one touch from the
	/// left mouse button. Only the first touch drives gestures, so multi-touch is ignored.
	/// </summary>
	void Update() {
		GenericTouch[] touches = null;
		if (SystemInfo.deviceType == DeviceType.Handheld) {
			if (Input.touches.Length > 0) {
				touches = new GenericTouch[Input.touches.Length];
				for (int i = 0; i < Input.touches.Length; i++) {
					touches[i] = GenericTouch.GenericTouchFromTouch(Input.touches[i]);
				}
			} else {
				touches = null;
			}
		} else {
			touches =  SimulatedMouseTouch();
		}
		if (touches != null && touches.Length > 0) {
			GenericTouch touch = touches[0];
			switch (touch.phase) {
			case TouchPhase.Began:
				touchBegan(touch);
				break;
			case TouchPhase.Canceled:
			case TouchPhase.Ended:
				touchCancelled(touch);
				break;
			default:
				touchContinued(touch);
				break;
			}
			// Stored after dispatch so handlers in this frame still see the previous touch through
			// GetLastTouch.
			lastTouch = touch;
		} else {
			lastTouch = null;
		}
	}

	/// <summary>
	/// Clears both flags so a single touch raises at most one swipe and cannot later turn into a
	/// long press.
	/// </summary>
	private void RecognizedSwipe(ControlsSwipeDirection direction) {
		waitingForSwipe = false;
		waitingForLongPress = false;
		if (OnSwipe != null) {
			OnSwipe (direction);
		}
	}

	/// <summary>
	/// Returns null when the button is neither held nor released this frame, so Update clears
	/// lastTouch.
	/// </summary>
	private GenericTouch[] SimulatedMouseTouch() {
		bool pressedFrame = Input.GetMouseButtonDown (0);
		bool holdingFrame = Input.GetMouseButton (0);
		bool releasedFrame = Input.GetMouseButtonUp (0);
		if (!holdingFrame && !releasedFrame) {
			return null; //if nothing is happening, don't report any phase
		}
		GenericTouch touch = new GenericTouch ();
		touch.position = Input.mousePosition;
		if (pressedFrame) {
			touch.phase = TouchPhase.Began;
		} else if (Input.GetMouseButtonUp (0)) {
			touch.phase = TouchPhase.Ended;
		} else if (Input.GetMouseButton (0) && lastTouch != null) {
			// Compares against last frame's position, not the press position; with the threshold
			// at 10, moving 12 pixels in a frame reports Moved, 8 reports Stationary.
			float dist = Vector2.Distance(lastTouch.position,touch.position);
			if (dist > simulatedTouchMouseMoveDistance) {
				touch.phase = TouchPhase.Moved;
			} else {
				touch.phase = TouchPhase.Stationary;
			}
		}
		return new GenericTouch[] { touch };
	}

	/// <summary>
	/// Called when a touch begins.
	/// </summary>
	private void touchBegan(GenericTouch touch) {
		waitingForSwipe = true;
		waitingForLongPress = true;					//set up detection for a long press
		// Unscaled time keeps gesture timing correct while the game is paused or time-scaled.
		fingerStartTime = Time.unscaledTime;		//get the start time of the touch
		fingerStartPos = touch.position;			//get the start position of the touch

		if (OnTouchBegan != null) {
			OnTouchBegan (touch);
		}
	}

	/// <summary>
	/// Touches the cancelled.
	/// </summary>
	/// <param name="touch">Touch.</param>
	private void touchCancelled(GenericTouch touch) {
		waitingForSwipe = false;
		waitingForLongPress = false;
		if (OnTouchEnd != null) {
			OnTouchEnd (touch);
		}
	}

	/// <summary>
	/// Called every frame while a finger is still touching the screen.
	/// </summary>
	/// <param name="touch">Touch.</param>
	private void touchContinued(GenericTouch touch) {
		if (OnTouchContinued != null) {
			OnTouchContinued (touch);
		}

		Vector2 touchPosition = touch.position;
		// Distance is measured from the press point, so slow drags add up toward the swipe length.
		float elapseTime = Time.unscaledTime - fingerStartTime;
		float touchDist = (touchPosition - fingerStartPos).magnitude;

		// Checked before the swipe test; once the long press fires, swipe detection is off for the
		// rest of the touch.
		if (waitingForLongPress && elapseTime > GameVariables.Instance.touchControls.longPressTime) {
			waitingForLongPress = false;
			waitingForSwipe = false;
			if (OnLongPressStart != null) {
				OnLongPressStart (touch);
			}
		}

		//looks for a swipe that is fast enough and long enough
		if (waitingForSwipe && elapseTime < maxSwipeTime && touchDist > minSwipeDist) {

			//calculate the angle and lengths
			Vector2 swipeDist = touchPosition - fingerStartPos;

			Vector2 swipeNormal = Vector2.zero;
			// Ties go to the vertical axis, so an exact diagonal counts as up or down.
			if (Mathf.Abs(swipeDist.x) > Mathf.Abs(swipeDist.y)) {
				swipeNormal = Vector2.right * Mathf.Sign(swipeDist.x);
			} else {
				swipeNormal = Vector2.up * Mathf.Sign(swipeDist.y);
			}

			//see if we have a swipe in an available direction
			if (swipeNormal.x != 0) {
				if (swipeNormal.x > 0) {
					//look for right swipe
					RecognizedSwipe(ControlsSwipeDirection.right);
				} else {
					//look for left swipe
					RecognizedSwipe(ControlsSwipeDirection.left);
				}
			}

			//see if we have a swipe down or up
			if (swipeNormal.y != 0) {
				if (swipeNormal.y > 0) {
					//look for up swipe
					RecognizedSwipe(ControlsSwipeDirection.up);
				} else {
					//look for down swipe
					RecognizedSwipe(ControlsSwipeDirection.down);
				}
			}
		}
	}
}
