using UnityEngine;

public class Obstacle : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{

	}
	
	// Update is called once per frame
	void Update() 
	{

	}

	/// <summary>
	/// Hits from the Player are detected here, but nothing is done with them.
	/// </summary>
	void OnCollisionEnter(Collision collision) 
	{
		if(collision.gameObject.tag == "Player")
		{
			
		}
	}
}
