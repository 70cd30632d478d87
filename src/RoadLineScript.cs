/*
 * A lane of road or walkway. Its child transforms are its waypoints in order; the traffic
 * controllers number the lanes and link those whose ends meet.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadLineScript : MonoBehaviour {

	[HideInInspector] public int _ID;
	public bool _IsMainRoad;
	public int _DirectionMoving;
	[HideInInspector] public Transform[] pointList;
	[HideInInspector] public List<RoadLineScript> finishRoadLineList = new List<RoadLineScript>();
	[HideInInspector] public List<RoadLineScript> startRoadLineList = new List<RoadLineScript>();
	// ID of the car that holds this lane as its crossroad
	[HideInInspector] public int carIDOnCrossRoad;

	void Awake () {
		// The waypoints, without the lane's own transform
		pointList = new Transform[transform.childCount];
		for (int i = 0; i < pointList.Length; i++) {
			pointList [i] = transform.GetChild (i);
		}
	}
}
