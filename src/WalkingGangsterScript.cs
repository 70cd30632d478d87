/*
 * A gangster standing in a mission house; once the money is taken (Talking2) he starts walking
 * after his delay.
 */
using UnityEngine;
using System.Collections;

public class WalkingGangsterScript : MonoBehaviour {

	private float speedWalk = 1.5f;
	private bool isWalking;

	void Update () {
		if (isWalking) {
			transform.position += transform.forward * speedWalk * Time.deltaTime;
		}
	}

	public IEnumerator StartWalkWithDelay (float delay) {
		yield return new WaitForSeconds (delay);
		GetComponent<Animator> ().SetTrigger ("Walk");
		isWalking = true;
	}
}
