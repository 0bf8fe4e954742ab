/*
 * Runs the first-play tutorial. Intro and reward popups move on through the view's next button,
 * and gameplay popups are raised by MessageEventTrigger messages. Each gameplay step shows only
 * once, slows time, and completes when the player makes the expected movement, or when a timer
 * runs out for the side-swipe and saw steps. shownSteps, currentStep, stepStartTime and the
 * movement flags are shared by ShowStepDelay, the two coroutines and the movement listener.
 * FinishTutorial saves that the tutorial was seen and, three seconds later, destroys the view and
 * raises OnTutorialFinished.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class TutorialController : MonoBehaviour {
    public delegate void TutorialFinishedDelegate(TutorialController tutorialController);

    public TutorialFinishedDelegate OnTutorialFinished;

    public TutorialViewController tutorialViewController;

    /// <summary>
    /// Movement the running WaitForMovement expects; OnPlayerMoved compares each reported move
    /// against it.
    /// </summary>
    PlayerMovement desiredMovement;
    bool waitingForMovement;

    public Vector3 positionAtLastRestartPoint;
    private float stepStartTime;
    private TutorialStep currentStep;
    private Coroutine waitForMovementCoroutine;

    /// <summary>
    /// Steps already shown in this run, compared by reference against the static TutorialStep
    /// instances.
    /// </summary>
    List<TutorialStep> shownSteps = new List<TutorialStep>();

    private void OnEnable() {
        LoadListeners();
    }

    private void OnDisable() {
        UnloadListeners();
    }

    public void OnTutorialDeath()
    {
        // With the list emptied, each gameplay step shows again when its trigger is reached after
        // the death.
        shownSteps = new List<TutorialStep>();
        tutorialViewController.HidePopup();
        tutorialViewController.FlashOverlay(0.5f);
    }

    public void StartTutorial() {
        PauseManager.Pause(false);

        // The view is fetched and subscribed here, so gameplay steps and button handling need
        // StartTutorial to have run first.
        tutorialViewController = ViewControllerManager.GetVC<TutorialViewController>();
        tutorialViewController.OnNextButtonTouched += OnNextButtonTouched;
        tutorialViewController.ShowPopup();
        tutorialViewController.ShowStep(TutorialStep.introStep1);
    }

    void OnNextButtonTouched(TutorialViewController tutorialVC, TutorialStep step) {
        // introStep1 leads to introStep2 and then introStep3, which resumes play. coins and nuts
        // also resume play, while upgradeAbilities leads to final, which ends the tutorial.
        if (step == TutorialStep.introStep1) {
            tutorialViewController.ShowStep(TutorialStep.introStep2);
        } else if (step == TutorialStep.introStep2) {
            tutorialViewController.ShowStep(TutorialStep.introStep3);
        }  else if (step == TutorialStep.introStep3) {
            ResumeGame();
        } else if (step == TutorialStep.coins) {
            ResumeGame();
        } else if (step == TutorialStep.nuts) {
            ResumeGame();
        } else if (step == TutorialStep.upgradeAbilities) {
            tutorialViewController.ShowStep(TutorialStep.final);
        } else if (step == TutorialStep.final) {
            FinishTutorial();
        }
    }

    private void ResetTimescale()
    {
        TimeScaleManager.AnimateGameplayTimeScale(1f, 0.05f, Ease.InExpo);
    }

    void ResumeGame() {
        ResetTimescale();

        // Play resumes only after the popup's hide sequence has finished.
        tutorialViewController.HidePopup().OnComplete(()=>
        {
            PauseManager.Resume();
        });
    }

    private bool HasShownStep(TutorialStep step) {
        return shownSteps.Contains(step);
    }

    void ShowStepDelay(TutorialStep step) {
        if (HasShownStep(step)) {
            return;
        }

        currentStep = step;
        // Unscaled time, because the step runs in slow motion and its timeout must be in real
        // seconds.
        stepStartTime = Time.unscaledTime;

        shownSteps.Add(step);

        // Steps not listed below keep none as their expected movement.
        PlayerMovement expectedMovement = PlayerMovement.none;

        if (step == TutorialStep.swipeLeft) {
            expectedMovement = PlayerMovement.movedLeft;
        } else if (step == TutorialStep.swipeRight) {
            expectedMovement = PlayerMovement.movedRight;
        } else if (step == TutorialStep.sawMode) {
            expectedMovement = PlayerMovement.enteredSawMode;
        } else if (step == TutorialStep.sawMode2) {
            expectedMovement = PlayerMovement.enteredSawMode;
        } else if (step == TutorialStep.swipeUp) {
            expectedMovement = PlayerMovement.jumped;
        }

        tutorialViewController.ShowPopup();
        tutorialViewController.ShowStep(step);

        TimeScaleManager.EnterSlowMo(0.25f, 1f, () =>
        {
        });

        // The handle is kept so a timeout can stop this wait and a later gesture cannot complete
        // another step.
        waitForMovementCoroutine = StartCoroutine(WaitForMovement(expectedMovement, () => {
            CompleteCurrentStep();
        }));

        // swipeUp gets no timeout and waits until the player jumps. Side swipes close after 4 real
        // seconds and the saw steps after 6.
        if (step == TutorialStep.swipeRight || step == TutorialStep.swipeLeft || step == TutorialStep.sawMode || step == TutorialStep.sawMode2) {

            float forceCloseDelay = 4;

            if (step == TutorialStep.sawMode || step == TutorialStep.sawMode2) {
                forceCloseDelay = 6;
            }

            StartCoroutine(ForceFinishStepAfterDelay(forceCloseDelay));
        }
    }

    IEnumerator ForceFinishStepAfterDelay(float delay) {
        float elapsedTime = Time.unscaledTime - stepStartTime;
        // currentStep turns null when the gesture completes the step first, which ends the wait
        // early.
        while (currentStep != null && elapsedTime <= delay) {
            yield return null;
            elapsedTime = Time.unscaledTime - stepStartTime;
        }
        
        elapsedTime = Time.unscaledTime - stepStartTime;
        // Skips completion if the player already finished the step, which nulls currentStep. A
        // timed-out step stops waiting for its gesture, so a later one can't complete another step.
        if (currentStep != null && elapsedTime >= delay) {
            StopCoroutine(waitForMovementCoroutine);
            CompleteCurrentStep();
        }
    }

    void ShowStepAndSlowDown(TutorialStep step) {
        // Stops gameplay time fully, unlike gameplay steps; the next button then resumes it
        // through ResumeGame or FinishTutorial.
        TimeScaleManager.EnterSlowMo(0f, 1f, null);
        tutorialViewController.ShowPopup();
        tutorialViewController.ShowStep(step);
    }

    void LoadListeners() {
        PlayerController.OnPlayerMoved += OnPlayerMoved;
        MessageEventTrigger.OnMessageTriggerEvent += OnMessageTriggerEvent;
    }

    void UnloadListeners() {
        PlayerController.OnPlayerMoved -= OnPlayerMoved;
        MessageEventTrigger.OnMessageTriggerEvent -= OnMessageTriggerEvent;
    }

    void CompleteCurrentStep() {
        currentStep = null;
        tutorialViewController.HidePopup();
        ResetTimescale();
    }

    void FinishTutorial() {
        // Restores normal speed over 0.5s while the view fades out.
        TimeScaleManager.AnimateGameplayTimeScale(1f, 0.5f, Ease.InCubic);

        tutorialViewController.HidePopup();

        GameData.Instance.HasShownTutorial = true;
        GameData.Instance.Save ();

        Sequence sequence = DOTween.Sequence();
        // The view is destroyed 3 seconds later so the hide animation can finish; the callback
        // checks for a destroyed controller first.
        sequence.AppendInterval(3f);
        sequence.AppendCallback(() => {
            if (this != null && tutorialViewController != null) {
                this.tutorialViewController.SafeDestroy();
            }

            if (OnTutorialFinished != null) {
                OnTutorialFinished.Invoke(this);
            }
        });
    }

    // TUTORIAL CONTROLLER

    void OnPlayerMoved(PlayerController playerController, PlayerMovement movement) {
        // Only a move equal to desiredMovement ends the wait, and any other move keeps it going.
        // Moves made while no step waits also write the flag, but WaitForMovement sets it true
        // again when it starts.
        waitingForMovement = desiredMovement != movement;
    }

    IEnumerator WaitForMovement(PlayerMovement movement, UnityAction completion) {
        waitingForMovement = true;
        desiredMovement = movement;

        while (waitingForMovement) {
            yield return null;
        }

        if (completion != null) {
            completion.Invoke();
        }
    }

    void SetRestartPoint() {
        positionAtLastRestartPoint = PlayerController.Instance().transform.position;
    }

    void OnMessageTriggerEvent(MessageEvent messageEvent) {
        // Each trigger message is mapped to one step. Gameplay steps go through ShowStepDelay,
        // reward steps through ShowStepAndSlowDown, and the restart message only records the
        // player position.
        if (messageEvent.message == MessageEvent.tutorialSwipeLeft) {
            ShowStepDelay(TutorialStep.swipeLeft);
        }
        else if (messageEvent.message == MessageEvent.tutorialSwipeRight) {
            ShowStepDelay(TutorialStep.swipeRight);
        }
        else if (messageEvent.message == MessageEvent.tutorialSwipeJump) {
            ShowStepDelay(TutorialStep.swipeUp);
        }
        else if (messageEvent.message == MessageEvent.tutorialSawModeHoldDown) {
            ShowStepDelay(TutorialStep.sawMode);
        }
        else if (messageEvent.message == MessageEvent.tutorialSawModeHoldDown2)
        {
            ShowStepDelay(TutorialStep.sawMode2);
        }
        else if (messageEvent.message == MessageEvent.tutorialPayGold) {
            ShowStepAndSlowDown(TutorialStep.coins);
        }
        else if (messageEvent.message == MessageEvent.tutorialLookOutForNuts) {
            ShowStepAndSlowDown(TutorialStep.nuts);
        }
        else if (messageEvent.message == MessageEvent.tutorialUpgradeAbilities) {
            ShowStepAndSlowDown(TutorialStep.upgradeAbilities);
        }
        else if (messageEvent.message == MessageEvent.tutorialRestartPoint) {
            SetRestartPoint();
        }
    }
}
