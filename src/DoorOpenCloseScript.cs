/*
 * The driver's door of a drivable car: it swings open about its hinge and shuts again.
 */
using UnityEngine;

public class DoorOpenCloseScript : MonoBehaviour {

	private float angleOpen = -70f;
	private Quaternion rotationClosed;

	void Start () {
		rotationClosed = transform.localRotation;
	}

	public void OpenDoor () {
		transform.localRotation = rotationClosed;
		transform.Rotate (0, angleOpen, 0);
	}

	public void CloseDoor () {
		transform.localRotation = rotationClosed;
	}
}
