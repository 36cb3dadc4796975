using UnityEngine;
using System.Collections;

public class FirstPersonController : MonoBehaviour {
	
	public float fireSpeed = 30f;						// firing forward Speed
	public float strafeSpeed = 10f; 					// left to right strafe Speed
	public float maxTimeRemaining = 10f;				// max time allowed
	public float failSpeed = 5f;						// minimum speed
	public float haltDuration = 1f;						// seconds of grace to increase speed
	public float maxLiftHeight = 1.7f;					// maximum height before wobbles
	
	[HideInInspector]
	public float timeRemaining = 10f;					// actual time remaining
	private bool isMoving = true;
	private float slowmoTime = 5f;						// slowmo duration
	private float maxSlowmoCharge = 4f;					// maximum slowmo seconds
	private float slowmoFactor = 5f;					// slowmo speed
	private float slowmoResetTime = 1f;					// seconds to change back to normal
	private float startSequenceTime = 2f;				// initial slowmo time
	private float startSequenceSlowFactor = 10f;		// initial slowmo here
	private bool isStarting = true;						// bool for initial slowmo
	private bool isPaused = false;
	private float pauseTimeScale;						// time scale before pause
	private float prevRealTime;							// previous update() call
	
	
	private float maxSpeed;
	private float handlingBoost = 1f;					// change strafe boost
	private float slowHandling = 2f;					// slowmo strafe boost
	private float haltTime = 1f;						// time remaining before player is caught
	private Vector3 velocity; 							// forward Speed
	private float upForce; 								// force up into the air to float
	private float fixedDeltaTime;						// default time settings
	private float maximumDeltaTime;						// default time settings
	private float slowTimeScale = 1f;					// current time scale in case of overlapping slows
	private float slowFixedDeltaTime = 1f;				// current time scale in case of overlapping slows
	private float slowMaximumDeltaTime = 1f;			// current time scale in case of overlapping slows
	private float liftTime;								// lift duration
	private float liftAccel;							// lift magnitude
	private float boostTime;							// speed boost duration
	private float boostAccel;							// speed boost magnitude
	
	private bool isSlowmo = false;						// state of slow motion
	private float slowmoCharge = 0f;					// current slowmo charge
	private bool isSlowmoResetting = false;				// locks variable change inside coroutine
	private TextMesh velocityText;
	private TextMesh pointsText;
	private TextMesh slowmoText;
	private bool isDead = false;						// dead/alive state
	public int points;
	private float currentSlowFactor = 1f;				// current slow motion speed
	[HideInInspector]
	public PlayerSpecs specs;
	private InputEasing inputEasing;
	private bool isAboveBounds = false;
	private bool isHalting = false;						// player is halted
	private AndroidTouch aTouch;
	private Vector3 touchPosition;
	private HUDController hudController;
	private Objectives objectives;
	private bool isGuiPressed = false;					// state of gui button
	private UILabel heightLabel;
	
	// Use this for initialization
	void Awake () {

		// The scene starts paused at time scale 0. Nothing in this class moves until UnpauseGame
		// runs.
		timeRemaining = maxTimeRemaining;
		PauseGame ();
	}

	void OnDisable () {
		// Time settings are global, so normal speed is forced here rather than restoring a stored
		// scale that could be 0 or slowed.
		pauseTimeScale = 1f;
		UnpauseGame ();
		ResetTimeScale ();
	}
	
	IEnumerator StartSequence () {
		// WaitForSeconds counts scaled time. At factor 10 the scale is 0.1, so this waits 0.2
		// scaled seconds, about 2 real seconds.
		yield return new WaitForSeconds (startSequenceTime * Time.timeScale);
		isStarting = false;		
		ResetTimeScale (slowmoResetTime);
	}
	
