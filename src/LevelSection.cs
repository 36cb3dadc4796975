/*
 * In Awake, walks this object's transform and every descendant, spawning the matching prefab at
 * each anchor's position and rotation and parenting it to that anchor. Person anchors are matched
 * by tag, the others by name. Awake runs before any Start, so the spawned objects exist by then.
 */
using UnityEngine;

public class LevelSection : MonoBehaviour 
{
	public GameObject person;
	public GameObject booster;
	public GameObject lifter;
	public GameObject obstacle;

	void Awake()
	{
		// The array is taken before spawning, so the new objects' transforms are not visited.
		Transform[] anchors = GetComponentsInChildren<Transform>();

		foreach(Transform anchor in anchors)
		{ 
			if(anchor.tag == "PersonAnchor")
			{ 
				GameObject person_spawn = (GameObject)Instantiate(person, anchor.position, anchor.rotation);
				person_spawn.transform.parent = anchor;
			}
			else if(anchor.name == "BoosterAnchor")
			{ 
				GameObject booster_spawn = (GameObject)Instantiate(booster, anchor.position, anchor.rotation);
				booster_spawn.transform.parent = anchor;
			}
			else if(anchor.name == "LifterAnchor")
			{ 
				GameObject lifter_spawn = (GameObject)Instantiate(lifter, anchor.position, anchor.rotation);
				lifter_spawn.transform.parent = anchor;
			}
			else if(anchor.name == "ObstacleAnchor")
			{ 
				GameObject obstacle_spawn = (GameObject)Instantiate(obstacle, anchor.position, anchor.rotation);
				obstacle_spawn.transform.parent = anchor;
			}
		}
	}

	// Use this for initialization
	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
	
	}
}
