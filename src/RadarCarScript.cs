/*
 * The car radar on the player: a blip for each takeable car near the player (the car markers
 * that SetRadarCarPoint tracks), placed at the car's offset from the player, scaled down. It is
 * hidden while the player drives.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarCarScript : MonoBehaviour {

	public static List<GameObject> trackedObjects = new List<GameObject>();
	public bool _IsShown = true;

	private List<GameObject> radarTargets = new List<GameObject>();
	private List<GameObject> radarObjects = new List<GameObject>();
	private float scaleRadar = 0.1f;

	public void createRadarObjects () {
		RadarScript.CreateBlips (transform, trackedObjects, radarTargets, radarObjects);
	}

	void Update () {
		RadarScript.PlaceBlips (transform, transform, scaleRadar, _IsShown, radarTargets, radarObjects);
	}
}
