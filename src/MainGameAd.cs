/*
 * Calls the plugin's HideAds once when this component first starts.
 */
using UnityEngine;

public class MainGameAd : MonoBehaviour
{

	void Start () {
		AdMobUnityPlugin.HideAds();
	}
}
