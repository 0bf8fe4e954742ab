using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows rewarded ads and records each shown ad in GameData.
/// </summary>
public static class AdManager
{
    public delegate void AdCompletion(string context, ShowResult showResult, bool success, bool notReady);

    private static string rewardedPlacementID = "rewardedVideo";

    /// <summary>
    /// With no ad ready the completion runs at once with notReady. Otherwise the ad is shown,
    /// recorded with its context and the completion gets the result (success when Finished).
    /// </summary>
    public static void ShowFullRewardedAd(string context, AdCompletion completion)
    {
        if (!Advertisement.IsReady(rewardedPlacementID))
        {
            completion(context, ShowResult.Failed, false, true);
            return;
        }

        ShowOptions options = new ShowOptions();
        options.resultCallback = (ShowResult result) =>
        {
            if (result != ShowResult.Failed)
            {
                RecordShownAd(context);
            }
            completion(context, result, result == ShowResult.Finished, false);
        };
        Advertisement.Show(rewardedPlacementID, options);
    }

    static void RecordShownAd(string context)
    {
        ShownAd shownAd = new ShownAd();
        shownAd.context = context;
        shownAd.identifier = RandomGUID.Get();
        shownAd.date = PersistedDateTime.Now();

        GameData.Instance.GetShownAds().Add(shownAd);
        GameData.Instance.Save();
    }
}
