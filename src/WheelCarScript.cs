/*
 * A wheel of a traffic car. It spins about its axle while the script is enabled; a front wheel is
 * also turned left or right.
 */
using UnityEngine;
using System.Collections;

public class WheelCarScript : MonoBehaviour {

	public bool _IsFrontWheel;
	private float speedSpin = 360f;

	void Update () {
		transform.Rotate (speedSpin * Time.deltaTime, 0, 0);
	}

	public void TurnLeftRightWheel (float angle, bool withDelay) {
		if (withDelay) {
			StartCoroutine (TurnWheelWithDelay (angle));
		} else {
			transform.localRotation = Quaternion.Euler (0, angle, 0);
		}
	}

	IEnumerator TurnWheelWithDelay (float angle) {
		// Turns once the car is out of the bend
		yield return new WaitForSeconds (0.5f);
		transform.localRotation = Quaternion.Euler (0, angle, 0);
	}
}
