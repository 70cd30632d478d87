/*
 * Keeps its object on the car the player drives (set by SitInCar).
 */
using UnityEngine;

public class CameraCarTokenScript : MonoBehaviour {

	public static Transform tokenTransform;

	void Update () {
		if (tokenTransform != null) {
			transform.position = tokenTransform.position;
			transform.rotation = tokenTransform.rotation;
		}
	}
}
