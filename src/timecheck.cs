/*
 * An empty component with no startup or per-frame behaviour.
 */
using UnityEngine;

public class timecheck : MonoBehaviour {

	void Start () {

	}
	
	void Update () {

	}
}
