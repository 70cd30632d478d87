/*
 * The radar under the player: a blip for each tracked object (a car marker and the mission
 * target), placed around the radar at the object's offset from the player, scaled down.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarScript : MonoBehaviour {

	public static List<GameObject> trackedObjects = new List<GameObject>();

	private List<GameObject> radarTargets = new List<GameObject>();
	private List<GameObject> radarObjects = new List<GameObject>();
	private float scaleRadar = 0.02f;
	private Transform player;

	void Start () {
		player = GetComponentInParent<PlayerScript> ().transform;
	}

	public void createRadarObjects () {
		foreach (GameObject blip in radarObjects) {
			Destroy (blip);
		}
		radarTargets.Clear ();
		radarObjects.Clear ();
		foreach (GameObject target in trackedObjects) {
			if (target != null) {
				GameObject blip = new GameObject ("RadarBlip");
				blip.transform.parent = transform;
				radarTargets.Add (target);
				radarObjects.Add (blip);
			}
		}
	}

	void Update () {
		for (int i = radarObjects.Count - 1; i >= 0; i--) {
			// The object is gone
			if (radarTargets [i] == null) {
				Destroy (radarObjects [i]);
				radarTargets.RemoveAt (i);
				radarObjects.RemoveAt (i);
			} else {
				Vector3 offset = radarTargets [i].transform.position - player.position;
				radarObjects [i].transform.position = transform.position + new Vector3 (offset.x, 0f, offset.z) * scaleRadar;
				radarObjects [i].SetActive (radarTargets [i].activeInHierarchy);
			}
		}
	}
}
