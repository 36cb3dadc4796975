/*
 * Hides ads through the plugin once, when this component starts.
 */
using UnityEngine;

public class BriefingAd : MonoBehaviour
{
	void Start () {
		AdMobUnityPlugin.HideAds();
	}
	
	void OnDisable(){
	}
}
