/*
 * A waypoint of a lane (its parent): tag "WayPoint" and a trigger collider. Cars slow down or
 * speed up on it, and a main road sets itself here as the crossroad to claim.
 */
using UnityEngine;

public class WayPointCarScript : MonoBehaviour {

	[HideInInspector]
	public RoadLineScript CrossRoadObject;
	public bool _IsLowSpeedBeforeAction;
	public bool _IsUpSpeed;
	// Pedestrians running away stop here instead of walking on
	public bool _IsEscapePoint;
}
