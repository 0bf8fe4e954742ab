using UnityEngine;

/**
 * 
 * Open's a new email compose window when called.
 * 
 * */
public class EmailHelper
{
	/// <summary>
	/// Feedback address that OpenEmail always uses.
	/// </summary>
	public static string betaFeedBack = "hello@studio.example";
	
    public static void OpenEmail(string toAddress, string subject="", string body="")
    {
        // toAddress is ignored. Mail always goes to betaFeedBack.
        string email = betaFeedBack; //Use this if you don't already have a variable
        // Subject and body are escaped so spaces and symbols survive in the mailto link.
        Application.OpenURL("mailto:" + email + "?subject=" + StringExtensions.EscapeURL(subject) + "&body=" + StringExtensions.EscapeURL(body));
    }

	public static void OpenBetaFeedback()
	{
		string subject = "Feedback";
				string body =  "Help us improve the game by sharing bugs, what you like / dislike, and anything you found confusing. Screenshots welcome, and submit as often as you want! Please, we’re so lonely.";
			OpenEmail(betaFeedBack, subject, body);
	}
}
