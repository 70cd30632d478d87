/*
 * The driver sitting in a car. Pulled out by the player he falls out of the door, runs away from
 * the car and is gone; he is back in his seat when the car is shown again.
 */
using UnityEngine;
using System.Collections;

public class DriverScript : MonoBehaviour {

	private float speedRunAway = 2f;

	public void DragFronCar () {
		StartCoroutine (RunAwayFromCar ());
	}

	IEnumerator RunAwayFromCar () {
		Vector3 seatPosition = transform.localPosition;
		Quaternion seatRotation = transform.localRotation;
		Animator anim = GetComponentInChildren<Animator> ();

		anim.SetTrigger ("DragFromCar");
		yield return new WaitForSeconds (0.6f);

		// Out of the driver's door, to the left of the car
		anim.SetTrigger ("Run");
		transform.rotation = Quaternion.LookRotation (-transform.parent.right);
		for (float t = 0f; t < 1.5f; t += Time.deltaTime) {
			transform.position += transform.forward * speedRunAway * Time.deltaTime;
			yield return null;
		}

		// Seated again but hidden, until CarPlayerScript shows him
		transform.localPosition = seatPosition;
		transform.localRotation = seatRotation;
		anim.SetTrigger ("Drive");
		gameObject.SetActive (false);
	}
}
