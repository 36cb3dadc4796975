using UnityEngine;

/// <summary>
/// A person in a level. Objectives counts it by role; Bullet finds it on the parent of the body
/// that the player hit.
/// </summary>
public class Person : MonoBehaviour {

	public string role = "common";			// "common" or "vip"
	public float timeBonus;					// seconds a hit adds to the player's time

	/// <summary>
	/// The person goes limp: its body's rigidbodies stop being kinematic and are knocked away with
	/// the hitting velocity.
	/// </summary>
	public void Ragdoll(Vector3 velocity, ContactPoint contact) {
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.isKinematic = false;
			body.velocity = velocity;
		}
	}
}
