// Stand-in for the Etcetera Android plug-in: the review prompt is only logged.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void askForReviewNow(string title, string message, bool isCustomDialog)
	{
		Debug.Log("EtceteraAndroid.askForReviewNow: " + title + " - " + message);
	}
}
