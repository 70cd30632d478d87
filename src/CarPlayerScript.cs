/*
 * The drivable copy of a traffic car. While the player drives it, it burns fuel by the distance
 * covered and shows the rest on the fuel slider; with an empty tank the car cannot drive. When
 * it is a mission car, it keeps that car's lowest health for the mission.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class CarPlayerScript : MonoBehaviour {

	// 100 when a car mission starts; 0 or less means the mission car was wrecked
	public static int MissionCarHealth = 100;
	public float _fuelQuantity = 1f;
	[HideInInspector] public Slider _CarFuelSlider;
	// Open door shown while the player gets in or out (a car without DoorOpenCloseScript)
	public GameObject door;

	// A full tank lasts 2500 units of speed times seconds
	private float fuelPerSpeed = 0.0004f;
	private CarScript carNav;
	private GameObject driver;

	void Start () {
		// The traffic car is beside this copy, under the same parent
		for (int i = 0; i < transform.parent.childCount; i++) {
			if (transform.parent.GetChild (i).GetComponent<CarScript> ()) {
				carNav = transform.parent.GetChild (i).GetComponent<CarScript> ();
			}
		}
		if (GetComponentInChildren<DriverScript> ()) {
			driver = GetComponentInChildren<DriverScript> ().gameObject;
		}
	}

	void Update () {
		if (!PlayerScript._IsCarControll) {
			return;
		}
		if (carNav._IsCarForMission && carNav.currentCarHealth < MissionCarHealth) {
			MissionCarHealth = carNav.currentCarHealth;
		}
		// Getting in or out: PlayerScript holds the car
		if (PlayerScript._IsSeatingInCar) {
			return;
		}
		_fuelQuantity = Mathf.Max (0f, _fuelQuantity - Mathf.Abs (CarController.CurrentCarSpeed) * Time.deltaTime * fuelPerSpeed);
		_CarFuelSlider.value = _fuelQuantity;
		CarController._CanDriveFuel = _fuelQuantity > 0f;
	}

	// First step of getting out: the driver pulled out on the way in sits in the car again
	public void ShowNotVisibleWhileDrive () {
		if (driver != null) {
			driver.SetActive (true);
		}
	}
}