	void Start () {
		heightLabel = GameObject.FindGameObjectWithTag ("HeightLabel").GetComponent <UILabel>();
		aTouch = GameObject.FindGameObjectWithTag ("GlobalScripts").GetComponent <AndroidTouch>();
		specs = GetComponent<PlayerSpecs> ();
		inputEasing = GetComponent <InputEasing>();
		
		if (GameObject.FindGameObjectWithTag ("GUIContainer")) {
			hudController = GameObject.FindGameObjectWithTag ("GUIContainer").GetComponent <HUDController> ();
		}
		objectives = GameObject.FindGameObjectWithTag ("CrossLevelObjects").GetComponent <Objectives>();
		velocity = new Vector3 (0f, 0f, specs.maxSpeed * specs.firePercent);
		rigidbody.mass = specs.mass;
		// Scaling by mass keeps the upward acceleration at 9.5 + lift for any mass, e.g. mass 2
		// and lift 1 give a force of 21.
		upForce = (9.5f + specs.lift) * rigidbody.mass;
		maxSlowmoCharge = specs.slowmoTime;
		slowmoFactor = specs.slowmoFactor;
		
		rigidbody.velocity = velocity;							// starting Speed
		fixedDeltaTime = Time.fixedDeltaTime;    				// gets default time settings
		maximumDeltaTime = Time.maximumDeltaTime;				// gets default time settings
		prevRealTime = Time.realtimeSinceStartup;
		maxSpeed = specs.maxSpeed;
		
		if (objectives.isFlappy) {
			// Flappy mode gets 30% of the grace period, e.g. 1 s becomes 0.3 s.
			haltTime = 0.3f * haltDuration;
		} else {
			haltTime = haltDuration;
		}
	}
	
	void Update () {
		
		// While paused, timers, bounds and slow motion charge are all frozen.
		if (isPaused) {
			return;
		}
		
		if (Input.GetKeyDown (KeyCode.R)) {
			ResetLevel ();
		}
		
		if (objectives.maxed) {
			SetDead (true, 1);
		}
		
		// update time remaining
		timeRemaining -= Time.deltaTime;
		if (timeRemaining < 0f) {
			timeRemaining = 0f;
			SetDead (true, 0);
		}
		
		// check halting state
		if (isHalting) {
			haltTime -= Time.deltaTime;
			if (haltTime <= 0f) {
				SetDead (true, 0);
			}
		}
		
		// while the start sequence runs, skip the rest of the update
		if (startSequenceTime <= 0f && isStarting) {
		} else if (isStarting) {
			prevRealTime = Time.realtimeSinceStartup;
			return;
		}
		
		// reset rotation
		transform.rotation = Quaternion.Euler (0f, 0f, 0f);
		
		// restrict horizontal movement
		if (transform.position.x < -4.6f) {
			transform.position = new Vector3 (-4.6f, transform.position.y, transform.position.z);
		} else if (rigidbody.position.x > 4.6f) {
			transform.position = new Vector3 (4.6f, transform.position.y, transform.position.z);
		}
		
		// restrict vertical movement
		if (transform.position.y > 4f) {
			transform.position = new Vector3 (transform.position.x, 4f, transform.position.z);
		} else if (transform.position.y <= 0.25f && !isDead) {
			audio.Play ();
			SetDead(true, 0);
		}
		
		// slowmo mode
		if (isSlowmo) {
			// Dividing by the time scale drains the charge in real seconds. At scale 0.2, a
			// deltaTime of 0.004 costs 0.02. The scale is never 0 here, because paused frames
			// return earlier.
			slowmoCharge -= Time.deltaTime / Time.timeScale;
			if (slowmoCharge <= 0f) {
				slowmoCharge = 0f;
				ResetTimeScale (1f);
			}
		} else {
			// An empty meter refills in slowmoCooldownTime scaled seconds, e.g. a maximum of 4
			// with a cooldown of 8 gives 0.5 per second.
			slowmoCharge = Mathf.Clamp (slowmoCharge + Time.deltaTime * maxSlowmoCharge / specs.slowmoCooldownTime, 0f, maxSlowmoCharge);
		}
		
		if (Input.GetKeyDown ("space")) {
			if (!isSlowmo) {
				Slowmo (slowmoTime, slowmoFactor);
			} else {
				ResetTimeScale (1f);
			}
		}
		
		prevRealTime = Time.realtimeSinceStartup;
	}
	
