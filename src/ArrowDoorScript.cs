/*
 * On the main camera: the door of the current mission and the arrow image that marks it. The
 * arrow keeps facing the camera so the marker can be seen from anywhere.
 */
using UnityEngine;

public class ArrowDoorScript : MonoBehaviour {

	public Renderer targetFunalDoor;
	public Renderer targetArrowImage;

	void Update () {
		if (targetArrowImage != null) {
			targetArrowImage.transform.LookAt (transform);
		}
	}
}
