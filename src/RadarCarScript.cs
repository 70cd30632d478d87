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
		foreach (GameObject blip in radarObjects) {
			Destroy (blip);
		}
		radarTargets.Clear ();
		radarObjects.Clear ();
		foreach (GameObject target in trackedObjects) {
			if (target != null) {
				GameObject blip = new GameObject ("RadarCarBlip");
				blip.transform.parent = transform;
				radarTargets.Add (target);
				radarObjects.Add (blip);
			}
		}
	}

	void Update () {
		for (int i = radarObjects.Count - 1; i >= 0; i--) {
			// The car is gone
			if (radarTargets [i] == null) {
				Destroy (radarObjects [i]);
				radarTargets.RemoveAt (i);
				radarObjects.RemoveAt (i);
			} else {
				Vector3 offset = radarTargets [i].transform.position - transform.position;
				radarObjects [i].transform.position = transform.position + new Vector3 (offset.x, 0f, offset.z) * scaleRadar;
				radarObjects [i].SetActive (_IsShown && radarTargets [i].activeInHierarchy);
			}
		}
	}
}