	void FixedUpdate () {
		
		
		// player movement
		if (isMoving) {
			// start countdown
			if (rigidbody.velocity.z < failSpeed && !isHalting) {
				isHalting = true;
			}
				
			// effectively resetting timer
			if (isHalting) {
				if (rigidbody.velocity.z > failSpeed) {
					isHalting = false;
					haltTime = objectives.isFlappy ? 0.3f * haltDuration : haltDuration;
				}
			}
				
			// only if game is in session
			if (!isStarting) {

				// gui button is not pressed
				if (!hudController || !hudController.isPressed) {
					float horizontalForce = inputEasing.horizontal;

					// strafing
					float horizontalSpeed = strafeSpeed / 2f * handlingBoost;
					float tapBoostSpeed = horizontalSpeed * 0.85f;
					// Keyboard or eased input takes priority over touch.
					if (horizontalForce != 0f) {
						rigidbody.velocity = new Vector3 (horizontalForce * horizontalSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
					} else { 
					// for tapping, this is gonna be hard to turn off.
						if (aTouch.HasPress () && aTouch.fingers[aTouch.lastFinger].state.Equals ("held")) {
							Vector2 touchPosition = aTouch.fingers[aTouch.lastFinger].position;
							float screenMiddle = Camera.main.pixelWidth / 2f;
							// A touch exactly on the middle column leaves the sideways speed
							// unchanged.
							if (touchPosition.x < screenMiddle) {
								rigidbody.velocity = new Vector3 (-tapBoostSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
							}
							if (touchPosition.x > screenMiddle) {
								rigidbody.velocity = new Vector3 (tapBoostSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
							}
						} else if (aTouch.HasPress () && aTouch.fingers[aTouch.lastFinger].state.Equals ("up")) {
							tapBoostSpeed = 0f;
							rigidbody.velocity = new Vector3 (tapBoostSpeed, rigidbody.velocity.y, rigidbody.velocity.z);
						} else {
							rigidbody.velocity = new Vector3 (0f, rigidbody.velocity.y, rigidbody.velocity.z);
						}
					}
				}
					
			}
			
			// removes vertical downward force, lifts if not moving upward
			if (rigidbody.velocity.y <= 0f) {
				if (rigidbody.position.y < maxLiftHeight) {
					rigidbody.AddForce (new Vector3 (0f, upForce, 0f));
				} else {
					rigidbody.AddForce (new Vector3 (0f, upForce / 2f, 0f));
				}

			}
			
			// boundary hack
			if (isAboveBounds) {
				// The flag is checked before it is set, so vertical speed is zeroed on the first
				// step back below the height, and the player levels off instead of sinking.
				if (rigidbody.position.y < maxLiftHeight) {
					isAboveBounds = false;
					rigidbody.velocity = new Vector3 (rigidbody.velocity.x, 0f, rigidbody.velocity.z);							
				}
			}
			
			if (rigidbody.position.y > maxLiftHeight) {
				isAboveBounds = true;
			}
			
			// lifting from powerup flaps
			if (liftTime > 0f) {
				// Inside FixedUpdate, Time.deltaTime is the fixed step. Above maxLiftHeight the
				// lift pushes down at three times its strength.
				liftTime -= Time.deltaTime;
				if (rigidbody.position.y < maxLiftHeight) {
					rigidbody.AddForce (new Vector3 (0f, liftAccel * rigidbody.mass, 0f));		
				} else {
					rigidbody.AddForce (new Vector3 (0f, -liftAccel * rigidbody.mass * 3f, 0f));
				}
			}
			
			// forwards boost from powerup wind
			if (boostTime > 0f) {
				boostTime -= Time.deltaTime;
				rigidbody.AddForce (new Vector3 (0f, 0f, boostAccel * rigidbody.mass));
			}
			
			// limit top speed if due to powerups
			if (rigidbody.velocity.z > maxSpeed) {
				rigidbody.velocity = new Vector3 (rigidbody.velocity.x, rigidbody.velocity.y, maxSpeed);
			}
			
		}

	}
	
	void SlowTime (float slow_factor) {
		isSlowmo = true;
		handlingBoost = slowHandling;
		// This divides the current values, so overlapping slows compound: two slows by a factor of
		// 5 give 0.04. The results are the start points for the blend back.
		Time.timeScale = slowTimeScale = Time.timeScale / slow_factor;
		Time.fixedDeltaTime = slowFixedDeltaTime = Time.fixedDeltaTime / slow_factor;
		Time.maximumDeltaTime = slowMaximumDeltaTime = Time.maximumDeltaTime / slow_factor;
		currentSlowFactor = slow_factor;
		// Obstacle pitch follows the time scale, e.g. a factor of 5 gives 0.2.
		SetObstaclePitch (1f / slow_factor);
	}

	public void SlowTimeStarting () {
		SlowTime (startSequenceSlowFactor);
		StartCoroutine (StartSequence ());
	}
	
	public void ResetLevel () {
		UnpauseGame ();
		ResetTimeScale ();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	private void ResetTimeScale () {
		isSlowmo = false;
		Time.timeScale = 1f;
		Time.fixedDeltaTime = fixedDeltaTime;
		Time.maximumDeltaTime = maximumDeltaTime;
		currentSlowFactor = 1f;
	}
	
	// return from slowtime over time
	private void ResetTimeScale (float time_span) {
		isSlowmo = false;
		// Slow motion ends at once here, so the charge starts refilling during the blend.
		isSlowmoResetting = true;
		slowmoResetTime = time_span;
		StartCoroutine (ResetTimeScaleOverTime (time_span));
	}
	
	IEnumerator ResetTimeScaleOverTime (float time_span) {
		handlingBoost = 1f;
		float elapsed = 0f;
		while (elapsed < 1f) {
			if (!isPaused) {
				// Progress is in real seconds over time_span. Paused frames do not advance it.
				elapsed += Time.deltaTime / Time.timeScale / time_span;
				SetTimeScale (1f, elapsed);
			}
			yield return null;
		}
	}
	
	private void SetTimeScale (float time_scale, float time_span) {
		// Mathf.Lerp clamps values over 1, so the last step lands exactly on the defaults.
		Time.timeScale = Mathf.Lerp (slowTimeScale, time_scale, time_span);
		Time.fixedDeltaTime = Mathf.Lerp (slowFixedDeltaTime, fixedDeltaTime, time_span);
		Time.maximumDeltaTime = Mathf.Lerp (slowMaximumDeltaTime, maximumDeltaTime, time_span);
		currentSlowFactor = 1f;
		// Pitch is set straight to time_scale on every step. time_span does not affect it.
		SetObstaclePitch (time_scale, time_span);
	}
	
	public Vector3 GetVelocity () { 
		// This returns the starting velocity, not the current rigidbody velocity.
		return velocity; 
	}

	public void Lift (float lift_time, float lift_accel) {
		// A new pickup replaces any running lift rather than adding to it.
		liftTime = lift_time;
		liftAccel = lift_accel;
	}

	public void Boost (float boost_time, float boost_accel) {
		boostTime = boost_time;
		boostAccel = boost_accel;
	}

	/// <summary>
	/// The meter must be exactly full. The clamp in Update makes that value reachable.
	/// </summary>
	public void Slowmo (float slow_time, float slow_factor) {
		if (slowmoCharge == maxSlowmoCharge) {
			SlowTime (slow_factor);
		}
	}
	public void SlowTimeWithoutCharge (float slow_factor) {
		// Resetting first means the division starts from the defaults, so a factor of 4 always
		// gives 0.25. isSlowmo stays false, so the meter is not drained.
		ResetTimeScale ();
		
		handlingBoost = slowHandling;
		Time.timeScale = slowTimeScale = Time.timeScale / slow_factor;
		Time.fixedDeltaTime = slowFixedDeltaTime = Time.fixedDeltaTime / slow_factor;
		Time.maximumDeltaTime = slowMaximumDeltaTime = Time.maximumDeltaTime / slow_factor;
		currentSlowFactor = slow_factor;
		SetObstaclePitch (1f / slow_factor);
	}
	
	private void SetObstaclePitch (float pitch) {
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("Obstacle");
		foreach (GameObject gameObject in gameObjects) {
			if (gameObject.audio != null) {
				gameObject.audio.pitch = pitch;
			}
		}
	}
	
	private void SetObstaclePitch (float pitch, float time_span) {
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("Obstacle");
		foreach (GameObject gameObject in gameObjects) {
			if (gameObject.audio != null) {
				gameObject.audio.pitch = pitch;
			}
		}
	}
	public void SetDead (bool is_dead, int mode) {
		isDead = is_dead;
		isMoving = !is_dead;
		if (isDead && hudController) {
			if (objectives.isFlappy) {
				// The second argument is 1 in flappy mode and 0 otherwise.
				hudController.ShowResults (mode, 1);
			} else {
				hudController.ShowResults (mode, 0);
			}
		}

	}
	
	public bool IsDead () {
		return isDead;
	}
	
	public float GetMaxSpeed () {
		return maxSpeed;
	}
	
	public void ActivateSlowmo () {
		Slowmo (slowmoTime, slowmoFactor);
	}
	
	public void PauseGame () {
		isPaused = true;
		// The current scale is kept so that unpausing resumes any slow motion.
		pauseTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		AudioListener.pause = true;
		
	}
	
	public void UnpauseGame () {
		isPaused = false;
		Time.timeScale = pauseTimeScale;
		AudioListener.pause = false;
	}
	
	public bool IsPaused () {
		return isPaused;
	}
	
	public float GetSlowmoCharge () {
		return slowmoCharge;
	}
	
	public bool IsSlowmo () {
		return isSlowmo;
	}
	
	public float GetTimeRemaining () {
		return timeRemaining;
	}
}
