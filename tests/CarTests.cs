// Cars: a bumped takeable car is readied, SitInCar takes it, the car joystick and pedals drive it,
// fuel falls and the gas station refuels it, SitInCar again gets out.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>
/// Several asserts read static fields (PlayerScript._IsCarControll and _IsSeatingInCar,
/// CarController.CurrentCarSpeed and _CanDriveFuel), and static fields keep their values when a
/// scene is built again, so each test starts with Scene.Start before reading them.
/// </summary>
public class CarTests
{
	// The game is on and the traffic has pooled its cars; then its controllers are switched off so
	// that they move no car a test is using.
	static void StartQuiet()
	{
		Scene.Start();
		Scene.Run("send GameController SwitchToGameMain", "wait 3.5");
		// Disabling a script here sends it OnDisable, and Frame then skips its Update. Coroutines
		// it has already started keep running, because only deactivating or destroying the object
		// stops them.
		foreach (MonoBehaviour controller in Scene.Find("Traffic").GetComponents<MonoBehaviour>())
		{
			controller.enabled = false;
		}
	}

	// Brings the car onto Road4 as TrafficController does and walks the player into it.
	static CarScript BumpInto(string name)
	{
		CarScript car = Scene.Find(name).GetComponent<CarScript>();
		car.SetCarOnRoadLine(Scene.Find("Road4").GetComponent<RoadLineScript>(), null);
		WalkInto(car);
		return car;
	}

	static void WalkInto(CarScript car)
	{
		Transform player = Scene.Find("MainPlayer").transform;
		// Puts the player 8 units ahead of the car along the car's forward axis, so walking back
		// toward it bumps into it.
		player.position = car.transform.position + car.transform.forward * 8;
		// The stick turns the player to its angle plus the joystick's camera yaw.
		Vector3 to = car.transform.position - player.position;
		// Atan2(x, z) is the heading from +z toward +x in radians. Subtracting the joystick's
		// camera yaw cancels the turn the stick adds. Example: with the car straight behind along
		// -z and zero yaw, the heading is π and the stick is (0, -1).
		float yaw = Mathf.Atan2(to.x, to.z) - Scene.Player.joystickScript.tmAdditionnalRotation * Mathf.Deg2Rad;
		// InvariantCulture keeps the decimal point a dot on every locale, so the command's numbers
		// parse the same way.
		Scene.Run(string.Format(CultureInfo.InvariantCulture, "stick JoystickWalk {0} {1}", Mathf.Sin(yaw), Mathf.Cos(yaw)));
		// The result is not asserted: the stick is released after 1.5 s either way, and callers
		// check _IsReadyForGanged where it matters.
		Scene.RunUntil(() => car._IsReadyForGanged, 1.5f);
		Scene.Run("release JoystickWalk");
	}

	static void SitIn()
	{
		Scene.Run("send MainPlayer SitInCar");
		// Taking the car counts as done once car control is on and the seating step has ended; 10
		// is the time limit in game seconds.
		Assert.True(Scene.RunUntil(() => PlayerScript._IsCarControll && !PlayerScript._IsSeatingInCar, 10));
	}

	static void GetOut()
	{
		// The same SitInCar message is used again: sent while driving, it gets the player out.
		Scene.Run("send MainPlayer SitInCar");
		Assert.True(Scene.RunUntil(() => !PlayerScript._IsCarControll && !PlayerScript._IsSeatingInCar, 10));
	}

	static Rigidbody Body(CarScript car)
	{
		// Drag and velocity are read from the body on the car's _CarForDrive object, not from the
		// traffic car itself.
		return car._CarForDrive.GetComponent<Rigidbody>();
	}

	[Fact]
	public void BumpSitDriveAndGetOutOfATrafficCar()
	{
		Scene.Start();
		Scene.Run("send GameController SwitchToGameMain");
		CarScript car = null;
		// Finds the first active car that can be taken and has a road line; the implicit bool of
		// Object treats a destroyed road line as none. The assignment inside the lambda keeps the
		// found car for the rest of the test.
		Assert.True(Scene.RunUntil(() => (car = EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CarScript>())
			.FirstOrDefault(c => c != null && c._CanBeGanged && c.currentRoadLine)) != null, 12));
		WalkInto(car);
		PlayerScript player = Scene.Player;
		Assert.True(car._IsReadyForGanged);
		Assert.Same(car.gameObject, player._CarGangedNav);
		Assert.Same(car._CarForDrive, player._CarGangedForDrive);

		// Drag is read before sitting in, and it must be unchanged to 5 decimals afterwards.
		float drag = Body(car).drag;
		SitIn();
		GameObject drive = car._CarForDrive;
		Assert.Equal(drag, Body(car).drag, 5);
		Assert.True(drive.activeSelf);
		Assert.False(car.gameObject.activeSelf);
		Assert.True(player.joystickCarScript.enabled);
		Assert.False(player.joystickScript.enabled);
		Assert.True(Scene.Find("Fuel").activeSelf);
		Assert.Same(drive.transform, player.transform.parent);

