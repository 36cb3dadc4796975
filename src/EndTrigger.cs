using UnityEngine;

public class EndTrigger : MonoBehaviour 
{
	public GameObject hud;

	private HUDController hudController;
	private FirstPersonController fpc;
	private PlayerCamera cam;

	// Use this for initialization
	void Start() 
	{
		fpc = GameObject.FindGameObjectWithTag("Player").GetComponent<FirstPersonController>();
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}

	void OnTriggerEnter(Collider collider) 
	{
		if(collider.tag.Equals("Player"))
		{
			// A Player entering this trigger is sent SetDead with a second argument of 0.
			fpc.SetDead(true, 0);
		}
	}
}
