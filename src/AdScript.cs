/*
 * Sets SMART_BANNER and starts ads on Start; stops ads on disable.
 */
using UnityEngine;

public class AdScript : MonoBehaviour
{
	void Start () {
		AdMobUnityPlugin.SetBanner("SMART_BANNER");
		AdMobUnityPlugin.StartAds();
	}
	
	void Update () {
	
	}
	

	void OnDisable(){
		AdMobUnityPlugin.StopAds();
	}
}
