/*
 * Hides the carried items at start and lets other code snap the character to one of two standing
 * transforms, copying both position and rotation.
 */
using UnityEngine;


public class UrbanPoliceScript : MonoBehaviour {

	public Animator anim;
	public GameObject briefCase;
	public GameObject baseballBat;
	public GameObject pistol;

	public Transform standPoint1;
	public Transform standPoint0;

	// Use this for initialization
	void Start () {
		briefCase.SetActive (false);
		baseballBat.SetActive (false);
		pistol.SetActive (false);

		// Replaces any Animator set in the Inspector with the one on this object.
		anim = GetComponent<Animator>();
	}

	public void SetInPoint1()
	{
		transform.position = standPoint1.position;
		transform.rotation = standPoint1.rotation;
	}

	public void SetInPoint0()
	{
		transform.position = standPoint0.position;
		transform.rotation = standPoint0.rotation;
	}
}
