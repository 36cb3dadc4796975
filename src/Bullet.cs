/*
 * Makes the player's bullet score kills and show speed through its smoke trail. A hit on a Person,
 * but not on an Obstacle, counts the kill by role, ragdolls the target and adds its time bonus.
 * Every few frames, the trail's emission is scaled to forward speed. The speed bounds are read
 * from the controller on the first Update.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	private FirstPersonController fpc;
	private Objectives objectives;
	private TextMesh timerText;

	private float maxEmit;
	private float minEmit;
	private ParticleEmitter particle;
	private float maxSpeed;
	private float minSpeed;
	private float currentSpeed;
	private int updateCounter;
	private bool firstUpdate = true;
	private int updateMaxCount = 5;

	void Start () {
		fpc = GetComponent<FirstPersonController>();
		objectives = GameObject.FindGameObjectWithTag("CrossLevelObjects").GetComponent<Objectives>();
		particle = transform.Find("Particles/Smoke Trail").particleEmitter;
		maxEmit = particle.maxEmission;
	}

	void Update () {
		
		if(firstUpdate) {
			maxSpeed = fpc.GetMaxSpeed();
			minSpeed = maxSpeed / 3;
			firstUpdate = false;
		}
		
		// Runs the trail update once every five frames. The counter climbs to 5, triggers the
		// update, resets, and then counts on from 1.
		if (updateCounter >= updateMaxCount) {
			UpdateParticleAlpha();
			updateCounter = 0;
		}

		updateCounter++;
	
	}

	void OnCollisionEnter(Collision target) {
		Person person = null;

		if(target.transform.parent != null) {
			person = target.transform.parent.GetComponent<Person>();
		}

		ContactPoint contact = target.contacts[0];

		// Obstacle hits do nothing. A kill counts only while the player is alive and the
		// collider's parent carries a Person.
		if(target.gameObject.tag == "Obstacle") {
		} else if(person != null && !fpc.IsDead()) {
			fpc.points++;
			if(person.role.ToLower().Equals("common")) {
				objectives.commonKills++;
			}else if(person.role.ToLower().Equals("vip")) {
				objectives.vipKills++;
			}

			person.Ragdoll(rigidbody.velocity, contact);
			fpc.timeRemaining = Mathf.Clamp(fpc.timeRemaining + person.timeBonus, 0f, fpc.maxTimeRemaining);
		} 
	}

	private void UpdateParticleAlpha() {
		currentSpeed = fpc.rigidbody.velocity.z;

		// Maps forward speed linearly onto emission and clamps it. For example, with maxSpeed 45
		// (so minSpeed 15), minEmit 0 and maxEmit 100, a z speed of 30 gives 50 emission and
		// worldV -2.5.
		float emitNumber = Mathf.Clamp((maxEmit - minEmit) * (currentSpeed - minSpeed) / (maxSpeed - minSpeed) + minEmit, minEmit, maxEmit);
		float worldV = Mathf.Clamp(-emitNumber / 20, -5f, -1.5f);
		
		particle.minEmission = emitNumber;
		particle.maxEmission = emitNumber;
		particle.worldVelocity = new Vector3(particle.worldVelocity.x, particle.worldVelocity.y, worldV);
	}
}