		Vector3 from = drive.transform.position;
		Scene.Run("stick JoystickCar 0 1", "send MainPlayer StartDrive true", "wait 2");
		Assert.True(CarController.CurrentCarSpeed > 10);
		Assert.Equal(CarController.CurrentCarSpeed, Body(car).velocity.magnitude, 3);
		Assert.True(Vector3.Distance(from, drive.transform.position) > 10);
		float fuel = drive.GetComponent<CarPlayerScript>()._fuelQuantity;
		// After 2 s of driving the fuel must lie between 0.5 and 0.749, and the Fuel slider must
		// show exactly the same value.
		Assert.InRange(fuel, 0.5f, 0.749f);
		Assert.Equal(fuel, Scene.Find("Fuel").GetComponent<Slider>().value);

		Scene.Run("release JoystickCar", "send MainPlayer StopDrive", "wait 0.5");
		Vector3 stop = drive.transform.position;
		GetOut();
		Assert.False(drive.activeSelf);
		Assert.True(car.gameObject.activeSelf);
		// Getting out brings the traffic car back near where the drivable car stopped, with the
		// player placed at _PointExitCar.
		Assert.True(Vector3.Distance(stop, car.transform.position) < 10);
		Assert.Equal(car._PointExitCar.position, player.transform.position);
		Assert.Null(player.transform.parent);
		Assert.True(player.joystickScript.enabled);
		Assert.False(player.joystickCarScript.enabled);
		Assert.False(Scene.Find("Fuel").activeSelf);
	}

	[Fact]
	public void TheDriverIsPulledOutAndRunsFromTheCar()
	{
		StartQuiet();
		CarScript car = BumpInto("Car1");
		Scene.Run("send MainPlayer SitInCar");
		Transform drive = car._CarForDrive.transform;
		Transform driver = drive.GetComponentInChildren<DriverScript>().transform;
		float farthest = 0;
		Scene.RunUntil(() =>
		{
			// Tracks the largest distance on every frame, so a driver who runs off and is then
			// hidden still counts.
			farthest = Mathf.Max(farthest, Vector3.Distance(driver.position, drive.position));
			return PlayerScript._IsCarControll;
		}, 10);
		Scene.Run("wait 0.5");

		Assert.True(farthest > 2);
		Assert.False(driver.gameObject.activeSelf);
		// ExceptionCount counts every exception a script threw that was logged while the frame
		// went on, so zero means the pull-out threw nothing.
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheCameraFollowsTheCarAndThenThePlayerAgain()
	{
		StartQuiet();
		CarScript car = BumpInto("Car1");
		SitIn();
		Transform camera = Scene.Find("MainCamera").transform;
		Scene.Run("stick JoystickCar 0 1", "send MainPlayer StartDrive true", "wait 2", "release JoystickCar", "send MainPlayer StopDrive", "wait 1");
		Assert.InRange(Vector3.Distance(camera.position, car._CarForDrive.transform.position), 3, 12);
		GetOut();
		Scene.Run("wait 0.5");
		Assert.InRange(Vector3.Distance(camera.position, Scene.Find("MainPlayer").transform.position), 3, 12);
	}

	[Fact]
	public void RunningIntoACarPullsTheCameraBackAndThenRestoresIt()
	{
		StartQuiet();
		CarScript car = BumpInto("Car1");
		SitIn();
		ETCJoystick joystick = Scene.Player.joystickCarScript;
		Transform drive = car._CarForDrive.transform;
		CarScript other = Scene.Find("Car2").GetComponent<CarScript>();
		// Taken out of traffic as TrafficController does, then put in the way.
		other.SetInActive();
		other.transform.position = drive.position + drive.forward * 3;
		other.gameObject.SetActive(true);
		Scene.Run("wait 0.1");
		// Right after the hit the camera follows at 10.5 with wall detection off; a second later
		// it is back at 7 with detection on.
		Assert.False(joystick.enableWallDetection);
		Assert.Equal(10.5f, joystick.followDistance, 3);

		Scene.Run("wait 1");
		Assert.True(joystick.enableWallDetection);
		Assert.Equal(7f, joystick.followDistance, 3);
	}

	[Fact]
	public void ACarLeftAtTopSpeedStandsStillWhenTakenAgain()
	{
		StartQuiet();
		CarScript car = BumpInto("Car1");
		SitIn();
		Scene.Run("stick JoystickCar 0 1", "send MainPlayer StartDrive true", "wait 3", "send MainPlayer StartDrive true", "wait 3", "release JoystickCar");
		GetOut();
		Vector3 parked = car.transform.position;
		SitIn();

		// The car taken again must appear within 1 unit of where it was parked, so it kept no
		// speed from before.
		Assert.True(Vector3.Distance(parked, car._CarForDrive.transform.position) < 1);
		Assert.True(Vector3.Distance(Scene.Find("MainPlayer").transform.position, car._CarForDrive.transform.position) < 3);
	}

	[Theory]
	[InlineData("none", false)]
	[InlineData("police", false)]
	[InlineData("wrecked", false)]
	[InlineData("back in traffic", false)]
	[InlineData("second", true)]
	public void SitInCarTakesOnlyAReadyTakeableCarWithHealth(string situation, bool takes)
	{
		StartQuiet();
		CarScript car = null;
		switch (situation)
		{
			case "police":
				car = BumpInto("PoliceCar");
				Assert.Null(Scene.Player._CarGangedNav);
				// Bumping the police car hurts the player and does not ready the car for taking.
				Assert.True(PlayerScript.currentHealth < 100);
				Scene.Run("wait 1");
				break;
			case "wrecked":
				car = BumpInto("Car1");
				// 150 damage wrecks the car; the last test expects a car wrecked this way to read
				// health -1.
				car.SetDamage(150);
				break;
			case "back in traffic":
				car = BumpInto("Car1");
				// Stepping 6 units away makes the car no longer ready; the distance test shows 4
				// keeps it ready and 6 does not while its driver is in.
				Scene.Find("MainPlayer").transform.position += new Vector3(0, 0, 6);
				Scene.Run("wait 0.5");
				Assert.False(car._IsReadyForGanged);
				break;
			case "second":
				CarScript first = BumpInto("Car1");
				Scene.Find("MainPlayer").transform.position += new Vector3(0, 0, 6);
				Scene.Run("wait 0.5");
				car = BumpInto("Car2");
				Assert.False(first._IsReadyForGanged);
				break;
		}
		Scene.Run("send MainPlayer SitInCar", "wait 10");

		Assert.Equal(takes, PlayerScript._IsCarControll);
		Assert.False(PlayerScript._IsSeatingInCar);
		Assert.Equal(takes, car != null && car._CarForDrive != null && car._CarForDrive.activeSelf);
		// The walking joystick stays on exactly when no car was taken.
		Assert.True(Scene.Player.joystickScript.enabled != takes);
		if (!takes)
		{
			Assert.Equal(0, EngineHost.ExceptionCount);
		}
	}

	[Theory]
	[InlineData("StartDrive true", 2.9f, true, 0.1f)]
	[InlineData("StartDrive true", 3f, true, 0.01f)]
	[InlineData("StartDrive true", 8f, true, 0.001f)]
	[InlineData("StartDrive true", 15f, true, 0.0001f)]
	[InlineData("StartDrive true", 25f, true, 0.000001f)]
	[InlineData("StartDrive true", 40f, true, 0.0000001f)]
	[InlineData("StartDrive false", 20f, true, 1f)]
	[InlineData("StartDrive false", 20f, false, 5f)]
	[InlineData("StopDrive", 20f, true, 0.2f)]
	[InlineData("StopDrive", 20f, false, 5f)]
	public void PedalsSetTheCarsDragBySpeedAndFuel(string pedal, float speed, bool fuel, float drag)
	{
		StartQuiet();
		CarScript car = BumpInto("Car3");
		SitIn();
		// Speed and the fuel flag are set directly before the pedal message, so the drag depends
		// only on these inputs. Example: StartDrive at 2.9 gives 0.1 and at 3 gives 0.01; with no
		// fuel, either pedal gives 5.
		CarController.CurrentCarSpeed = speed;
		CarController._CanDriveFuel = fuel;
		Scene.Run("send MainPlayer " + pedal);

		Assert.Equal(drag, Body(car).drag, 9);
	}

	[Theory]
	[InlineData(4f, new float[] { 5000 })]
	[InlineData(10f, new float[] { 5, 25000 })]
	[InlineData(20f, new float[] { 5, 50, 250000 })]
	[InlineData(40f, new float[] { 3, 15, 150, 750000 })]
	[InlineData(50f, new float[] { 2, 6, 30, 300, 1500000 })]
	public void GettingOutBrakesInDragStepsBySpeed(float speed, float[] factors)
	{
		StartQuiet();
		CarScript car = BumpInto("Car1");
		SitIn();
		// With fuel, StopDrive sets drag to 0.2 (see the pedal theory). That value is the baseline
		// the loop compares against before any drag has been recorded.
		Scene.Run("send MainPlayer StopDrive");
		Rigidbody body = Body(car);
		List<float> drags = new List<float>();
		CarController.CurrentCarSpeed = speed;
		Scene.Run("send MainPlayer SitInCar");
		Scene.RunUntil(() =>
		{
			// Records each new drag value while the drivable car is still shown. Example: at speed
			// 10 the expected values are 0.2 × 5 = 1, then 0.2 × 25000 = 5000.
			if (body.drag != (drags.Count > 0 ? drags[drags.Count - 1] : 0.2f) && car._CarForDrive.activeSelf)
			{
				drags.Add(body.drag);
			}
			return !PlayerScript._IsSeatingInCar;
		}, 10);

		Assert.Equal(factors.Select(f => 0.2f * f), drags, new FloatClose());
		// After getting out, the drag is the last step divided by 1000. Example: at speed 4 it is
		// 0.2 × 5000 / 1000 = 1.
		Assert.Equal(0.2f * factors.Last() / 1000, body.drag, 4);
		Assert.False(PlayerScript._IsCarControll);
	}

	class FloatClose : IEqualityComparer<float>
	{
		/// <summary>
		/// The tolerance is absolute below 1 and relative above it. Drag can reach 0.2 × 1500000,
		/// where float rounding is larger than any fixed small tolerance.
		/// </summary>
		public bool Equals(float a, float b) => Mathf.Abs(a - b) <= 1e-4f * Mathf.Max(1, Mathf.Abs(a));
		/// <summary>
		/// A constant hash never separates two values that this comparer treats as equal.
		/// </summary>
		public int GetHashCode(float f) => 0;
	}

	[Theory]
	[InlineData(0, 0f)]
	[InlineData(1, 1f)]
	public void AnEmptyTankStopsTheCarAndTheGasStationRefuelsIt(int answer, float fuelAfter)
	{
		StartQuiet();
		CarScript car = BumpInto("Car2");
		SitIn();
		CarPlayerScript tank = car._CarForDrive.GetComponent<CarPlayerScript>();
		Slider slider = Scene.Find("Fuel").GetComponent<Slider>();
		tank._fuelQuantity = 0.01f;
		Scene.Run("stick JoystickCar 0 1", "send MainPlayer StartDrive true");
		Assert.True(Scene.RunUntil(() => !CarController._CanDriveFuel, 10));
		Assert.Equal(0f, tank._fuelQuantity);
		Assert.Equal(0f, slider.value);
		// A tank at 0.01 runs dry within seconds, 20 to 30 units from where the traffic car was
		// left.
		Assert.InRange(Vector3.Distance(car.transform.position, car._CarForDrive.transform.position), 20, 30);
		Scene.Run("send MainPlayer StopDrive", "wait 2");
		Assert.True(CarController.CurrentCarSpeed < 0.1f);

		Scene.Run("send GameController SwitchToMenuGasStationYesNo");
		Assert.True(Scene.Find("CanvasGasStationYesNo").activeSelf);
		// Answer 1 refills the tank to 1, and 2 s of driving then uses up to 0.05 of it. Answer 0
		// leaves the tank at 0 and the car still.
		Scene.Run("send GameController SendYesNoAnswerForGasStation " + answer, "send MainPlayer StartDrive true", "wait 2");
		Assert.True(Scene.Find("CanvasGame").activeSelf);
		Assert.Equal(answer == 1, CarController._CanDriveFuel);
		Assert.Equal(answer == 1, CarController.CurrentCarSpeed > 5);
		Assert.InRange(tank._fuelQuantity, fuelAfter - 0.05f, fuelAfter);
		Assert.Equal(tank._fuelQuantity, slider.value);
	}

	[Theory]
	[InlineData(false, true, 4, 1, true)]
	[InlineData(false, true, 6, 1, false)]
	[InlineData(false, false, 79, 1, true)]
	[InlineData(false, false, 81, 1, false)]
	[InlineData(true, true, 100, 29.5f, true)]
	[InlineData(true, true, 100, 30.5f, false)]
	public void AReadyCarGoesBackToTrafficByDistanceOrThirtySecondsAfterItsWreck(bool wrecked, bool driverIn, float away, float seconds, bool stillReady)
	{
		StartQuiet();
		CarScript car = BumpInto("Car1");
		// A driver who has run from the car is hidden (DriverScript.RunAwayFromCar).
		car.GetComponentInChildren<DriverScript>().gameObject.SetActive(driverIn);
		if (wrecked)
		{
			car.SetDamage(150);
		}
		Scene.Find("MainPlayer").transform.position = car.transform.position + new Vector3(0, 0, away);
		Scene.Run("wait " + seconds);

		Assert.Equal(stillReady, car._IsReadyForGanged);
		// A car that is still ready after its wreck reads health -1. Every other case reads 100,
		// whether the car went back to traffic or was never damaged.
		Assert.Equal(stillReady && wrecked ? -1 : 100, car.currentCarHealth);
		Assert.Equal(stillReady, car.GetComponent<NavMeshAgent>().isStopped);
	}
}
