/*
 * ShouldRequestAfterUnlock always returns false, and RequestReview does nothing with its tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReviewRequester {

    public ReviewRequester() { }

    public static bool ShouldRequestAfterUnlock(List<GameCurrencyPurchasableItem> items) {
        return false;
    }

    public static void RequestReview(string tag) {}
}
