// Stand-in for the AdMob Unity plug-in: it keeps the state that the game's calls set and logs
// each call, and serves no ad. Not the plug-in's code.
using UnityEngine;

public static class AdMobUnityPlugin
{
	public static bool started, shown;
	public static string banner = string.Empty, horizontal = string.Empty, vertical = string.Empty;

	public static void StartAds ()
	{
		started = true;
		Debug.Log ("AdMob: ads started");
	}

	public static void StopAds ()
	{
		started = shown = false;
		Debug.Log ("AdMob: ads stopped");
	}

	public static void ShowAds ()
	{
		shown = true;
		Debug.Log ("AdMob: banner shown");
	}

	public static void HideAds ()
	{
		shown = false;
		Debug.Log ("AdMob: banner hidden");
	}

	public static void SetBanner (string type)
	{
		banner = type;
		Debug.Log ("AdMob: banner " + type);
	}

	public static void SetPosition (string horizontalPosition, string verticalPosition)
	{
		horizontal = horizontalPosition;
		vertical = verticalPosition;
		Debug.Log ("AdMob: banner at " + horizontalPosition + "/" + verticalPosition);
	}
}
