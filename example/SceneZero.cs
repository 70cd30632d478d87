// Scene 0 built in code, as the engine would load it from the scene file: objects, names, tags,
// components in order and inspector fields (see shared/SCENE.md). Meshes, icons and effects are
// empty placeholder objects. No game logic here: only objects and fields.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 from small helpers that create named GameObjects with local positions, tags,
/// activity and components. Build is the entry point Host registers with EngineHost. It creates the
/// canvases first, then the HUD wired into PlayerScript, the player's body, the lanes, the pooled
/// cars and people, the traffic controllers, the mission markers, and finally the controller's
/// fields. Names carry meaning, because Host.Find and the scene's scripts look objects up by name
/// or child index. Component order follows the order of the AddComponent calls, so indexed audio
/// sources depend on it. Zombie must be set before Build runs.
/// </summary>
public static class SceneZero
{
	/// <summary>Builds the zombie variant (GameControllerScript._zomb set).</summary>
	public static bool Zombie;

	/// <summary>
	/// The parent is assigned before localPosition, so the coordinates are relative to that parent,
	/// or world coordinates when there is none. SetActive comes last, so an object created inactive
	/// still gets its transform and tag.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null)
		{
			go.tag = tag;
		}
		go.SetActive(active);
		return go;
	}

	static void Audio(GameObject go, int count)
	{
		// AudioSources are added in sequence, so a script indexing GetComponents<AudioSource>()
		// sees them in this order.
		for (int i = 0; i < count; i++)
		{
			go.AddComponent<AudioSource>();
		}
	}

	static Text Label(GameObject parent, string name, string text = "")
	{
		// The default text is empty, and Host.Show hides empty texts until a script fills them.
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Icon(GameObject parent, string name, string tag = null)
	{
		GameObject icon = Obj(name, parent, 0, 0, 0, tag);
		// A new Image keeps its default full fill, so Show lists it only once a script lowers
		// fillAmount.
		icon.AddComponent<Image>();
		return icon;
	}

	static GameObject Mesh(string name, GameObject parent, bool active = true)
	{
		GameObject mesh = Obj(name, parent, 0, 0, 0, null, active);
		mesh.AddComponent<MeshRenderer>();
		return mesh;
	}

	static T Trigger<T>(GameObject go) where T : Collider
	{
		T collider = go.AddComponent<T>();
		collider.isTrigger = true;
		return collider;
	}

	static GameObject Canvas(string name)
	{
		GameObject canvas = Obj(name, null);
		canvas.AddComponent<Canvas>();
		return canvas;
	}

	/// <summary>
	/// The out parameters hand the three labels back, so the caller can wire them into whichever
	/// language script it attaches.
	/// </summary>
	static GameObject YesNo(string name, out Text question, out Text yes, out Text no)
	{
		GameObject canvas = Canvas(name);
		question = Label(canvas, "Question");
		yes = Label(canvas, "Yes");
		no = Label(canvas, "No");
		return canvas;
	}

	/// <summary>A lane of road or walkway: a RoadLineScript whose children are its waypoints.</summary>
	static RoadLineScript Lane(GameObject parent, string name, bool mainRoad, params Vector3[] points)
	{
		GameObject lane = Obj(name, parent);
		for (int i = 0; i < points.Length; i++)
		{
			// Waypoints are children in argument order, named Lane_P0, Lane_P1 and so on, each
			// tagged WayPoint. Each has a trigger sphere of radius 1 and a WayPointCarScript.
			GameObject point = Obj(name + "_P" + i, lane, points[i].x, points[i].y, points[i].z, "WayPoint");
			Trigger<SphereCollider>(point).radius = 1f;
			point.AddComponent<WayPointCarScript>();
		}
		// RoadLineScript is added only after all its waypoint children exist.
		RoadLineScript line = lane.AddComponent<RoadLineScript>();
		line._IsMainRoad = mainRoad;
		return line;
	}

	static Vector3 V(float x, float z)
	{
		return new Vector3(x, 0, z);
	}

	public static void Build()
	{
		// The player starts at (30, 0, 50), the same spot as PlayerFake, StartPoint and
		// TalkReturnPoint.
		GameObject player = Obj("MainPlayer", null, 30, 0, 50, "Player");
		GameObject city = Obj("City", null);
		GameObject gameController = Obj("GameController", null);

		// ---- canvases
		GameObject canvasMenu = Canvas("CanvasMenu");
		LangMainMenuScript mainMenu = canvasMenu.AddComponent<LangMainMenuScript>();
		mainMenu.playText = Label(canvasMenu, "Play");
		mainMenu.optionsText = Label(canvasMenu, "Options");
		mainMenu.shopText = Label(canvasMenu, "Shop");
		mainMenu.mapText = Label(canvasMenu, "Map");
		mainMenu.exitText = Label(canvasMenu, "Exit");

		GameObject canvasOptions = Canvas("CanvasOptions");
		LangOptionsMenuScript options = canvasOptions.AddComponent<LangOptionsMenuScript>();
		options.titleText = Label(canvasOptions, "Title");
		options.languageText = Label(canvasOptions, "Language");
		options.deleteGameText = Label(canvasOptions, "DeleteGame");
		options.backText = Label(canvasOptions, "Back");

		GameObject canvasOptionsLang = Canvas("CanvasOptionsLang");
		LangSelectMenuScript select = canvasOptionsLang.AddComponent<LangSelectMenuScript>();
		select.titleText = Label(canvasOptionsLang, "Title");
		// These three labels have fixed text and no script field, so Show always prints them while
		// this canvas is active.
		Label(canvasOptionsLang, "English", "English");
		Label(canvasOptionsLang, "Russian", "Русский");
		Label(canvasOptionsLang, "Spanish", "Español");
		select.backText = Label(canvasOptionsLang, "Back");

		GameObject canvasShop = Canvas("CanvasShop");
		LangShopMenuScript shop = canvasShop.AddComponent<LangShopMenuScript>();
		shop.titleText = Label(canvasShop, "Title");
		shop.backText = Label(canvasShop, "Back");

		GameObject canvasMap = Canvas("CanvasMap");
		LangMapMenuScript map = canvasMap.AddComponent<LangMapMenuScript>();
		map.titleText = Label(canvasMap, "Title");
		map.backText = Label(canvasMap, "Back");

		Text question, yes, no;
		// The same three variables are reused for all four dialogs. Each assignment line must
		// therefore follow its own YesNo call, before the next call overwrites them.
		GameObject canvasYesNo = YesNo("CanvasYesNo", out question, out yes, out no);
		LangYesNoMenuScript yesNo = canvasYesNo.AddComponent<LangYesNoMenuScript>();
		yesNo.questionText = question; yesNo.yesText = yes; yesNo.noText = no;
		GameObject canvasHospital = YesNo("CanvasHospitalYesNo", out question, out yes, out no);
		LangHospitalYesNoScript hospital = canvasHospital.AddComponent<LangHospitalYesNoScript>();
		hospital.questionText = question; hospital.yesText = yes; hospital.noText = no;
		GameObject canvasPizza = YesNo("CanvasPizzaYesNo", out question, out yes, out no);
		LangPizzaYesNoScript pizza = canvasPizza.AddComponent<LangPizzaYesNoScript>();
		pizza.questionText = question; pizza.yesText = yes; pizza.noText = no;
		GameObject canvasGas = YesNo("CanvasGasStationYesNo", out question, out yes, out no);
		LangGasStationYesNoScript gas = canvasGas.AddComponent<LangGasStationYesNoScript>();
		gas.questionText = question; gas.yesText = yes; gas.noText = no;

		GameObject canvasMessage = Canvas("CanvasMessage");
		Label(canvasMessage, "Text_1");
		Label(canvasMessage, "Text_2");
		GameObject canvasGameOver = Canvas("CanvasGameOver");
		Label(canvasGameOver, "GameOver", "Game over");

		// ---- the game HUD
		GameObject canvasGame = Canvas("CanvasGame");
		// This RectTransform is later stored as ps.gameCanvas.
		RectTransform gameRect = canvasGame.AddComponent<RectTransform>();
		gameRect.sizeDelta = new Vector2(1600, 900);
		PlayerScript ps = player.AddComponent<PlayerScript>();
		ps.healthSlider = Obj("Health", canvasGame).AddComponent<Slider>();
		ps.currentMoneyText = Label(canvasGame, "Money");
		ps.currentTimeText = Label(canvasGame, "Clock");
		ps.missionInfo = Label(canvasGame, "Mission");
		ps.bulletText = Label(canvasGame, "Ammo");
		ps.sliderRun = Icon(canvasGame, "Stamina").GetComponent<Image>();
		ps.stars = Obj("Stars", canvasGame);
		// Creates Star1 to Star5 as Image children of Stars.
		for (int i = 1; i <= 5; i++)
		{
			Icon(ps.stars, "Star" + i);
		}
		ps.canvasControl = Obj("ControlImages", canvasGame);
		// The tags group the control images: CarControl for driving buttons and PersonControl for
		// on-foot ones.
		Icon(ps.canvasControl, "Gas", "CarControl");
		Icon(ps.canvasControl, "Brake", "CarControl");
		Icon(ps.canvasControl, "Jump", "PersonControl");
		ps.iconHand = Icon(canvasGame, "IconHand");
		ps.iconPistol = Icon(canvasGame, "IconPistol");
		ps.iconBat = Icon(canvasGame, "IconBat");
		ps.iconRifle = Icon(canvasGame, "IconRifle");
		ps.iconMachinGun = Icon(canvasGame, "IconMachineGun");
		ps.iconCar = Icon(canvasGame, "IconCar");
		ps.iconStrike = Icon(canvasGame, "IconStrike");
		ps.iconKick = Icon(canvasGame, "IconKick");
		ps.iconShoot = Icon(canvasGame, "IconShoot");
		ps.pistolAim = Icon(canvasGame, "PistolAim");
		ps.pistolAim.AddComponent<RectTransform>();
		ps.textImageMessageHelp = Label(canvasGame, "HelpMessage").gameObject;
		ps._CarFuelSlider = Obj("Fuel", canvasGame);
		ps._CarFuelSlider.AddComponent<Slider>();
		ps.carSppedText = Label(canvasGame, "CarSpeed").gameObject;
		ps.touchPadStrikeScript = Obj("TouchPadStrike", canvasGame);
		ps.touchPadShootScript = Obj("TouchPadShoot", canvasGame);
		GameObject controls = Obj("Controls", canvasGame);
		ps.joystickScript = Obj("JoystickWalk", controls).AddComponent<ETCJoystick>();
		ps.joystickScript.tmSpeed = 6f;
		ps.joystickScript.isTurnAndMove = true;
		// Movement on the walk stick is delivered through PlayerScript.MovingByJoyStick.
		ps.joystickScript.onMove.AddListener(ps.MovingByJoyStick);
		ps.joystickShootScript = Obj("JoystickShoot", controls).AddComponent<ETCJoystick>();
		ps.joystickShootScript.tmSpeed = 6f;
		ps.joystickShootScript.isTurnAndMove = true;
		// Both axes of the shoot stick act directly on the player's transform.
		ps.joystickShootScript.axisX.directTransform = player.transform;
		ps.joystickShootScript.axisY.directTransform = player.transform;
		ps.joystickCarScript = Obj("JoystickCar", controls).AddComponent<ETCJoystick>();
		// These settings apply to all three sticks, including the car stick, which gets no other
		// settings of its own.
		foreach (ETCJoystick joystick in controls.GetComponentsInChildren<ETCJoystick>())
		{
			joystick.followDistance = 7f;
			joystick.followHeight = 3f;
			joystick.enableWallDetection = true;
		}
		ps.gameCanvas = gameRect;

		// ---- the player
		player.AddComponent<RadarCarScript>();
		Rigidbody playerBody = player.AddComponent<Rigidbody>();
		playerBody.mass = 80f;
		playerBody.drag = 5f;
		// This trigger is a reach zone separate from the solid box and capsule. It has radius 0.8
		// and sits 0.8 in front of the player at height 1.
		SphereCollider jab = Trigger<SphereCollider>(player);
		jab.radius = 0.8f;
		jab.center = new Vector3(0, 1, 0.8f);
		BoxCollider body = player.AddComponent<BoxCollider>();
		body.size = new Vector3(0.5f, 1f, 0.3f);
		body.center = new Vector3(0, 1, 0);
		CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
		capsule.radius = 0.5f;
		capsule.height = 2f;
		capsule.center = new Vector3(0, 1, 0);
		// The player's NavMeshAgent is added but switched off.
		player.AddComponent<NavMeshAgent>().enabled = false;
		ps.animControll = player.AddComponent<Animator>();
		ps.animControll.states["Run"] = "running";
		ps.animControll.states["RunRifle"] = "rifle_run";
		// The player carries 16 AudioSources.
		Audio(player, 16);
		Obj("Radar", player, 0, 30, 0).AddComponent<RadarScript>();
		Obj("Blood", player, 0, 1.5f, 0).AddComponent<ParticleSystem>();
		Obj("Body", player).AddComponent<SkinnedMeshRenderer>();
		ps.bat = Obj("Bat", player, 0.3f, 1, 0.3f);
		ps.pistol = Obj("Pistol", player, 0.3f, 1.2f, 0.4f);
		ps.pistolMuzzle = Obj("PistolMuzzle", ps.pistol, 0, 0, 0.2f);
		ps.rifle = Obj("Rifle", player, 0.3f, 1.2f, 0.4f);
		ps.rifleMuzzle = Obj("RifleMuzzle", ps.rifle, 0, 0, 0.6f);
		ps.machineGun = Obj("MachineGun", player, 0.3f, 1.2f, 0.4f);
		ps.machineGunMuzzle = Obj("MachineGunMuzzle", ps.machineGun, 0, 0, 0.6f);
		// The shot: a body of its own reaching 30 units ahead, shown only while aiming or firing.
		ps.bullet = Obj("Bullet", player, 0, 1, 0, "BulletPlayer");
		SphereCollider shot = Trigger<SphereCollider>(ps.bullet);
		// With center z 16.5 and radius 15, the trigger spans from 1.5 to 31.5 units in front of
		// the bullet object.
		shot.radius = 15f;
		shot.center = new Vector3(0, 0, 16.5f);
		ps.bullet.AddComponent<Rigidbody>().isKinematic = true;
		ps.bulletPosition = Obj("BulletPosition", player, 0, 1.2f, 0.6f);
		ps.briefcase = Obj("Briefcase", player, 0.3f, 0.6f, 0);
		ps.cameraPoint = Obj("CameraPoint", player, 0, 2, 0).transform;
		// The camera starts 7 units behind the player and 5 up. This matches followDistance 7, and
		// the camera point's height of 2 plus followHeight 3.
		GameObject mainCamera = Obj("MainCamera", null, 30, 5, 43);
		mainCamera.transform.LookAt(ps.cameraPoint);
		ps.mainCamera = mainCamera.AddComponent<Camera>();
		ArrowDoorScript arrow = mainCamera.AddComponent<ArrowDoorScript>();
		ps.radarCarCamera = Obj("RadarCarCamera", player, 0, 40, 0);
		// The radar camera sits 40 above the player and looks straight down at it.
		ps.radarCarCamera.transform.LookAt(player.transform.position);
		ps.radarCarCamera.AddComponent<Camera>();
		ps.playerFakeTransform = Obj("PlayerFake", null, 30, 0, 50).transform;
		ps.canvasGameOver = canvasGameOver;
		ps.helicopter = Obj("Helicopter", city, 30, 40, 60);
		ps.gameControllerScript = gameController.AddComponent<GameControllerScript>();

		// ---- the city: a loop of four road lanes (Road1 the main road, making the crossroad at its
		// start) and a loop of four walkways around the start point
		GameObject roads = Obj("Roads", city);
		// Road1 runs along x = 0 from z 10 to 90, Road2 along z = 100, Road3 back down x = 100,
		// and Road4 along z = 0. Together they form a square loop with open corners.
		Lane(roads, "Road1", true, V(0, 10), V(0, 30), V(0, 50), V(0, 70), V(0, 90));
		Lane(roads, "Road2", false, V(10, 100), V(30, 100), V(50, 100), V(70, 100), V(90, 100));
		Lane(roads, "Road3", false, V(100, 90), V(100, 70), V(100, 50), V(100, 30), V(100, 10));
		Lane(roads, "Road4", false, V(90, 0), V(70, 0), V(50, 0), V(30, 0), V(10, 0));
		GameObject walkways = Obj("Walkways", city);
		// The walkways form a square from 15 to 45 in x and 35 to 65 in z, centred on the player's
		// start at (30, 50). Walk1 is kept because every pedestrian is placed on it.
		RoadLineScript walk1 = Lane(walkways, "Walk1", false, V(15, 37), V(15, 50), V(15, 63));
		Lane(walkways, "Walk2", false, V(17, 65), V(30, 65), V(43, 65));
		Lane(walkways, "Walk3", false, V(45, 63), V(45, 50), V(45, 37));
		Lane(walkways, "Walk4", false, V(43, 35), V(30, 35), V(17, 35));

		GameObject cars = Obj("Cars", city);
		ps.cars = cars;
		for (int i = 1; i <= 3; i++)
		{
			TrafficCar(cars, "Car" + i, ps.joystickCarScript, false, null);
		}
		GameObject officers = Obj("Officers", city);
		// The officers are built before their car, so they can be passed in as policeManInCar.
		TrafficCar(cars, "PoliceCar", ps.joystickCarScript, true, Officers(officers, "Officer", 2));
		// These extra police cars sit directly under City rather than Cars, so TrafficCar creates
		// no pair object for them. They get no joystick and are deactivated right after creation.
		ps.policeCarFirstAdditional = TrafficCar(city, "PoliceCarFirst", null, true, Officers(officers, "OfficerFirst", 2)).gameObject;
		ps.policeCarAdditional = new GameObject[] {
			TrafficCar(city, "PoliceCarExtra1", null, true, Officers(officers, "OfficerExtra1", 2)).gameObject,
			TrafficCar(city, "PoliceCarExtra2", null, true, Officers(officers, "OfficerExtra2", 2)).gameObject };
		ps.policeCarFirstAdditional.SetActive(false);
		foreach (GameObject extra in ps.policeCarAdditional)
		{
			extra.SetActive(false);
		}

		GameObject people = Obj("People", city);
		// Walker and Fighter are both kind 0, so each carries a bat to take; only Walker has
		// canFight turned off.
		Person(people, "Walker", walk1, 0).canFight = false;
		Person(people, "Fighter", walk1, 0);
		Person(people, "Policeman", walk1, 1).isPoliceMan = true;
		Person(people, "Gunman", walk1, 2);
		Person(people, "Knifeman", walk1, 3);

		GameObject traffic = Obj("Traffic", city);
		// The traffic controllers read the roads, walkways, car pool and people pool from these
		// containers.
		TrafficController trafficCars = traffic.AddComponent<TrafficController>();
		trafficCars.PlayerTransform = player.transform;
		trafficCars.playerScr = ps;
		trafficCars.roadLineParent = roads;
		trafficCars.carListParentConteiner = cars;
		trafficCars.peopleListParentConteiner = people;
		TrafficPeopleController trafficPeople = traffic.AddComponent<TrafficPeopleController>();
		trafficPeople.PlayerTransform = player.transform;
		trafficPeople.playerScr = ps;
		trafficPeople.walkLineParent = walkways;
		trafficPeople.peopleListParentConteiner = people;

		// ---- mission markers: way point n leads to WayPtn(n+1) and its door
		GameObject missions = Obj("Missions", city);
		Obj("TargetRadarPoint", missions, 60, 0, 60);
		Obj("WaypointTargetObject", missions, 35, 3, 45);
		GameObject carToken = Obj("CarRadarPoint", city);
		carToken.AddComponent<CameraCarTokenScript>();
		// This second pass runs once the car token exists. The car stick's camera looks at the
		// token, and the other two sticks look at the player's camera point.
		foreach (ETCJoystick joystick in controls.GetComponentsInChildren<ETCJoystick>())
		{
			joystick.cameraTransform = mainCamera.transform;
			joystick.cameraLookAt = joystick == ps.joystickCarScript ? carToken.transform : ps.cameraPoint;
		}
		GameObject[] doors = new GameObject[36];
		for (int i = 1; i <= doors.Length; i++)
		{
			// Integer division spreads the doors over a grid with a 12-unit step. For example, i =
			// 1 gives (32, 20), i = 6 gives (20, 32), and i = 36 gives (20, 92).
			float x = 20 + (i % 6) * 12, z = 20 + (i / 6) * 12;
			Obj("WayPtn" + i, missions, x, 0, z);
			doors[i - 1] = Mesh("ArrowFinalDoor" + i, missions);
			// The world position set here overrides Mesh's local origin and places each door 2
			// units past its WayPtn point, at height 1.
			doors[i - 1].transform.position = new Vector3(x, 1, z + 2);
			// ArrowImage is the door's only child, which is why index 0 below finds it.
			Mesh("ArrowImage" + i, doors[i - 1], 0, 3, 0);
		}
		// The arrow starts out pointing at the first door.
		arrow.targetFunalDoor = doors[0].GetComponent<Renderer>();
		arrow.targetArrowImage = doors[0].transform.GetChild(0).GetComponent<Renderer>();

		// ---- the game controller
		GameControllerScript gc = ps.gameControllerScript;
		gameController.AddComponent<TalkigsScript>();
		Audio(gameController, 4);
		// The first and fourth of the controller's four AudioSources loop.
		gameController.GetComponents<AudioSource>()[0].loop = true;
		gameController.GetComponents<AudioSource>()[3].loop = true;
		gc.player = player;
		gc.city = city;
		gc.cityMap = Obj("CityMap", null);
		gc.canvasGame = canvasGame;
		gc.canvasMenu = canvasMenu;
		gc.canvasMessage = canvasMessage;
		gc.canvasOptions = canvasOptions;
		gc.canvasOptionsLang = canvasOptionsLang;
		gc.canvasYesNo = canvasYesNo;
		gc.canvasGameOver = canvasGameOver;
		gc.canvasMap = canvasMap;
		gc.canvasHospitalYesNo = canvasHospital;
		gc.canvasPizzaYesNo = canvasPizza;
		gc.canvasGasStationYesNo = canvasGas;
		gc.canvasShop = canvasShop;
		gc.mainCamera = mainCamera;
		gc.mapCamera = Obj("MapCamera", null);
		gc.mapCamera.AddComponent<Camera>();
		gc.mapCurrentLocation = Obj("MapCurrentLocation", null);
		gc.mapAimLocation = Obj("MapAimLocation", null);
		gc.startPoint = Obj("StartPoint", null, 30, 0, 50).transform;
		gc._lDoors = doors;
		// _zomb is assigned only in the zombie variant; otherwise the field is left untouched.
		if (Zombie)
		{
			gc._zomb = Obj("Zombies", city);
		}
		// Every mission collider and mission car starts inactive under Missions.
		gc.missionBiteCollider = Obj("MissionBiteCollider", missions, 0, 0, 0, null, false);
		gc.missionCarCollider1 = Obj("MissionCarCollider1", missions, 0, 0, 0, null, false);
		gc.missionPistolCollider = Obj("MissionPistolCollider", missions, 0, 0, 0, null, false);
		gc.carMission1 = Obj("CarMission1", missions, 0, 0, 0, null, false);
		gc.missionPistolMarketCollider = Obj("MissionPistolMarketCollider", missions, 0, 0, 0, null, false);
		gc.missionCarCollider2 = Obj("MissionCarCollider2", missions, 0, 0, 0, null, false);
		gc.carMission2 = Obj("CarMission2", missions, 0, 0, 0, null, false);
		gc.missionPistolSuperMarketCollider = Obj("MissionPistolSuperMarketCollider", missions, 0, 0, 0, null, false);
		gc.missionHughJones = Obj("MissionHughJones", missions, 0, 0, 0, null, false);
		MissionHouse(city);
	}

	/// <summary>
	/// This overload places the mesh at a local offset after the parent has been set.
	/// </summary>
	static GameObject Mesh(string name, GameObject parent, float x, float y, float z)
	{
		GameObject mesh = Mesh(name, parent);
		mesh.transform.localPosition = new Vector3(x, y, z);
		return mesh;
	}

	/// <summary>Officers waiting to leave a police car, each armed with PoliceWalkScript.</summary>
	static GameObject[] Officers(GameObject parent, string name, int count)
	{
		GameObject[] list = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			// Officers are named name1 to nameN, tagged Enemy and created inactive, waiting for
			// their car to release them.
			list[i] = Obj(name + (i + 1), parent, 0, 0, 0, "Enemy", false);
			list[i].AddComponent<NavMeshAgent>().speed = 4f;
			list[i].AddComponent<Animator>();
			// Each officer has a trigger body 1.8 tall, centred at half that height.
			BoxCollider body = Trigger<BoxCollider>(list[i]);
			body.size = new Vector3(0.6f, 1.8f, 0.4f);
			body.center = new Vector3(0, 0.9f, 0);
			Mesh("Mesh", list[i]);
			PoliceOfficer(list[i]);
		}
		return list;
	}

	/// <summary>PoliceWalkScript with its gun: officer, gun, then the bullet it fires.</summary>
	static PoliceWalkScript PoliceOfficer(GameObject officer)
	{
		// Bullet is a child of Gun, which is a child of the officer. The bullet starts inactive
		// and is tagged BulletPolice.
		GameObject bullet = Obj("Bullet", Obj("Gun", officer, 0.3f, 1.2f, 0.4f), 0, 0, 0.2f, "BulletPolice", false);
		Trigger<SphereCollider>(bullet).radius = 0.3f;
		bullet.AddComponent<Rigidbody>().isKinematic = true;
		// PoliceWalkScript is added last, after the gun and bullet already exist.
		return officer.AddComponent<PoliceWalkScript>();
	}

	/// <summary>
	/// One pooled car under its own parent: the traffic car and, for a civil car, its drivable copy.
	/// Police cars carry officers instead and cannot be taken.
	/// </summary>
	static CarScript TrafficCar(GameObject container, string name, ETCJoystick carJoystick, bool police, GameObject[] officers)
	{
		// The pair is skipped only for a police car outside the Cars container. The police car
		// inside Cars still gets a "PoliceCarPair" parent, but no drivable copy.
		GameObject pair = police && container.name != "Cars" ? null : Obj(name + "Pair", container);
		// Every car starts at local (50, 0, -20) under its parent.
		GameObject car = Obj(name, pair != null ? pair : container, 50, 0, -20);
		car.layer = LayerMask.NameToLayer("Car");
		// The first child is the front seat point.
		float[,] seatXZ = { { 0, 3 }, { -1.5f, 1.5f }, { -1.5f, 0.5f }, { -1.2f, 0 }, { -1.5f, -2 } };
		for (int i = 0; i < seatXZ.GetLength(0); i++)
		{
			// This creates five seats, Seat0 to Seat4, tagged WayPointToSeat; Seat0 is 3 units
			// ahead of the car's origin.
			Obj("Seat" + i, car, seatXZ[i, 0], 0, seatXZ[i, 1], "WayPointToSeat");
		}
		CarScript cs = car.AddComponent<CarScript>();
		NavMeshAgent nav = car.AddComponent<NavMeshAgent>();
		nav.speed = 10f;
		BoxCollider box = Trigger<BoxCollider>(car);
		box.size = new Vector3(2, 1.5f, 4);
		Rigidbody rb = car.AddComponent<Rigidbody>();
		rb.mass = 1500f;
		// The traffic car's drag is 200, while the drivable copy below uses 0.2.
		rb.drag = 200f;
		Audio(car, 5);
		cs._IsPoliceCar = police;
		cs._CanBeGanged = !police;
		// A null officer list becomes an empty array.
		cs.policeManInCar = officers ?? new GameObject[0];
		cs.highPolyMesh = Obj("HighPoly", car);
		Mesh("Mesh", cs.highPolyMesh);
		cs.lowPolyMesh = Obj("LowPoly", car);
		Mesh("LowMesh", cs.lowPolyMesh);
		cs.carFireNav = Obj("Fire", car, 0, 0, 0, null, false);
		cs._PointExitCar = Obj("PointExitCar", car, -2.5f, 0, 0).transform;
		for (int i = 0; i < 4; i++)
		{
			// Even indices sit at x = -1 and odd at x = +1; indices 0 and 1 are at z = 1.4 and
			// count as front wheels, and 2 and 3 are at z = -1.4.
			WheelCarScript wheel = Obj("Wheel" + i, car, i % 2 == 0 ? -1 : 1, 0.4f, i < 2 ? 1.4f : -1.4f).AddComponent<WheelCarScript>();
			wheel._IsFrontWheel = i < 2;
		}
		GameObject driver = Obj("Driver", car, -0.5f, 0.5f, 0);
		driver.AddComponent<DriverScript>();
		driver.AddComponent<Animator>();
		cs.secondDriver = driver;
		if (!police)
		{
			cs.carRadarPoint = Obj("RadarPoint", car, 0, 0, 0, "CarRadarPoint", false);
			// The drivable copy shares the pair parent and the start position, and is tagged
			// Player.
			GameObject drive = Obj(name + "Drive", pair, 50, 0, -20, "Player");
			drive.AddComponent<UnityStandardAssets.Vehicles.Car.CarController>().joystick = carJoystick;
			CarPlayerScript carPlayer = drive.AddComponent<CarPlayerScript>();
			Rigidbody driveBody = drive.AddComponent<Rigidbody>();
			driveBody.mass = 1500f;
			driveBody.drag = 0.2f;
			CapsuleCollider hull = drive.AddComponent<CapsuleCollider>();
			hull.radius = 1f;
			hull.height = 4f;
			GameObject driveDriver = Obj("Driver", drive, -0.5f, 0.5f, 0);
			driveDriver.AddComponent<DriverScript>();
			driveDriver.AddComponent<Animator>();
			carPlayer.door = Obj("Door", drive, -1, 0.5f, 0.5f, null, false);
			// Child 0 of HighPoly is the "Mesh" created above, because it was added before the
			// damaged meshes.
			cs.carMeshNav = cs.highPolyMesh.transform.GetChild(0).gameObject;
			cs.carMesh1Nav = Mesh("MeshDamaged1", cs.highPolyMesh, false);
			cs.carMesh2Nav = Mesh("MeshDamaged2", cs.highPolyMesh, false);
			cs.carMeshDrive = Mesh("Mesh", drive);
			cs.carMesh1Drive = Mesh("MeshDamaged1", drive, false);
			cs.carMesh2Drive = Mesh("MeshDamaged2", drive, false);
		}
		return cs;
	}

	/// <summary>
	/// A pooled pedestrian on a walkway: kind 1 a policeman, 2 armed with a pistol, 3 with a knife.
	/// </summary>
	static WalkinPersonScript Person(GameObject container, string name, RoadLineScript lane, int kind)
	{
		// People sit at (15, 0, 37), which is Walk1's first waypoint, since City, People and
		// Walkways all sit at the origin.
		GameObject person = Obj(name, container, 15, 0, 37, "Enemy");
		person.layer = LayerMask.NameToLayer("PeopleWalking");
		WalkinPersonScript wp = person.AddComponent<WalkinPersonScript>();
		person.AddComponent<NavMeshAgent>().speed = 1.5f;
		person.AddComponent<Animator>();
		Rigidbody personBody = person.AddComponent<Rigidbody>();
		personBody.mass = 500f;
		personBody.drag = 10f;
		SphereCollider jab = Trigger<SphereCollider>(person);
		jab.radius = 0.6f;
		jab.center = new Vector3(0, 1, 0.7f);
		BoxCollider body = Trigger<BoxCollider>(person);
		body.size = new Vector3(0.6f, 1.8f, 0.4f);
		body.center = new Vector3(0, 0.9f, 0);
		Obj("Blood", person, 0, 1.5f, 0).AddComponent<ParticleSystem>();
		// The pistol kind gets six AudioSources; all other kinds get five.
		Audio(person, kind == 2 ? 6 : 5);
		wp.lineList = new GameObject[] { lane.gameObject };
		wp.pointsForEscape = new Transform[0];
		wp.highPolyMesh = Mesh("HighPoly", person);
		wp.lowPolyMesh = Obj("LowPoly", person);
		Mesh("LowMesh", wp.lowPolyMesh);
		wp.bulletMag = Obj("BulletMag", person, 0.5f, 0, 0.5f, "BulletMag");
		Trigger<SphereCollider>(wp.bulletMag).radius = 0.8f;
		wp.bulletsMagCount = 1;
		if (kind == 1)
		{
			// A kind-1 policeman gets a disabled PoliceWalkScript, so Show does not mark him as
			// police.
			PoliceOfficer(person).enabled = false;
		}
		else if (kind == 2)
		{
			wp.isHavePistol = true;
			wp.pistol = Obj("Pistol", person, 0.3f, 1.2f, 0.4f);
			wp.bulletPosition = Obj("BulletPosition", wp.pistol, 0, 0, 0.2f);
			wp.bullet = Obj("Bullet", wp.pistol, 0, 0, 0.2f, "BulletPolice");
			wp.bullet.AddComponent<Rigidbody>().isKinematic = true;
			SphereCollider reach = Trigger<SphereCollider>(wp.bullet);
			// The reach sphere spans from 0 to 16 units ahead of the bullet object.
			reach.radius = 8f;
			reach.center = new Vector3(0, 0, 8f);
			wp.pistolForTake = Obj("PistolForTake", person, -0.5f, 0, 0.5f, "Pistol");
			Trigger<SphereCollider>(wp.pistolForTake).radius = 0.8f;
		}
		else if (kind == 3)
		{
			wp.isHaveKnife = true;
			wp.knife = Obj("Knife", person, 0.3f, 1f, 0.3f);
		}
		// This check is separate from the chain above, and only kind 0 carries a bat to take.
		if (kind == 0)
		{
			wp.batForTake = Obj("BatForTake", person, -0.5f, 0, -0.5f, "Bat");
			Trigger<SphereCollider>(wp.batForTake).radius = 0.8f;
		}
		return wp;
	}

	/// <summary>
	/// The mission house the dialogues take place in (hidden until a mission script shows it), the
	/// low city, and the points a dialogue is started with.
	/// </summary>
	static void MissionHouse(GameObject city)
	{
		Obj("CityLow", city);
		// The start point coincides with the house position (70, 0, 40), and the return point with
		// the player's start.
		Obj("TalkStartPoint", city, 70, 0, 40);
		Obj("TalkReturnPoint", city, 30, 0, 50);
		GameObject house = Obj("MissionHouse", city, 70, 0, 40, null, false);
		for (int i = 1; i <= 4; i++)
		{
			// The x offsets work out to -3, -1, 1 and 3, at height 2 and 6 units behind the house
			// origin.
			Obj("TalkCameraPoint" + i, house, i * 2 - 5, 2, -6);
		}
		GameObject figure = Obj("UrbanPolice", house, 0, 0, 3);
		figure.AddComponent<Animator>();
		UrbanPoliceScript urban = figure.AddComponent<UrbanPoliceScript>();
		// The anim field points at the same Animator added just above.
		urban.anim = figure.GetComponent<Animator>();
		urban.briefCase = Obj("Briefcase", figure, 0.3f, 0.6f, 0);
		urban.baseballBat = Obj("Bat", figure, 0.3f, 1, 0.3f);
		urban.pistol = Obj("Pistol", figure, 0.3f, 1.2f, 0.4f);
		urban.standPoint0 = Obj("StandPoint0", house, 0, 0, 3).transform;
		urban.standPoint1 = Obj("StandPoint1", house, 1, 0, 2).transform;
		Obj("DollarPack", house, -1, 1, 3).AddComponent<DollarPackScript>();
		GameObject gangster = Obj("Gangster", house, 3, 0, 3);
		gangster.AddComponent<NavMeshAgent>();
		gangster.AddComponent<Animator>();
		gangster.AddComponent<WalkingGangsterScript>();
		Obj("man_gangsterBatHouse3", house, 2, 0, 4).AddComponent<Animator>();
		Obj("man_gangsterPistolHouse3", house, -2, 0, 4).AddComponent<Animator>();
		Obj("BriefcaseHouse3_In", house, 0, 0.5f, 4);
		Obj("BriefcaseHouse3_Out", house, 0, 0.5f, 2);
		Obj("CarDrive1Mission8", house, 5, 0, 0);
	}
}
