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
		CreateBlips (transform, trackedObjects, radarTargets, radarObjects);
	}

	void Update () {
		PlaceBlips (transform, player, scaleRadar, true, radarTargets, radarObjects);
	}

	// One blip under the radar for each tracked object that exists
	public static void CreateBlips (Transform radar, List<GameObject> tracked, List<GameObject> targets, List<GameObject> blips) {
		foreach (GameObject blip in blips) {
			Destroy (blip);
		}
		targets.Clear ();
		blips.Clear ();
		foreach (GameObject target in tracked) {
			if (target != null) {
				GameObject blip = new GameObject ("RadarBlip");
				blip.transform.parent = radar;
				targets.Add (target);
				blips.Add (blip);
			}
		}
	}

	// Each blip at its object's offset from the player, scaled; hidden while the object is, gone with it
	public static void PlaceBlips (Transform radar, Transform player, float scale, bool shown, List<GameObject> targets, List<GameObject> blips) {
		for (int i = blips.Count - 1; i >= 0; i--) {
			if (targets [i] == null) {
				Destroy (blips [i]);
				targets.RemoveAt (i);
				blips.RemoveAt (i);
			} else {
				Vector3 offset = targets [i].transform.position - player.position;
				blips [i].transform.position = radar.position + new Vector3 (offset.x, 0f, offset.z) * scale;
				blips [i].SetActive (shown && targets [i].activeInHierarchy);
			}
		}
	}
}
