using UnityEngine;

/// <summary>
/// An AudioSource is required because the trigger plays a sound.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Lifter : MonoBehaviour 
{
	public float liftTime = 1f;
	public float liftAccel = 3f;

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
		if (target.tag == "Player")
		{
			FirstPersonController player = target.GetComponent<FirstPersonController>();
			// Lift acceleration is multiplied by the player's mass, so a lift of 3 adds 3 units
			// per second squared.
			player.Lift(liftTime, liftAccel);
			audio.Play();
		}
	}
}
