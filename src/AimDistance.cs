/*
 * An aim target met by the player's probe bullet: its world position and its distance from the
 * player. FindAimForShoot keeps the nearest; a distance of 0 means no target.
 */
using UnityEngine;

public class AimDistance {

	public Vector3 position3d;
	public float distance;

	public AimDistance () {
	}

	// Both callers pass false, false: the target is alive and shown with its high mesh
	public AimDistance (Vector3 position3d, float distance, bool isDead, bool isNowLowPoly) {
		this.position3d = position3d;
		this.distance = distance;
	}
}
