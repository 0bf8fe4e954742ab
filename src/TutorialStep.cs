/*
 * Holds the fixed set of tutorial popups as static instances built once by the static constructor.
 * Each has its message, an optional reply shown on the next button, and an icon that
 * TutorialViewController fills in later. A null reply marks a step the player finishes by a
 * gesture, and the view hides the next button for it. Steps are compared by reference, so the
 * controller and view must use these shared instances.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialStep {
    public string text;
    /// <summary>
    /// Null for the swipe and saw steps; the view hides the next button when it is null.
    /// </summary>
    public string replyText;

    /// <summary>
    /// Scene object written in by TutorialViewController.AssignIcons; it stays null for the intro,
    /// coins, nuts and final steps.
    /// </summary>
    public GameObject icon;

    public static TutorialStep introStep1, introStep2, introStep3, swipeLeft, swipeRight, swipeUp, sawMode, sawMode2, coins, nuts, upgradeAbilities, final;

    public static List<TutorialStep> allSteps;

    public TutorialStep(string text, string replyText = null) {
        this.text = text;
        this.replyText = replyText;

        icon = null;
    }

    static TutorialStep() {
        TutorialStep.introStep1 = new TutorialStep("Howdy, I’m LumberJim!", "Howdy!");
        TutorialStep.introStep2 = new TutorialStep("I heard you’re searching for your missing family!", "That’s right!");
        TutorialStep.introStep3 = new TutorialStep("I can show you the way if you help me clean out the forest!", "Awesome!");
        TutorialStep.swipeLeft = new TutorialStep("Swipe left to go left!");
        TutorialStep.swipeRight = new TutorialStep("Swipe right to go right!");
        TutorialStep.swipeUp = new TutorialStep("Swipe up to jump!");
        TutorialStep.sawMode = new TutorialStep("PRESS & HOLD for saw mode!");
        TutorialStep.sawMode2 = new TutorialStep("PRESS & HOLD for saw mode!");
        TutorialStep.coins = new TutorialStep("I’ll pay you in GOLD COINS for every tree and varmint you saw!", "Ka-Ching!");
        TutorialStep.nuts = new TutorialStep("Look out for nuts, they are super rare and valuable!", "I love nuts!");
        TutorialStep.upgradeAbilities = new TutorialStep("Use coins and nuts to upgrade your abilities!", "Ooh Shiny!");
        TutorialStep.final = new TutorialStep("Good luck lil’ buddy, now let’s find your family!", "Thanks LumberJim!");
        // Order of display for ShowStepAtIDX, where indexes 0 to 11 map to this list; coins sits
        // between sawMode and sawMode2.
        TutorialStep.allSteps = new List<TutorialStep>{
            TutorialStep.introStep1,
            TutorialStep.introStep2,
            TutorialStep.introStep3,
            TutorialStep.swipeLeft,
            TutorialStep.swipeRight,
            TutorialStep.swipeUp,
            TutorialStep.sawMode,
            TutorialStep.coins,
            TutorialStep.sawMode2,
            TutorialStep.nuts,
            TutorialStep.upgradeAbilities,
            TutorialStep.final
        };
    }
}
