/*
 * Places pickups for the current chapter at random waypoints taken from that chapter's shape, each
 * at least 2 units from the one placed before it. Initialize clears old pickups, resets the last
 * position, loads the waypoints and places a first star. After that, every pickup collected calls
 * GenerateObstacle or GenerateDoor for the next one. All pickups are parented here, so
 * ClearObstacles can remove them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstacle_handler : MonoBehaviour
{
	public static Obstacle_handler _instance;

	public GameObject[] shapes;

	List<Vector2> waypointsList = new List<Vector2> ();

	public GameObject StarObj;
	public GameObject ReverseObj;
	public GameObject DoorObj;


	Vector2 prevPos;
	// Use this for initialization
	void Start ()
	{
		if (_instance == null)
			_instance = this;
	}

	public void Initialize ()
	{
		ClearObstacles ();
		// The first star must be at least 2 units from this point, which sits 0.5 above where
		// Player.Initialize places the player.
		prevPos = new Vector2 (-2f, -1f);
		SetWaypoints ();
		GenerateStar ();
	}

	public void ClearObstacles ()
	{
		for (int i = 0; i < transform.childCount; i++) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}

	public void SetWaypoints ()
	{
		waypointsList.Clear ();
		int currentChapter = PlayerPrefs.GetInt ("CurrentChapter", 0);
		// Shapes are indexed by chapter, so CurrentChapter must be a valid index into shapes.
		Transform tempTransform = shapes [currentChapter].transform.FindChild ("Waypoints_Parent");
		for (int i = 0; i < tempTransform.childCount; i++) {
			
			// Stores world positions as they are at load time.
			waypointsList.Add (tempTransform.GetChild (i).position);
		}
	}

	public void GenerateObstacle ()
	{
		// Integer Random.Range excludes its upper bound, so this gives 0 or 1 with even odds.
		int obstaclecNumber = Random.Range (0, 2);
		switch (obstaclecNumber) {
		case 0:
			GenerateStar ();
			break;
		case 1:
			GenerateReverse ();
			break;
		}
	}

	Vector2 getposition ()
	{
		Vector2 temppos;
		do {
			temppos = waypointsList [Random.Range (0, waypointsList.Count)];
		} while (Vector2.Distance (temppos, prevPos) < 2f);

		prevPos = temppos;
		return temppos;
	}

	public void GenerateStar ()
	{
		Vector2 temppos = getposition ();
		GameObject _star = Instantiate (StarObj);
		_star.transform.position = new Vector3 (temppos.x, temppos.y, 0);
		_star.transform.parent = transform;
	}

	public void GenerateReverse ()
	{
		Vector2 temppos = getposition ();
		GameObject _reverse = Instantiate (ReverseObj);
		_reverse.transform.position = new Vector3 (temppos.x, temppos.y, 0);
		_reverse.transform.parent = transform;
	}

	public void GenerateDoor ()
	{
		Vector2 temppos = getposition ();
		GameObject _door = Instantiate (DoorObj);
		_door.transform.position = new Vector3 (temppos.x, temppos.y, 0);
		_door.transform.parent = transform;
	}
}
