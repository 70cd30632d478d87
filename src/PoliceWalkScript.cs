/*
 * An armed policeman on foot: a police pedestrian that was hit, or an officer out of a police car.
 * While enabled and alive he runs after the player, stops within shooting distance and fires the
 * bullet of his gun at him. Fists, kicks, the bat and aimed shots of the player hurt him.
 */
using UnityEngine;

public class PoliceWalkScript : MonoBehaviour {

	static public bool _IsPoliceLaunchedFromCar = false;
	// Set once the police open fire; PlayerScript clears it at start
	static public bool _IsStartShootingTrigger = false;
	// Set by PlayerScript when the police start catching the player (two stars)
	static public bool _IsStartCatch = false;
	public bool isDead;

	private Animator anim;
	private NavMeshAgent nav;
	private Transform destinationPlayer;
	// The walking script of a police pedestrian, null for an officer of a police car
	private WalkinPersonScript person;
	// The bullet waits inactive in the gun: policeman > gun > bullet
	private GameObject bullet;
	private Rigidbody bulletBody;
	private Vector3 bulletPosition;
	private int currentHealth = 100;
	private float distance;
	private float distanceShoot = 15f;
	private float speedBullet = 30f;
	private float timeShoot;
	private float timeLastCheck;
	private AimDistance lastAimCoordinate = new AimDistance();

	void OnDisable () {
		// Back in the car or out of the street: alive again next time
		isDead = false;
		currentHealth = 100;
	}

	void Start () {
		anim = GetComponent<Animator>();
		nav = GetComponent<NavMeshAgent>();
		destinationPlayer = GameObject.Find("MainPlayer").transform;
		person = GetComponent<WalkinPersonScript>();
		for (int i = 0; i < transform.childCount; i++) {
			for (int j = 0; j < transform.GetChild(i).childCount; j++) {
				if (transform.GetChild(i).GetChild(j).tag == "BulletPolice") {
					bullet = transform.GetChild(i).GetChild(j).gameObject;
				}
			}
		}
		bulletBody = bullet.GetComponent<Rigidbody>();
		bulletBody.useGravity = false;
		bulletPosition = bullet.transform.localPosition;
	}

	void Update () {
		// The bullet flies 0.6 s, past the shooting distance
		if (bullet.activeSelf && timeShoot + 0.6f < Time.time) {
			bullet.SetActive(false);
		}
		// A police pedestrian also dies by his walking script (hit while it is off)
		if (!isDead && person != null && person.isDead) {
			TakeDead();
		}
		if (isDead) {
			return;
		}
		if (PlayerScript._IsDead) {
			nav.Stop();
			return;
		}
		if (timeLastCheck + 0.15f < Time.time) {
			timeLastCheck = Time.time;
			distance = Vector3.Distance(transform.position, destinationPlayer.position);

			// Hit by an aimed shot of the player
			if (PlayerScript._WeaponState > 1 && PlayerScript._IsJabStrikeShootNow
			   && PlayerScript.AimCoordinate.position3d == lastAimCoordinate.position3d && PlayerScript.AimCoordinate.distance > 0) {
				PlayerScript._IsJabStrikeShootNow = false;
				TakeDead();
				return;
			}

			if (distance < distanceShoot) {
				nav.Stop();
				transform.LookAt(new Vector3(destinationPlayer.position.x, transform.position.y, destinationPlayer.position.z));
				if (timeShoot + 1.5f < Time.time) {
					Shoot();
				}
			} else {
				SetAnimation("Run");
				nav.destination = destinationPlayer.position;
				nav.Resume();
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		// Switched off, a police pedestrian walks and is hit as a WalkinPersonScript
		if (isDead || !enabled) {
			return;
		}
		if (other.gameObject.tag == "Player" && PlayerScript._IsJabStrikeShootNow && other.ToString().Contains("SphereCollider")) {
			// Fist, kick or bat of the player
			PlayerScript._IsJabStrikeShootNow = false;
			currentHealth -= 35 * (PlayerScript._WeaponState + 1) * PlayerScript._HandStrikePowerMulty;
			if (currentHealth > 0) {
				anim.SetTrigger("TakeJab");
			} else {
				TakeDead();
			}
		} else if (other.gameObject.tag == "BulletPlayer" && PlayerScript._IsFindingAimForShoot
		          && GetComponentInChildren<Renderer>().isVisible) {
			// The player's probe: this policeman can be aimed at
			lastAimCoordinate = new AimDistance(transform.position, distance, false, false);
			PlayerScript.AimCoordinateList.Add(lastAimCoordinate);
		}
	}

	void Shoot () {
		SetAnimation("Shoot");
		// From the gun toward the middle of the player
		bullet.transform.localPosition = bulletPosition;
		bullet.transform.LookAt(destinationPlayer.position + new Vector3(0f, 1f, 0f));
		bullet.SetActive(true);
		bulletBody.isKinematic = false;
		bulletBody.velocity = bullet.transform.forward * speedBullet;
		timeShoot = Time.time;
		_IsStartShootingTrigger = true;
		PlayerScript._IsPoliceSuround = true;
	}

	void TakeDead () {
		isDead = true;
		nav.Stop();
		anim.SetTrigger("Dead");
	}

	void SetAnimation (string state) {
		if (!anim.GetCurrentAnimatorStateInfo(0).IsName(state)) {
			anim.SetTrigger(state);
		}
	}
}
