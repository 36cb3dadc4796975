/*
 * Drives a rigidbody player along z, keeps it inside an x and y band and shows speed and points on
 * two GUIText labels. Start gives one forward push, spawns two sections and two people groups 1000
 * units apart and slows time. Update ends the slowdown, clamps position, enters the dead state on
 * a fall and reloads on space. FixedUpdate applies steering, upward force and any lift or boost
 * armed by Lift and Boost.
 */
using UnityEngine;

public class TouchController : MonoBehaviour 
{
	public float speed = 200.0f;
	public float strafeSpeed = 10.0f;
	public GameObject sectionPrefab;
	public GameObject peoplePrefab;
	
	private bool isMoving = true;
	private Vector3 velocity;
	private float upForce;
	private float liftTime = 0;
	private float liftAccel = 0;
	private float boostTime = 0;
	private float boostAccel = 0;
	private GUIText restartText;
	private GUIText pointsText;
	private bool isDead = false;
	public float points = 0;

	//Start / Respawn Sequence
	private float startSequenceTime = 1f;
	private bool isStarting = true;

	// Use this for initialization
	void Start() 
	{
		restartText = GameObject.FindGameObjectWithTag("RestartText").GetComponent<GUIText>();
		pointsText = GameObject.FindGameObjectWithTag("PointsText").GetComponent<GUIText>();
		velocity = new Vector3(0, 0, speed);
		// Scaling by mass makes the upward acceleration 9.7 whatever the mass; FixedUpdate applies
		// it only while the player is not rising.
		upForce = 9.7f * rigidbody.mass;
		// Squaring each component of (0, 0, speed) gives (0, 0, 40000) at the default speed of
		// 200, times mass, applied once along z.
		rigidbody.AddForce(Vector3.Scale(velocity, velocity) * rigidbody.mass);
		
		//Reset Speed
		Time.timeScale = 0.2f;
		
		//Init Level Section
		Vector3 position = new Vector3(0, 0, 0);
		Vector3 position2 = new Vector3(0, 0, 1000);

		Instantiate(sectionPrefab, position, Quaternion.identity);
		Instantiate(sectionPrefab, position2, Quaternion.identity);
		Instantiate(peoplePrefab, position, Quaternion.identity);
		Instantiate(peoplePrefab, position2, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update() 
	{
		//Start / Respawn Managment
		if(startSequenceTime <= 0 && isStarting)
		{
			Time.timeScale = 1;
			isStarting = false;
		}
		else if(isStarting)
		{
			// Time.deltaTime is slowed by the 0.2 time scale set in Start, so this one second of
			// game time lasts about five real seconds.
			startSequenceTime -= Time.deltaTime;
		}
		
		//Face Screen
		transform.rotation = Quaternion.Euler(0, 0, 0);

		//Keep Player on Screen Horizontally
		if (transform.position.x < -5)
		{ 
			transform.position = new Vector3(-5, transform.position.y, transform.position.z); 
		}
		else if (rigidbody.position.x > 5)
		{ 
			transform.position = new Vector3(5, transform.position.y, transform.position.z); 
		}
		
		//Keep Player on Screen Vertically
		if (transform.position.y > 1.8f)
		{
			transform.position = new Vector3(transform.position.x, 1.8f, transform.position.z);
		}
		else if (transform.position.y <= 0.25f && !isDead)
		{ 
			Debug.Log("dead");
			audio.Play();
			isDead = true;
			// With isMoving cleared, FixedUpdate skips all steering and forces; the isDead check
			// makes this block run only once.
			isMoving = false;
		}
		//HUD Text
		if(!isDead)
		{
			restartText.text = "Speed: " + rigidbody.velocity.z;
			pointsText.text = "" + points;
		}
		else
		{
			restartText.text = "Press SPACE to restart.";
		}
		
		//Respawn
		if (Input.GetKeyDown("space"))
			Application.LoadLevel(Application.loadedLevel);
	}
	
	void FixedUpdate()
	{
		if(isMoving)
		{ 
			//Player Control
			float horz = Input.GetAxis("Horizontal");
			
			// Input is ignored during the start sequence, and a zero axis leaves sideways velocity
			// as it is.
			if (horz != 0 && !isStarting)
			{
				rigidbody.velocity = new Vector3(horz * strafeSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
			}
			
			//Check the Vy
			if (rigidbody.velocity.y <= 0)
			{
				//Apply Upwards Force
				rigidbody.AddForce(new Vector3(0, upForce, 0));
			}
			
			//Check Lifting
			if(liftTime > 0)
			{
				// In FixedUpdate, Time.deltaTime is the fixed step, so a lift time of 1 lasts one
				// second of game time; a later Lift call replaces the remaining time.
				liftTime -= Time.deltaTime;
				
				rigidbody.AddForce(new Vector3(0, liftAccel * rigidbody.mass, 0));
			}
			//Check Boost
			if(boostTime > 0)
			{ 
				boostTime -= Time.deltaTime;
				
				rigidbody.AddForce(new Vector3(0, 0, boostAccel * rigidbody.mass));
			}
			
			//Cap Speed
			if(rigidbody.velocity.z > 60)
			{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, 60);
			}
		}
	}

	/* Returns the initial velocity of the player at start */
	public Vector3 GetVelocity()
	{
		return velocity;
	}

	/* Makes Player Lift */
	public void Lift(float lift_time, float lift_accel)
	{
		liftTime = lift_time;
		liftAccel = lift_accel;
	}

	/* Makes Player Accelerate */
	public void Boost(float boost_time, float boost_accel)
	{
		boostTime = boost_time;
		boostAccel = boost_accel;
	}

	public void SetDead(bool is_dead)
	{
		isDead = is_dead;
		isMoving = false;
	}

	public bool IsDead()
	{
		return isDead;
	}
}
