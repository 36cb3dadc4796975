/*
 * Holds inspector-tunable player settings for firing, slow motion, lift, speed, mass and impact
 * radius, with no per-frame logic.
 */
using UnityEngine;

public class PlayerSpecs : MonoBehaviour {

	public float firePercent = .7f;
	public float slowmoFactor = 3f;
	public float slowmoCooldownTime = 2.5f;
	public float slowmoTime = 3f;
	public float lift;
	public float maxSpeed = 45f;
	public float mass = 500f;
	public float radiusOfImpact = 0.07f;

	private TextMesh timerText;

	void Start () {
	}

	void Update () {
	}
}
