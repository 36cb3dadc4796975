/*
 * Starts and shows ads, then sets SMART_BANNER at middle bottom position.
 */
using UnityEngine;

public class MainMenuAd : MonoBehaviour
{
	void Start () {
		AdMobUnityPlugin.StartAds();
		AdMobUnityPlugin.ShowAds();
		AdMobUnityPlugin.SetBanner("SMART_BANNER");
		AdMobUnityPlugin.SetPosition("middle", "bottom");
	}
}
