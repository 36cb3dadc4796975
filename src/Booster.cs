using UnityEngine;

/// <summary>
/// An AudioSource is required because the trigger plays a sound.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Booster : MonoBehaviour 
{
	public float boostTime = 1f;
	public float boostAccel = 50f;

	// Use this for initialization
	void Start() 
	{

	}
	
	// Update is called once per frame
	void Update() 
	{

	}
	
	void OnTriggerEnter(Collider target)
	{
		// The Player object must have a FirstPersonController. Otherwise the call below fails.
		if (target.tag == "Player")
		{
			FirstPersonController player = target.GetComponent<FirstPersonController>();
			player.Boost(boostTime, boostAccel);
			audio.Play();
		}
	}
}
