/*
 * Shows the tutorial popup with its message, an optional reply button, a per-step icon, and a
 * rendered lumberjack that slides up into view. Show and hide animations are DOTween sequences
 * kept with SetAutoKill(false), played forward to show and backwards to hide. They run on unscaled
 * time, so they work while gameplay is slowed or paused. showingPopup and showingModel make
 * repeated show or hide calls do nothing. The next button hands the current step to the
 * OnNextButtonTouched subscriber.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

	public class TutorialViewController : ViewController {

		public delegate void TutorialNextButtonTouched(TutorialViewController tutorialVC, TutorialStep currentStep);

		public TutorialNextButtonTouched OnNextButtonTouched;
		public Button nextButton;

		public RawImage lumberjackRenderImage;

		public Text messageText;

		public Image whiteOverlay;

		public GameObject swipeLeftIcon, swipeRightIcon, jumpIcon, sawModeHoldDownIcon, sawModeHoldDownIcon2, sawCostumeUpgradeIcons;

		public GameObject lumberjackModel;
		public GameObject lumberJackCameraLightModel;

		public GameObject upperContainer;

        Text nextButtonText;
		TutorialStep currentStep;

		bool showingModel = false;
		bool showingPopup = false;

		Sequence showLumberjackTween;
		Sequence showPopupTween;

		/// <summary>
		/// Delayed switch-off of the lumberjack camera light; ShowPopup kills it so a quick re-show
		/// leaves the light on.
		/// </summary>
		Sequence disableGameObjectTween;

		float lumberjackShowDuration = 0.3f;
		float popupShowDuration = 0.25f;

        void Awake() {
            nextButtonText = nextButton.GetComponentInChildren<Text>();
            // Icons are written into the shared static steps before the loop below hides them, so
            // all icons start off.
            AssignIcons();

			SetListener(nextButton, () => {
				NextButtonTouched();
    		});

            nextButton.DisableDoubleTap(0.5f);

            nextButton.MakeBounceOnClick(true);

            whiteOverlay.gameObject.SetActive(false);

            foreach (TutorialStep step in TutorialStep.allSteps)
            {
                if (step.icon!=null)
                {
                    step.icon.SetActive(false);
                }
            }
		}

		void NextButtonTouched() {
			if (OnNextButtonTouched != null) {
				OnNextButtonTouched.Invoke(this, currentStep);
			}
		}

		public void FlashOverlay(float duration) {
			whiteOverlay.gameObject.SetActive(true);
			var invisibleColor = whiteOverlay.color;
			invisibleColor.a = 0.0f;
			var visibleColor = whiteOverlay.color;
			visibleColor.a = 1.0f;
			whiteOverlay.color = invisibleColor;

			// With duration 0.5 the overlay goes fully opaque at once, holds 0.25s, fades out over
			// 0.25s and is then disabled.
			Sequence seq = DOTween.Sequence().SetUpdate(true);
			seq.Append(whiteOverlay.DOColor(visibleColor, 0).IgnoreTimeScale());
			seq.AppendInterval(duration / 2f);
			seq.Append(whiteOverlay.DOColor(invisibleColor, duration / 2).IgnoreTimeScale());
            seq.AppendCallback(() => { whiteOverlay.gameObject.SetActive(false); });
		}

		void AssignIcons() {
			TutorialStep.swipeLeft.icon = swipeLeftIcon;
			TutorialStep.swipeRight.icon = swipeRightIcon;
			TutorialStep.swipeUp.icon = jumpIcon;
			TutorialStep.sawMode.icon = sawModeHoldDownIcon;
			TutorialStep.sawMode2.icon = sawModeHoldDownIcon2;
			TutorialStep.upgradeAbilities.icon = sawCostumeUpgradeIcons;
		}

		public void PopupLumberjack () {
			if (showingModel == false) {
				showingModel = true;

				RectTransform rectTransform = lumberjackRenderImage.GetComponent<RectTransform>();
				
				// The sequence is kept alive, so later shows replay it forward, even from midway
				// through a hide, instead of building a new one.
				if (showLumberjackTween != null) {
					showLumberjackTween.PlayForward();
				} else {
					Sequence seq = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);

					// From() slides the image up from one rect height below its resting place to
					// where it sits now.
					seq.Append(rectTransform.DOLocalMoveY(-rectTransform.rect.height, lumberjackShowDuration).From().SetAutoKill(false).IgnoreTimeScale());
					showLumberjackTween = seq;
				}
			}
		}

		public Sequence ShowPopup() {
			if (showingPopup) {
				// Callers get null when the popup is already up, so they cannot chain onto the
				// result.
				return	null;
			}
			
			showingPopup = true;

			if (disableGameObjectTween != null) {
				disableGameObjectTween.Kill();
				disableGameObjectTween = null;
			}

			lumberJackCameraLightModel.SetActive(true);

			Sequence seq = DOTween.Sequence().SetUpdate(true);

			if (showPopupTween == null) {
				Sequence sequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);

				sequence.Append(upperContainer.transform.DOScale(0f, popupShowDuration).From().SetEase(Ease.OutQuad).SetAutoKill(false).IgnoreTimeScale());

				CanvasGroup canvasGroup = upperContainer.GetComponent<CanvasGroup>();

				sequence.Join(canvasGroup.DOFade(0f, popupShowDuration).From().SetEase(Ease.OutQuad).SetAutoKill(false).IgnoreTimeScale());
				sequence.OnComplete(() => { ShowPopupComplete();});
				showPopupTween = sequence;
			} else {
				showPopupTween.PlayForward();
			}

			PopupLumberjack();

			// This sequence only waits 0.3 + 0.25 = 0.55s, the lumberjack and popup show times
			// together, so callers can tell when the show has finished.
			seq.AppendInterval(lumberjackShowDuration + popupShowDuration);

			return seq;
		}

		void ShowPopupComplete() {

		}

		/// <summary>
		/// Expects ShowPopup and ShowStep to have run, because the kept show sequences and
		/// currentStep are used directly. With the default 1.25, the lumberjack reverses at once,
		/// the popup reverses after 0.1s and takes 0.25 / 1.25 = 0.2s, and then normal tween speed
		/// is restored.
		/// </summary>
		public Sequence HidePopup(float timeScale = 1.25f) {
			if (showingPopup == false) {
				return null;
			}

			showingPopup = false;

			Sequence seq = DOTween.Sequence().SetUpdate(true);

			showPopupTween.timeScale = timeScale;
			showLumberjackTween.timeScale = timeScale;

			seq.AppendCallback(() => {
				HideLumberJack();
			});

			seq.AppendInterval(0.1f);

			seq.AppendCallback(() => {
				showPopupTween.PlayBackwards();
			});

			// The icon hides at once instead of waiting for the sequence.
			if (currentStep.icon != null) {
				currentStep.icon.SetActive(false);
			}

			seq.AppendInterval(showPopupTween.Duration() / timeScale);

			seq.AppendCallback(() => {
				showPopupTween.timeScale = 1f;
				showLumberjackTween.timeScale = 1f;
			});

			return seq;
		}

		public void HideLumberJack() {
			if (showLumberjackTween != null && showingModel) {
				showingModel = false;

				disableGameObjectTween = DOTween.Sequence().SetUpdate(true);
				// Waits the lumberjack sequence's full duration even though it may be sped up by
				// HidePopup.
				disableGameObjectTween.AppendInterval(showLumberjackTween.Duration());
				disableGameObjectTween.OnComplete(() => {lumberJackCameraLightModel.SetActive(false);});
				showLumberjackTween.PlayBackwards();
			}
		}

		public void ShowStep(TutorialStep step) {
			// Hides only the previous step's icon; the popup itself stays as it is.
			if (currentStep != null) {
				HideCurrentStep();
			}

			lumberjackModel.PlayLoopingAnimation(AnimationNames.MenuLumberJack.idle, AnimatorUpdateMode.UnscaledTime);

			currentStep = step;
			messageText.text = step.text;

			if (step.replyText != null) {
				nextButton.gameObject.SetActive(true);
				nextButtonText.text = step.replyText;
			} else {
				nextButton.gameObject.SetActive(false);
			}

			if (step.icon != null) {
				step.icon.SetActive(true);
			}
		}

		public void HideCurrentStep() {
			if (currentStep.icon != null) {
				currentStep.icon.SetActive(false);
			}
		}

		public void ShowStepAtIDX(int idx) {
            // Icons are reassigned first, and then all but the chosen step are hidden; idx must be
            // within allSteps.
            AssignIcons();
            for (int i = 0; i < TutorialStep.allSteps.Count; i++)
            {
                TutorialStep step = TutorialStep.allSteps[i];
                if (idx != i)
                {
                    if (step.icon != null)
                    {
                        step.icon.SetActive(false);
                    }
                }
            }
			ShowStep(TutorialStep.allSteps[idx]);
		}
	}
