using UnityEngine;

public class LevelMenuClick : MonoBehaviour {

	AndroidTouch aTouch;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SelectAtPoint(Vector3 point){
		
	}
}
