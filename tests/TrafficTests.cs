// Wanted level and police, car traffic, pedestrians.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrafficTests
{
	static T Get<T>(string name) => Scene.Find(name).GetComponent<T>();
	static Transform Player => Scene.Find("MainPlayer").transform;
	static float Dist(Component c) => Vector3.Distance(c.transform.position, Player.position);
	static bool On(string name) => Scene.Find(name).activeSelf;
	/// <summary>
	/// One letter per Image under the player's stars object: Y for yellow and G for any other
	/// colour. With five images, three stars read "YYYGG".
	/// </summary>
	static string Stars() => string.Concat(Scene.Player.stars.GetComponentsInChildren<Image>().Select(i => i.color == Color.yellow ? 'Y' : 'G'));

	// The game on screen with the player armed, lanes linked and pools filled; quiet stops the pools so a
	// test can place cars and people.
	static void Play(bool quiet = true)
	{
		Scene.Start();
		Scene.Arm();
		Scene.Run("send GameController SwitchToGameMain", "wait 3.5");
		Get<TrafficController>("Traffic").enabled = !quiet;
		Get<TrafficPeopleController>("Traffic").enabled = !quiet;
	}

	/// <summary>
	/// Moves a named object to (x, 0, z) and activates it, so a pooled car or person stands where
	/// the test wants it even while the pools are stopped.
	/// </summary>
	static GameObject Put(string name, float x, float z)
	{
		GameObject o = Scene.Find(name);
		o.transform.position = new Vector3(x, 0, z);
		o.SetActive(true);
		return o;
	}

	/// <summary>
	/// SetWeaponState is sent twice. Then half a second passes before ShootPistol and one more
	/// second before the caller checks the outcome.
	/// </summary>
	static void ShootWithPistol() => Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "wait 0.5", "send MainPlayer ShootPistol", "wait 1");

	/// <summary>
	/// Skips the shooting and sets the wanted level directly. It stamps both the crime time and the
	/// star-2 timer with now, and sets WalkinPersonScript.needRun so nearby people react as they do
	/// after a real crime.
	/// </summary>
	static void Crime(int stars)
	{
		PlayerScript._CurrentStar = stars;
		PlayerScript._Star2LastTimeSet = PlayerScript.lastTimeCrime = Time.time;
		WalkinPersonScript.needRun = true;
	}

	// ---- wanted level and police

	[Fact]
	public void AShotPasserbyBringsThreeStarsAndAPoliceCarWhoseOfficersShootThePlayer()
	{
		Play();
		// No stars are shown before any crime.
		Assert.False(Scene.Player.stars.activeSelf);
		Put("Walker", 30, 58);
		ShootWithPistol();
		// The level and the yellow/grey star row are checked together in one tuple.
		Assert.Equal((3, "YYYGG"), (PlayerScript._CurrentStar, Stars()));
		CarScript police = Get<CarScript>("PoliceCarFirst");
		Assert.True(police.gameObject.activeSelf && police.isInShootingZone);
		Assert.True(Scene.RunUntil(() => On("OfficerFirst2"), 10));
		// At three stars the car stops 25 to 35 from the player, matching the under-35 limit
		// checked for three stars further down.
		Assert.InRange(Dist(police), 25f, 35f);
		Assert.True(Scene.RunUntil(() => PlayerScript.currentHealth < 100, 10));
		// A single police hit takes health from 100 to 80.
		Assert.Equal(80, PlayerScript.currentHealth);
		Assert.True(Dist(Scene.Find("OfficerFirst1").transform) < 15);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Theory]
	[InlineData(2, 59, 2)]
	[InlineData(2, 61, 1)]
	[InlineData(3, 61, 3)]
	public void OnlyLevelTwoFallsToOneAfterSixtySeconds(int stars, int seconds, int left)
	{
		Play();
		// The health is raised so that police fire during the long waits cannot bring it to zero.
		PlayerScript.currentHealth = 100000;
		Crime(stars);
		Scene.Run("wait " + seconds);
		// For (2, 59) the level stays at 2; for (2, 61) it drops to 1; for (3, 61) level 3 does
		// not drop. The expected row is `left` Y letters padded with G to five, so left 1 reads
		// "YGGGG".
		Assert.Equal((left, new string('Y', left).PadRight(5, 'G')), (PlayerScript._CurrentStar, Stars()));
	}

	[Theory]
	[InlineData(2, 30f, false)]
	[InlineData(2, 12f, true)]
	[InlineData(3, 30f, true)]
	public void APoliceCarStopsNearerAtTwoStarsThanAtThreeLetsItsOfficersOutAndTakesThemBackPastAHundred(int stars, float playerX, bool stops)
	{
		Play();
		// At two stars with the player at x 30, the car does not stop and passes on to Road2; at x
		// 12 it stops. At three stars, x 30 is near enough to stop.
		Player.position = new Vector3(playerX, 0, 50);
		CarScript police = Get<CarScript>("PoliceCar");
		police.SetCarOnRoadLine(Get<RoadLineScript>("Road1"), null);
		Crime(stars);
		Assert.Equal(stops, Scene.RunUntil(() => On("Officer2"), 11));
		if (!stops)
		{
			Assert.Equal("Road2", police.currentRoadLine.name);
			return;
		}
		// The stopping distance is under 15 at two stars and under 35 at three.
		Assert.True(Dist(police) < (stars > 2 ? 35 : 15));
		// Moving the player 110 along z puts him more than a hundred away. Within one second the
		// officers must be back in and the car moving again.
		Player.position += new Vector3(0, 0, 110);
		Vector3 stopped = police.transform.position;
		Scene.Run("wait 1");
		Assert.False(On("Officer1") || On("Officer2"));
		Assert.NotEqual(stopped, police.transform.position);
	}

	[Fact]
	public void FiveStarsBringTheOtherPoliceCarsSevenSecondsApartAndTheHelicopter()
	{
		Play();
		PlayerScript.currentHealth = 100000;
		Assert.False(On("Helicopter"));
		Crime(5);
		Scene.Run("wait 1");
		Assert.True(On("PoliceCarFirst") && On("PoliceCarExtra1") && On("Helicopter"));
		// The first helicopter message must be the visible hint.
		Assert.Equal(TalkigsScript.HelicopterMessage[0], Get<Text>("HelpMessage").text);
		// The second extra car is still off six seconds after the crime and is on, in its shooting
		// zone, at eight.
		Scene.Run("wait 5");
		Assert.False(On("PoliceCarExtra2"));
		Scene.Run("wait 2");
		Assert.True(On("PoliceCarExtra2") && Get<CarScript>("PoliceCarExtra2").isInShootingZone);
	}

	[Fact]
	public void TheHelicopterHintGoesAwayAfterTwelveSeconds()
	{
		Play();
		PlayerScript.currentHealth = 100000;
		Crime(5);
		// Thirteen seconds is just past the twelve in the test name.
		Scene.Run("wait 13");
		Assert.False(On("HelpMessage"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AShotHitsAPasserbyWhileAPolicemanIsInView()
	{
		Play();
		Put("Walker", 30, 58);
		// The Policeman stands six units to the side of the Walker, within view of the shot.
		Put("Policeman", 36, 62);
		ShootWithPistol();
		Assert.True(Get<WalkinPersonScript>("Walker").isDead);
		Assert.Equal(3, PlayerScript._CurrentStar);
	}

	// ---- car traffic

	[Fact]
	public void CarsComeNearThePlayerDriveTheirLaneTakeTheNextOverTheCrossroadAndLeaveOutOfView()
	{
		// The pools are left running here, so cars come out on their own.
		Play(false);
		// The player is turned to face 180 degrees, toward negative z.
		Player.rotation = Quaternion.Euler(0, 180, 0);
		// GetComponentsInChildren skips inactive children, so this lists only the cars that are
		// out.
		CarScript[] Out() => Scene.Find("Cars").GetComponentsInChildren<CarScript>();
		Assert.True(Scene.RunUntil(() => Out().Length > 0, 5));
		CarScript car = Out()[0];
		RoadLineScript road1 = Get<RoadLineScript>("Road1");
		// The first car out starts on Road4, within 80 of the player.
		Assert.Equal("Road4", car.currentRoadLine.name);
		Assert.True(Dist(car) <= 80);
		// On reaching Road1, the car must be in CrossRoadBusy with its _ID stored as the holder.
		// It must then release the crossroad within five seconds, with its high mesh still
		// showing.
		Assert.True(Scene.RunUntil(() => car.currentRoadLine == road1, 12));
		Assert.Contains(road1, CarScript.CrossRoadBusy);
		Assert.Equal(car._ID, road1.carIDOnCrossRoad);
		Assert.True(Scene.RunUntil(() => !CarScript.CrossRoadBusy.Any(r => r.carIDOnCrossRoad == car._ID), 5));
		Assert.True(car.currentPoint > 0 && car.highPolyMesh.activeSelf);
		Assert.True(Scene.RunUntil(() => !car.gameObject.activeSelf, 12));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Theory]
	[InlineData(0, 0, 3)]
	[InlineData(2, 0, 2)]
	[InlineData(3, 0, 1)]
	[InlineData(0, 4, 1)]
	[InlineData(0, 5, 0)]
	public void TheCarQuotaFallsWithPeopleOutAndStars(int people, int stars, int cars)
	{
		Play();
		// Only car traffic is switched back on, so the people placed below are not moved by the
		// people pool.
		Get<TrafficController>("Traffic").enabled = true;
		string[] names = { "Walker", "Fighter", "Knifeman" };
		for (int i = 0; i < people; i++)
			Put(names[i], 25 + 5 * i, 58);
		PlayerScript._CurrentStar = stars;
		Scene.Run("wait 3.5");
		// No people and no stars give 3 cars; two people give 2; three people give 1. Four stars
		// give 1; five stars give none.
		Assert.Equal(cars, TrafficController.QuantityCars);
	}

	[Theory]
	[InlineData("Road1", "Road2", 24f, 0, 0, true)]
	[InlineData("Road1", "Road2", 26f, 0, 0, false)]
	[InlineData("Walk1", "Walk2", 19f, 0, 0, true)]
	[InlineData("Walk1", "Walk2", 21f, 0, 0, false)]
	[InlineData("Road1", "Road2", 14f, 0, 1, false)]
	[InlineData("Road1", "Road2", 14f, 2, 3, false)]
	[InlineData("Road1", "Road2", 14f, 0, 2, true)]
	public void ALaneLinksToOneStartingNearItsEndWhenTheirDirectionsMayMeet(string from, string to, float gap, int fromDir, int toDir, bool linked)
	{
		Scene.Start();
		RoadLineScript a = Get<RoadLineScript>(from), b = Get<RoadLineScript>(to);
		// Places the first point of b `gap` units past a's last point along z.
		b.pointList[0].position = a.pointList[a.pointList.Length - 1].position + new Vector3(0, 0, gap);
		(a._DirectionMoving, b._DirectionMoving) = (fromDir, toDir);
		Scene.Run("send GameController SwitchToGameMain", "wait 3.5");
		// Road lanes link at a gap of 24 but not 26; walkways link at 19 but not 21. Directions
		// 0→1 and 2→3 never link, while 0→2 does. A link is always expected on both lists at once.
		Assert.Equal((linked, linked), (a.finishRoadLineList.Contains(b), b.startRoadLineList.Contains(a)));
	}

	[Theory]
	[InlineData(-1f, 0, true)]
	[InlineData(0f, 0, false)]
	[InlineData(1f, 0, false)]
	[InlineData(1f, 180, true)]
	public void APointIsBehindThePlayerWhenItLiesBackOfWhereHeFaces(float ahead, float turn, bool behind)
	{
		Scene.Start();
		Player.rotation = Quaternion.Euler(0, turn, 0);
		Transform point = Scene.Find("TargetRadarPoint").transform;
		// The point lies 20 to the side, with `ahead` along z. Facing 0°, −1 is behind and 0 or 1
		// is not, so a point exactly level counts as not behind. Turned 180°, +1 is behind.
		point.position = Player.position + new Vector3(20, 0, ahead);
		Assert.Equal(behind, TrafficController.IsBehindPoint(point, Player));
	}

	[Fact]
	public void ACarWaitsWhileAnotherHoldsTheCrossroadAndGoesWhenItIsReleased()
	{
		Play();
		RoadLineScript road4 = Get<RoadLineScript>("Road4"), road1 = Get<RoadLineScript>("Road1");
		CarScript first = Get<CarScript>("Car1"), second = Get<CarScript>("Car2");
		first.SetCarOnRoadLine(road4, null);
		Scene.Run("wait 2");
		// The second car enters the same lane two seconds after the first, so it reaches Road1
		// while the first still holds the crossroad.
		second.SetCarOnRoadLine(road4, null);
		Assert.True(Scene.RunUntil(() => second.currentRoadLine == road1, 12));
		Assert.Equal(first._ID, road1.carIDOnCrossRoad);
		Vector3 waiting = second.transform.position;
		Scene.Run("wait 0.5");
		// Not moving for half a second shows that the second car is waiting.
		Assert.Equal(waiting, second.transform.position);
		// After GoOutCrossRoad is called through the second car, IsCrossRoadBusy reports true for
		// it and false for the first. The crossroad then passes to the second car's id, with a
		// single entry left in CrossRoadBusy.
		second.GoOutCrossRoad(road1);
		Assert.True(second.IsCrossRoadBusy(road1));
		Assert.False(first.IsCrossRoadBusy(road1));
		Assert.True(Scene.RunUntil(() => road1.carIDOnCrossRoad == second._ID, 5));
		Assert.Single(CarScript.CrossRoadBusy);
		Scene.Run("wait 0.5");
		Assert.NotEqual(waiting, second.transform.position);
	}

	[Fact]
	public void MarkedPointsSlowACarDownAndSpeedItBackUp()
	{
		Play();
		Get<WayPointCarScript>("Road1_P1")._IsLowSpeedBeforeAction = true;
		Get<WayPointCarScript>("Road1_P3")._IsUpSpeed = true;
		GameObject fast = Scene.Find("PoliceCarFirst");
		NavMeshAgent nav = fast.GetComponent<NavMeshAgent>();
		// A speed of 16 is set before activation. The 0.1-second wait lets the car start before it
		// is put on Road1.
		nav.speed = 16;
		fast.SetActive(true);
		Scene.Run("wait 0.1");
		CarScript car = fast.GetComponent<CarScript>();
		car.SetCarOnRoadLine(Get<RoadLineScript>("Road1"), null);
		// When currentPoint reaches 2 and 3, the speed is 10, after the point marked at index 1.
		// At 4 it is back to the 16 set here, after the point marked at index 3.
		foreach ((int point, float speed) in new[] { (2, 10f), (3, 10f), (4, 16f) })
		{
			Assert.True(Scene.RunUntil(() => car.currentPoint == point, 5));
			Assert.Equal(speed, nav.speed);
		}
	}

	[Fact]
	public void CarsStopAfterBumpingThePlayerOrAnotherCarAndDriveOnWhenHeLeaves()
	{
		Play();
		// The player stands in the cars' way at (50, 0, 0).
		Player.position = new Vector3(50, 0, 0);
		RoadLineScript road4 = Get<RoadLineScript>("Road4");
		CarScript first = Get<CarScript>("Car1"), second = Get<CarScript>("PoliceCar");
		first.SetCarOnRoadLine(road4, null);
		Scene.Run("wait 2");
		second.SetCarOnRoadLine(road4, null);
		Scene.Run("wait 4");
		Vector3 a = first.transform.position, b = second.transform.position;
		Scene.Run("wait 1");
		// Unchanged positions over one second show that both cars have stopped.
		Assert.Equal((a, b), (first.transform.position, second.transform.position));
		Player.position = new Vector3(30, 0, 20);
		Scene.Run("wait 6");
		// Six seconds after the player steps aside, the speeds are 10 and 5, and both cars have
		// moved on toward lower x.
		Assert.Equal((10f, 5f), (first.GetComponent<NavMeshAgent>().speed, second.GetComponent<NavMeshAgent>().speed));
		Assert.True(first.transform.position.x < a.x - 10 && second.transform.position.x < b.x);
	}

	[Theory]
	[InlineData(44f, true, false)]
	[InlineData(46f, false, true)]
	[InlineData(81f, false, false)]
	public void ACarShowsItsHighMeshNearItsLowMeshFartherAndNoneBeyondEighty(float distance, bool high, bool low)
	{
		Play();
		// The car is put `distance` ahead of the player at z 50. At 44 the high mesh shows, at 46
		// the low mesh, and at 81 neither.
		CarScript car = Put("Car3", 30, 50 + distance).GetComponent<CarScript>();
		Scene.Run("wait 1");
		Assert.Equal((high, low), (car.highPolyMesh.activeSelf, car.lowPolyMesh.activeSelf));
	}

	[Fact]
	public void PistolShotsDamageACarAndChangeItsMesh()
	{
		Play();
		CarScript car = Put("Car3", 30, 62).GetComponent<CarScript>();
		ShootWithPistol();
		// Each pistol hit takes 15: 85 after the first shot and 70 after the second. At 70 the
		// first damaged mesh replaces the plain one, both in the nav and the drive form.
		Assert.Equal(85, car.currentCarHealth);
		Scene.Run("send MainPlayer ShootPistol", "wait 1");
		Assert.Equal(70, car.currentCarHealth);
		Assert.True(car.carMesh1Nav.activeSelf && car.carMesh1Drive.activeSelf && !car.carMeshNav.activeSelf);
	}

	[Theory]
	[InlineData(25, 0, false)]
	[InlineData(26, 1, false)]
	[InlineData(65, 1, false)]
	[InlineData(66, 2, false)]
	[InlineData(100, 0, true)]
	public void DamageShowsTheFirstDamagedMeshBelow75TheSecondBelow35AndFireAtZero(int damage, int mesh, bool fire)
	{
		Play();
		CarScript car = Put("Car3", 30, 62).GetComponent<CarScript>();
		Scene.Run("wait 0.5");
		car.SetDamage(damage);
		GameObject[] meshes = { car.carMeshNav, car.carMesh1Nav, car.carMesh2Nav };
		// Exactly one of the three nav meshes must be active, and its index must be `mesh`.
		Assert.Equal(new[] { mesh }, Enumerable.Range(0, 3).Where(i => meshes[i].activeSelf));
		// Damage of 25 keeps mesh 0 and 26 shows mesh 1. Damage of 65 keeps mesh 1 and 66 shows
		// mesh 2. Damage of 100 shows mesh 0 again with the fire object.
		Assert.Equal(fire, car.carFireNav.activeSelf);
	}

	[Fact]
	public void ACarPutOnAShorterLaneOutOfReachStartsAtItsLastPoint()
	{
		Play();
		CarScript car = Get<CarScript>("Car1");
		car.currentPoint = 4;
		Player.position = new Vector3(30, 0, 400);
		car.SetCarOnRoadLine(Get<RoadLineScript>("Walk1"), null);
		// With the player 400 away, the car's point 4 is out of range on Walk1, so it starts at
		// index 2, Walk1's last point.
		Assert.Equal(2, car.currentPoint);
	}

	// ---- pedestrians

	[Fact]
	public void PeopleComeOntoTheWalkwaysAndWalkAndAKilledOneDropsLootAndComesBack()
	{
		Play(false);
		WalkinPersonScript walker = Get<WalkinPersonScript>("Walker");
		// People come out slowly, so the test allows up to 30 seconds for the Walker to appear.
		Assert.True(Scene.RunUntil(() => walker.gameObject.activeSelf, 30));
		WalkinPersonScript[] peopleOut = Scene.Find("People").GetComponentsInChildren<WalkinPersonScript>();
		Assert.InRange(peopleOut.Length, 1, TrafficPeopleController.QuantityPeopleMax);
		// Every person out must be on a walkway, meaning their first lane's name starts with
		// "Walk".
		Assert.All(peopleOut, p => Assert.StartsWith("Walk", p.lineList[0].name));
		Vector3 was = walker.transform.position;
		Scene.Run("wait 1");
		Assert.NotEqual(was, walker.transform.position);
		// One unit ahead of the player is within jab reach. Three jabs a second apart kill the
		// Walker.
		Put("Walker", 30, 51);
		for (int i = 0; i < 3; i++)
			Scene.Run("send MainPlayer StartJabAnimation", "wait 1");
		Assert.True(walker.isDead);
		// A killing gives one star, and currentBullets goes from Arm's 120 to 140, so the loot
		// adds 20 rounds.
		Assert.Equal((1, "YGGGG", 140), (PlayerScript._CurrentStar, Stars(), PlayerScript.currentBullets));
		Assert.Equal(0, EngineHost.ExceptionCount);
		// Within 22 seconds the Walker is alive again in state 1 with health back at 100.
		Assert.True(Scene.RunUntil(() => !walker.isDead && walker.CurrentState == 1, 22));
		Assert.Equal(100, walker.currentHealth);
	}

	[Theory]
	[InlineData(2, 5)]
	[InlineData(3, 2)]
	[InlineData(4, 2)]
	[InlineData(5, 0)]
	public void ThePeopleCapFallsWithStars(int stars, int cap)
	{
		Play(false);
		PlayerScript._CurrentStar = stars;
		Scene.Run("wait 3.5");
		// Two stars allow 5 people, three or four allow 2, and five allow none.
		Assert.Equal(cap, TrafficPeopleController.QuantityPeopleMax);
	}

	[Theory]
	[InlineData("Walker", 5f, true)]
	[InlineData("Walker", 20f, false)]
	[InlineData("Gunman", 8f, true)]
	[InlineData("Knifeman", 7f, true)]
	public void AfterACrimeTheUnarmedNearbyFleeAndTheArmedDrawAndAttack(string name, float distance, bool reacts)
	{
		Play();
		WalkinPersonScript person = Put(name, 30, 50 + distance).GetComponent<WalkinPersonScript>();
		Scene.Run("wait 0.2");
		Crime(1);
		Scene.Run("wait 0.5");
		// The Walker flees at 5 units but not at 20; the Gunman reacts at 8 and the Knifeman at 7.
		Assert.Equal(reacts, person._IsRunAway);
		if (name == "Walker" && reacts)
			Assert.Equal(Scene.Find("Walk1_P2").transform.position, person.GetComponent<NavMeshAgent>().destination);
		if (name != "Walker")
			Assert.True((person.pistol ?? person.knife).activeSelf);
		Scene.Run("wait 3");
		// Three seconds later, only the armed people have hurt the player.
		Assert.Equal(name != "Walker", PlayerScript.currentHealth < 100);
	}

	[Theory]
	[InlineData(105, 0f, 18f, false)]
	[InlineData(105, 0f, 22f, true)]
	[InlineData(105, 40f, 2f, true)]
	[InlineData(400, 40f, 22f, false)]
	[InlineData(400, 85f, 2f, true)]
	public void TheDeadComeBackAfterTwentySecondsOrOnceThePlayerIsFar(int damage, float away, float seconds, bool back)
	{
		Play();
		WalkinPersonScript gunman = Put("Gunman", 30, 70).GetComponent<WalkinPersonScript>();
		Scene.Run("wait 0.2");
		// The player has not touched the gunman, so any star change stays out of this test.
		gunman.AccidentByCar(damage, Vector3.zero);
		Assert.True(Scene.RunUntil(() => gunman.CurrentState == 7, 6));
		// Death drops loot: the pistol to take and the magazine are shown, and the held pistol is
		// hidden.
		Assert.True(gunman.pistolForTake.activeSelf && gunman.bulletMag.activeSelf && !gunman.pistol.activeSelf);
		Player.position += new Vector3(0, 0, -away);
		Scene.Run("wait " + seconds);
		// At 105 damage and near, the gunman is not back at 18 seconds but is at 22. Moving 40
		// away brings him back within 2 seconds. At 400 damage, 40 away is not enough even after
		// 22 seconds, but 85 away is.
		Assert.Equal(back, !gunman.isDead && gunman.CurrentState == 1);
		Assert.Equal(back, gunman.pistol.activeSelf && !gunman.pistolForTake.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ADeadPasserbyWithoutBloodComesBackOrIsPutAwayWhole(bool putAway)
	{
		// Scene 0 again, with the Walker built without blood particles, as a person may be.
		Scene.Start();
		// Scene 0 is re-registered so its builder destroys the Walker's ParticleSystem. It is then
		// loaded and given one frame, replacing the scene Start built.
		EngineHost.RegisterScene(0, () => { SceneZero.Build(); Object.Destroy(Scene.Find("Walker").GetComponentInChildren<ParticleSystem>()); });
		EngineHost.LoadScene(0);
		EngineHost.Frame();
		Scene.Run("send GameController SwitchToGameMain", "wait 3.5");
		Get<TrafficController>("Traffic").enabled = Get<TrafficPeopleController>("Traffic").enabled = false;
		WalkinPersonScript walker = Put("Walker", 30, 70).GetComponent<WalkinPersonScript>();
		Scene.Run("wait 0.2");
		walker.AccidentByCar(105, Vector3.zero);
		Assert.True(Scene.RunUntil(() => walker.CurrentState == 7, 6));
		// Deactivating the Walker or waiting 22 seconds must both restore it: not dead, state 1,
		// health 100.
		if (putAway)
			walker.gameObject.SetActive(false);
		else
			Scene.Run("wait 22");
		Assert.Equal((false, 1, 100), (walker.isDead, walker.CurrentState, walker.currentHealth));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AWalkerFleeingBackOntoTheLaneBeforeWalksOnAlongIt()
	{
		Play();
		// Facing away from Walk1's end, so the Walker flees to the start of Walk4, which leads into Walk1.
		Player.rotation = Quaternion.Euler(0, 180, 0);
		WalkinPersonScript walker = Put("Walker", 25, 45).GetComponent<WalkinPersonScript>();
		Scene.Run("wait 0.2");
		Crime(1);
		Scene.Run("wait 0.5");
		NavMeshAgent nav = walker.GetComponent<NavMeshAgent>();
		// The flight first heads for Walk4's first point and later continues to its next one.
		Assert.Equal(Scene.Find("Walk4_P0").transform.position, nav.destination);
		Assert.True(Scene.RunUntil(() => nav.destination == Scene.Find("Walk4_P1").transform.position, 30));
	}

	[Fact]
	public void LootStaysOnTheGroundWhileThePlayerAimsFromAfar()
	{
		Play();
		WalkinPersonScript gunman = Put("Gunman", 30, 64).GetComponent<WalkinPersonScript>();
		Scene.Run("wait 0.2");
		gunman.AccidentByCar(105, Vector3.zero);
		Assert.True(Scene.RunUntil(() => gunman.isDead, 6));
		int ammo = PlayerScript.currentBullets;
		// Aiming from 14 units away must leave the loot in place and the ammo unchanged.
		Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "wait 1");
		Assert.True(gunman.bulletMag.activeSelf && gunman.pistolForTake.activeSelf);
		Assert.Equal(ammo, PlayerScript.currentBullets);
	}

	[Fact]
	public void AHitPolicemanBecomesAnArmedPoliceWalkerAndShoots()
	{
		Play();
		// Standing 1.2 ahead, the Policeman is within jab reach.
		GameObject cop = Put("Policeman", 30, 51.2f);
		Scene.Run("wait 0.2", "send MainPlayer StartJabAnimation", "wait 0.3");
		// Three tenths of a second after the jab, PoliceWalkScript must be on and
		// WalkinPersonScript off.
		Assert.Equal((true, false), (cop.GetComponent<PoliceWalkScript>().enabled, cop.GetComponent<WalkinPersonScript>().enabled));
		Assert.True(Scene.RunUntil(() => PlayerScript.currentHealth < 100, 3));
		// Its shot takes health from 100 to 80, the same as an officer's.
		Assert.Equal(80, PlayerScript.currentHealth);
	}
}
