// Walking and running, fist, kick and bat fights, weapons, damage and death, zombie mode.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FootTests
{
	/// <summary>
	/// Indexed by PlayerScript._WeaponState, so Icons[0] is the bare-hand icon and Icons[4] the
	/// machine gun's. The weapon checks compare the set of active icons with the single entry for
	/// the drawn weapon.
	/// </summary>
	static readonly string[] Icons = { "IconHand", "IconBat", "IconPistol", "IconRifle", "IconMachineGun" };

	/// <summary>
	/// This is looked up afresh on each use rather than cached, because a death or a deleted game
	/// destroys the MainPlayer object this would otherwise point at.
	/// </summary>
	static Transform Player => Scene.Find("MainPlayer").transform;

	// The game on screen, the player armed, with the traffic controllers off and the pedestrians put away;
	// Put brings one back that many units ahead of the player, who stands at (30,0,50) facing +z.
	static void InGame(bool zombie = false, string data = null)
	{
		Scene.Start(zombie, data);
		Scene.Arm();
		Scene.Run("send GameController SwitchToGameMain");
		Scene.Find("Traffic").GetComponent<TrafficPeopleController>().enabled = false;
		Scene.Find("Traffic").GetComponent<TrafficController>().enabled = false;
		// Every pedestrian in the scene is deactivated, so a case sees only the ones Put brings
		// back. No stray walker can take a strike, a shot or a pickup meant for another.
		foreach (WalkinPersonScript person in EngineHost.Objects.Select(o => o.GetComponent<WalkinPersonScript>()).Where(p => p != null))
		{
			person.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves the named pedestrian onto the player's line of travel, at x 30 and z 50 + ahead, and
	/// reactivates it. For example, Put("Walker", 8f) stands it at (30,0,58), eight units in front
	/// of the player.
	/// </summary>
	static WalkinPersonScript Put(string name, float ahead)
	{
		GameObject person = Scene.Find(name);
		person.transform.position = new Vector3(30, 0, 50 + ahead);
		person.SetActive(true);
		return person.GetComponent<WalkinPersonScript>();
	}

	/// <summary>
	/// Builds a bare trigger sphere carrying only a tag, for game code that reacts to what a
	/// collider is tagged. Thing("BiteStrike", 0) lands it right on the player.
	/// </summary>
	static void Thing(string tag, float ahead)
	{
		GameObject thing = new GameObject(tag) { tag = tag };
		thing.transform.position = new Vector3(30, 0, 50 + ahead);
		thing.AddComponent<SphereCollider>().isTrigger = true;
	}

	/// <summary>
	/// Returns the first direct child with that name. First throws if no child matches, so a
	/// renamed child makes the calling case fail here.
	/// </summary>
	static GameObject Child(Transform parent, string name) =>
		Enumerable.Range(0, parent.childCount).Select(parent.GetChild).First(c => c.name == name).gameObject;

	/// <summary>
	/// Pushes the stick and lets half a second pass so the gait settles. It then returns the
	/// distance covered along z in the next second, which is the speed in units per second straight
	/// ahead.
	/// </summary>
	static float Speed(string stick)
	{
		Scene.Run(stick, "wait 0.5");
		float z = Player.position.z;
		Scene.Run("wait 1");
		return Player.position.z - z;
	}

	[Fact]
	public void StickWalksThenRunsWhileTheClockRunsAndReleaseIdles()
	{
		Scene.Start();
		// With 125 s already on the clock, the 1 + 2 + 0.5 s waited below bring it to 128.5 s,
		// which the HUD shows as 02:08.
		PlayerScript.additionalTime = 125f;
		Scene.Run("send GameController SwitchToGameMain", "stick JoystickWalk 0 0.4", "wait 1");
		Assert.False(PlayerScript.isRun);
		// From z 50, one second at the walking speed of 4.2 gives 54.2. The two running seconds
		// below add 2 × 6, reaching 66.2.
		Assert.Equal(54.2f, Player.position.z, 1);

		Scene.Run("stick JoystickWalk 0 1", "wait 2");
		Assert.True(PlayerScript.isRun);
		Assert.Equal(66.2f, Player.position.z, 1);

		string screen = Scene.Run("release JoystickWalk", "wait 0.5", "show");
		Assert.Contains("Clock: 02:08", screen);
		Assert.Contains("Stamina: 0.1", screen);
		Assert.False(PlayerScript.isRun);
		Assert.True(Scene.Player.animControll.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		// Releasing the stick stops the player at once, with no coasting past 66.2.
		Assert.Equal(66.2f, Player.position.z, 1);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// A stick of 0.54 still walks at 4.2, while 0.56 already runs at 6, so the run threshold lies
	/// between them. With isReadyFight set, even a full stick moves at only 1 unit per second and
	/// never runs.
	/// </summary>
	[Theory]
	[InlineData(0.54f, false, false, 4.2f)]
	[InlineData(0.56f, false, true, 6f)]
	[InlineData(1f, true, false, 1f)]
	public void StickLengthAndFightModePickTheGaitAndSpeed(float stick, bool fight, bool run, float speed)
	{
		InGame();
		PlayerScript.isReadyFight = fight;
		Assert.Equal(speed, Speed("stick JoystickWalk 0 " + stick), 1);
		Assert.Equal(run, PlayerScript.isRun);
	}

	[Fact]
	public void RunningFillsStaminaRestDrainsItAndAFullBarForcesARest()
	{
		InGame();
		PlayerScript ps = Scene.Player;
		Scene.Run("stick JoystickWalk 0 1", "wait 1");
		float energy = ps.currentRunEnergy;
		// The energy changes in steps, so this waits up to half a second for the next step and
		// then checks its size.
		Assert.True(Scene.RunUntil(() => ps.currentRunEnergy != energy, 0.5f));
		Assert.Equal(0.015f, ps.currentRunEnergy - energy, 4);
		// The fill bar still shows the level from before the step just taken.
		Assert.Equal(energy, ps.sliderRun.fillAmount, 4);

		Scene.Run("release JoystickWalk", "wait 0.5");
		energy = ps.currentRunEnergy;
		Assert.True(Scene.RunUntil(() => ps.currentRunEnergy != energy, 0.5f));
		Assert.Equal(-0.02f, ps.currentRunEnergy - energy, 4);

		// One more running step of 0.015 takes 0.99 past full. That must put the player into the
		// Stop animation and hold it in place through the following 1.5 s.
		ps.currentRunEnergy = 0.99f;
		Scene.Run("stick JoystickWalk 0 1");
		Assert.True(Scene.RunUntil(() => ps.animControll.GetCurrentAnimatorStateInfo(0).IsName("Stop"), 0.5f));
		float z = Player.position.z;
		Scene.Run("wait 1.5");
		Assert.False(PlayerScript.isRun);
		Assert.Equal(z, Player.position.z, 2);

		// After the rest a full stick only walks, at a third of the speed, until the rest ends.
		Scene.Run("release JoystickWalk", "wait 0.5", "send MainPlayer ClickRunButton");
		// Speed returns 2 here, a third of the running speed of 6 measured in the gait theory.
		Assert.Equal(2f, Speed("stick JoystickWalk 0 1"), 1);
		Assert.False(PlayerScript.isRun);
		// Running comes back on its own within seven seconds, without the stick being touched.
		Assert.True(Scene.RunUntil(() => PlayerScript.isRun, 7f));
	}

	[Fact]
	public void JabsHurtAPedestrianThatFightsBackAndDiesForAStar()
	{
		InGame();
		// At 1.5 units ahead the fighter is within jab reach of the player at z 50.
		WalkinPersonScript fighter = Put("Fighter", 1.5f);
		Scene.Run("wait 0.2", "send MainPlayer StartJabAnimation", "wait 0.6");
		Assert.Equal(65, fighter.currentHealth);
		// One jab takes the fighter from full health to 65 and into state 8. The fighter then hits
		// back, so the player's health drops below 100 within three seconds.
		Assert.Equal(8, fighter.CurrentState);
		Assert.True(Scene.RunUntil(() => PlayerScript.currentHealth < 100, 3f));

		// The loop is capped at ten jabs, so a pedestrian that never dies ends the loop and fails
		// the assertion below instead of hanging the run.
		for (int i = 0; i < 10 && !fighter.isDead; i++)
		{
			Scene.Run("send MainPlayer StartJabAnimation", "wait 0.5");
		}
		Assert.True(fighter.isDead);
		Assert.Equal(1, PlayerScript._CurrentStar);
		// State 7 follows the death within 1.1 s.
		Assert.True(Scene.RunUntil(() => fighter.CurrentState == 7, 1.1f));
		Assert.Equal(1, WalkinPersonScript._CountStrikedByHandMan);
	}

	/// <summary>
	/// Each row draws a weapon by switching that many times from bare hands, strikes a Walker 1.5
	/// units ahead, and reads its health and the stars. A jab leaves 65 and a kick 30. The weapon
	/// drawn by one switch, fired through ShootPistol, leaves 30 and raises two stars.
	/// </summary>
	[Theory]
	[InlineData("StartJabAnimation", 0, 65, 0)]
	[InlineData("StartKickAnimation", 0, 30, 0)]
	[InlineData("ShootPistol", 1, 30, 2)]
	public void EachStrikeTakesItsShareAndTheBatRaisesTwoStars(string strike, int switches, int health, int stars)
	{
		InGame();
		for (int i = 0; i < switches; i++)
		{
			Scene.Run("send MainPlayer SetWeaponState true");
		}
		WalkinPersonScript walker = Put("Walker", 1.5f);
		Scene.Run("wait 0.2", "send MainPlayer " + strike, "wait 0.6");
		Assert.Equal(health, walker.currentHealth);
		Assert.Equal(stars, PlayerScript._CurrentStar);
	}

	[Fact]
	public void TheThirdDeathByHandRaisesTwoStars()
	{
		InGame();
		// Two earlier deaths by hand are preset, so this jab, which kills a Walker at 30 health,
		// is the third.
		WalkinPersonScript._CountStrikedByHandMan = 2;
		Put("Walker", 1.5f).currentHealth = 30;
		Scene.Run("wait 0.2", "send MainPlayer StartJabAnimation", "wait 0.6");
		Assert.Equal(1, PlayerScript._CurrentStar);
		// The second star arrives a second after the first, and by then the hand-kill counter has
		// been reset to 0.
		Scene.Run("wait 1");
		Assert.Equal(2, PlayerScript._CurrentStar);
		Assert.Equal(0, WalkinPersonScript._CountStrikedByHandMan);
	}

	[Fact]
	public void APistolDrawnAimsAtTheNearestPedestrianAndShootsItDead()
	{
		InGame();
		WalkinPersonScript near = Put("Walker", 8f), far = Put("Fighter", 16f);
		// In the armed setup two switches reach the pistol. The walk joystick is turned off while
		// the pistol is drawn.
		Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "wait 1");
		Assert.Equal(new[] { "IconPistol" }, Icons.Where(i => Scene.Find(i).activeSelf));
		Assert.True(Scene.Find("Pistol").activeSelf && !Scene.Player.joystickScript.enabled);
		// The range 6 to 9 brackets the eight units to the nearer pedestrian, showing that the aim
		// picked it over the one at sixteen.
		Assert.InRange(PlayerScript.AimCoordinate.distance, 6f, 9f);

		Scene.Run("send MainPlayer ShootPistol");
		// One round comes off the 120 the armed setup gives the pistol, before the shot lands.
		Assert.Equal(119, PlayerScript.currentBullets);
		Scene.Run("wait 1");
		Assert.True(near.isDead);
		Assert.False(far.isDead);
		Assert.Equal(3, PlayerScript._CurrentStar);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void TheReticleGoesBackToTheCentreOnceTheTargetIsGone()
	{
		InGame();
		WalkinPersonScript walker = Put("Walker", 8f);
		Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "wait 1");
		RectTransform reticle = Scene.Player.pistolAim.GetComponent<RectTransform>();
		// While aiming at a target, the reticle sits away from the centre of its RectTransform.
		// Deactivating the target brings it back to exactly (0,0) within a second.
		Assert.NotEqual(0f, reticle.anchoredPosition.magnitude);

		walker.gameObject.SetActive(false);
		Scene.Run("wait 1");
		Assert.Equal(0f, reticle.anchoredPosition.magnitude);
	}

	/// <summary>
	/// Each row sets which weapons are owned, then switches once per expected state. The state
	/// steps to the next owned weapon and wraps to 0, so owning only the pistol and machine gun
	/// gives 2, 4, 0. Exactly one icon is lit, and the shoot joystick is on only for guns, states 2
	/// and above.
	/// </summary>
	[Theory]
	[InlineData(true, true, true, true, new[] { 1, 2, 3, 4, 0 })]
	[InlineData(false, true, false, true, new[] { 2, 4, 0 })]
	[InlineData(true, false, false, false, new[] { 1, 0 })]
	[InlineData(false, false, false, false, new[] { 0 })]
	public void SwitchingCyclesTheOwnedWeaponsWithTheirIconAndJoystick(bool bat, bool pistol, bool rifle, bool machineGun, int[] cycle)
	{
		InGame();
		PlayerScript._IsGotBat = bat;
		PlayerScript._IsGotPistol = pistol;
		PlayerScript._IsGotRifle = rifle;
		PlayerScript._IsGotMachinGan = machineGun;
		foreach (int weapon in cycle)
		{
			Scene.Run("send MainPlayer SetWeaponState true");
			Assert.Equal(weapon, PlayerScript._WeaponState);
			Assert.Equal(new[] { Icons[weapon] }, Icons.Where(i => Scene.Find(i).activeSelf));
			Assert.Equal(weapon >= 2, Scene.Player.joystickShootScript.enabled);
		}
	}

	/// <summary>
	/// Every gun gets the same ammo count, the loop switches until the wanted weapon is drawn, and
	/// one button is pressed. A button that does not belong to the drawn gun leaves the count
	/// alone, as with the pistol button while the machine gun is drawn. An empty gun plays the
	/// fourth AudioSource on the player.
	/// </summary>
	[Theory]
	[InlineData(2, "ShootPistol", 120, 119, false)]
	[InlineData(3, "ShootPistol", 100, 99, false)]
	[InlineData(4, "ShootMachineGun", 150, 149, false)]
	[InlineData(4, "ShootPistol", 150, 150, false)]
	[InlineData(2, "ShootMachineGun", 120, 120, false)]
	[InlineData(2, "ShootPistol", 0, 0, true)]
	[InlineData(4, "ShootMachineGun", 0, 0, true)]
	public void AShotTakesARoundOfTheDrawnGunAndAnEmptyGunClicks(int weapon, string button, int ammo, int left, bool click)
	{
		InGame();
		PlayerScript._IsGotBat = false;
		// Only the rifle row owns a rifle. The while loop below ends only once the wanted weapon
		// comes up in the cycle, so every row's weapon must be owned.
		PlayerScript._IsGotRifle = weapon == 3;
		PlayerScript.currentBullets = PlayerScript.currentBulletsRifle = PlayerScript.currentBulletsMachineGan = ammo;
		while (PlayerScript._WeaponState != weapon)
		{
			Scene.Run("send MainPlayer SetWeaponState true");
		}
		Scene.Run("send MainPlayer " + button);
		Assert.Equal(click, Scene.Find("MainPlayer").GetComponents<AudioSource>()[3].isPlaying);
		Scene.Run("wait 1.5");
		// This is indexed by weapon state, with zeros standing in for hands and bat, so
		// rounds[weapon] is the count of the gun under test.
		int[] rounds = { 0, 0, PlayerScript.currentBullets, PlayerScript.currentBulletsRifle, PlayerScript.currentBulletsMachineGan };
		Assert.Equal(left, rounds[weapon]);
		// The HUD count shows the rounds left in the drawn gun.
		Assert.Equal(left.ToString(), Scene.Player.bulletText.text);
	}

	[Fact]
	public void AShotCarInTheAimTakesFifteen()
	{
		InGame();
		CarScript car = Scene.Find("Car1").GetComponent<CarScript>();
		// Twelve units ahead puts the car in the pistol's aim. One shot takes 15, leaving 85 of
		// its health.
		car.transform.position = Player.position + new Vector3(0, 0, 12);
		Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "wait 1", "send MainPlayer ShootPistol", "wait 1.5");
		Assert.Equal(85, car.currentCarHealth);
	}

	/// <summary>
	/// Each pickup is a child of a pedestrian shown at the player's own spot, so it is taken within
	/// 0.2 s. With more = 20 the expected counts are 140 pistol, 100 + 20 × 15 / 20 = 115 rifle and
	/// 150 + 20 × 150 / 20 = 300 machine gun rounds. A magazine taken unarmed is used up without
	/// adding any.
	/// </summary>
	[Theory]
	[InlineData("Walker", "BulletMag", true, 20)]
	[InlineData("Walker", "BulletMag", false, 0)]
	[InlineData("Gunman", "PistolForTake", false, 20)]
	[InlineData("Walker", "BatForTake", false, 0)]
	public void PickupsGiveWhatTheyHold(string owner, string pickup, bool armed, int more)
	{
		InGame();
		PlayerScript._IsGotBat = false;
		PlayerScript._IsGotPistol = PlayerScript._IsGotRifle = PlayerScript._IsGotMachinGan = armed;
		if (armed)
		{
			Scene.Run("send MainPlayer SetWeaponState true");
		}
		WalkinPersonScript person = Put(owner, 0f);
		GameObject thing = Child(person.transform, pickup);
		thing.SetActive(true);
		Scene.Run("wait 0.2");

		Assert.False(thing.activeSelf);
		Assert.Equal(new[] { 120 + more, 100 + more * 15 / 20, 150 + more * 150 / 20 },
			new[] { PlayerScript.currentBullets, PlayerScript.currentBulletsRifle, PlayerScript.currentBulletsMachineGan });
		Assert.Equal(armed || pickup == "PistolForTake", PlayerScript._IsGotPistol);
		Assert.Equal(pickup == "BatForTake", PlayerScript._IsGotBat);
		// Taking the Gunman's pistol clears his isHavePistol.
		Assert.True(owner != "Gunman" || !person.isHavePistol);
		if (armed)
		{
			// With the bat disowned, the single switch drew the pistol, so the HUD shows its 140
			// rounds.
			Assert.Equal("140", Scene.Player.bulletText.text);
		}
	}

	[Fact]
	public void DamageLowersHealthAndDeathResetsTheSaveShowsGameOverAndReloads()
	{
		string data = Scene.NewDataPath();
		InGame(data: data);
		GameControllerScript._currentWayPoint = 3;
		PlayerScript.currentMoney = 500;
		// Progress is saved first, so the reset that death writes can be seen in the file.
		Scene.Game.SaveGame(false);

		// A helicopter hit takes 25 off full health, leaving the bar at 0.75.
		Assert.Contains("Health: 0.75", Scene.Run("helicopter", "wait 1", "show"));
		PlayerScript.currentHealth = 5;
		// A BiteStrike trigger placed on the player with only 5 health left is fatal within half a
		// second.
		Thing("BiteStrike", 0);
		Assert.True(Scene.RunUntil(() => PlayerScript._IsDead, 0.5f));
		float died = Time.time;
		Assert.Equal(0f, Scene.Player.healthSlider.value);
		Assert.True(File.Exists(Path.Combine(data, "savedGamesgta1.gd")));
		SaveLoad.Load();
		Character saved = SaveLoad.savedGames[0];
		// Death rewrites the save with level 0, no money and full health.
		Assert.Equal(new[] { 0, 0, 100 }, new[] { saved._levelNumber, saved._moneyCount, saved._health });

		GameObject oldPlayer = Scene.Find("MainPlayer");
		Assert.True(Scene.RunUntil(() => Scene.Find("CanvasGameOver").activeSelf, 8f));
		Assert.True(Scene.RunUntil(() => oldPlayer == null, 6f));
		// The game-over canvas appears and the old player is destroyed about 13 s after death.
		// After that the menu is up and the dead flag is cleared.
		Assert.InRange(Time.time - died, 12.9f, 13.2f);
		Assert.Contains("[CanvasMenu]", Scene.Run("wait 0.1", "show"));
		Assert.False(PlayerScript._IsDead);
	}

	/// <summary>
	/// Each row sets the player's health, delivers one kind of hit, and reads the bar half a second
	/// later. A car takes 10, a police bullet 20, a bite 10 and a helicopter 25. An after of -1
	/// marks a hit that goes past 0, which Clamp01 shows as an empty bar. A bite that brings health
	/// to exactly 0 does not kill, while a police bullet does.
	/// </summary>
	[Theory]
	[InlineData("car", 100, 90, false)]
	[InlineData("car", 9, -1, true)]
	[InlineData("police", 100, 80, false)]
	[InlineData("police", 20, 0, true)]
	[InlineData("bite", 10, 0, false)]
	[InlineData("helicopter", 24, -1, true)]
	public void EachHitTakesItsAmountAndKillsPastItsThreshold(string hit, int health, int after, bool dies)
	{
		InGame();
		PlayerScript.currentHealth = health;
		if (hit == "car")
		{
			CarScript police = Scene.Find("PoliceCar").GetComponent<CarScript>();
			// The police car is parked 4.5 units ahead, and the player walks into it at a walking
			// stick.
			police.SetNotReadyForGang();
			police.transform.position = Player.position + new Vector3(0, 0, 4.5f);
			Scene.Run("stick JoystickWalk 0 0.4");
		}
		else if (hit == "police")
		{
			// The Gunman stands on the player, and activating his pistol's Bullet child delivers
			// the shot.
			GameObject gun = Put("Gunman", 0f).pistol;
			gun.SetActive(true);
			Child(gun.transform, "Bullet").SetActive(true);
		}
		else if (hit == "bite")
		{
			Thing("BiteStrike", 0);
		}
		else
		{
			Scene.Run("helicopter");
		}
		Scene.Run("wait 0.5");
		Assert.Equal(Mathf.Clamp01(after / 100f), Scene.Player.healthSlider.value, 3);
		Assert.Equal(dies, PlayerScript._IsDead);
	}

	/// <summary>
	/// Enabling the Walker's SphereCollider on the player's spot lands its strike, and the two
	/// static flags pick head or body and the weapon. A bare-handed head strike takes 5. Weapon 10
	/// takes 8 to the head and 3 to the body. Weapon 30 takes 15 either way.
	/// </summary>
	[Theory]
	[InlineData(true, 0, 5)]
	[InlineData(true, 10, 8)]
	[InlineData(true, 30, 15)]
	[InlineData(false, 10, 3)]
	[InlineData(false, 30, 15)]
	public void AnEnemyJabHurtsByHeadOrBodyAndWeapon(bool head, int weapon, int damage)
	{
		InGame();
		WalkinPersonScript walker = Put("Walker", 0f);
		WalkinPersonScript._IsHeadStrike = head;
		WalkinPersonScript._WeaponStrike = weapon;
		walker.GetComponent<SphereCollider>().enabled = true;
		Scene.Run("wait 0.3");
		Assert.Equal(100 - damage, PlayerScript.currentHealth);
	}

	[Fact]
	public void ANormalGameStartsWithBareHandsAndTheStartingRounds()
	{
		Scene.Start();
		Assert.False(GameControllerScript._IsZombieGame);
		Assert.False(PlayerScript._IsGotBat || PlayerScript._IsGotPistol || PlayerScript._IsGotRifle || PlayerScript._IsGotMachinGan);
		// A new normal game starts with 8 pistol, 20 rifle and 80 machine gun rounds. With nothing
		// owned, a switch stays on bare hands.
		Assert.Equal(new[] { 8, 20, 80 }, new[] { PlayerScript.currentBullets, PlayerScript.currentBulletsRifle, PlayerScript.currentBulletsMachineGan });
		Scene.Run("send GameController SwitchToGameMain", "send MainPlayer SetWeaponState true");
		Assert.Equal(0, PlayerScript._WeaponState);
	}

	[Fact]
	public void ZombieGameHasEveryWeaponAndABumpStopsThePlayer()
	{
		Scene.Start(zombie: true);
		Assert.True(GameControllerScript._IsZombieGame);
		Assert.True(PlayerScript._IsGotBat && PlayerScript._IsGotPistol && PlayerScript._IsGotRifle && PlayerScript._IsGotMachinGan);
		Assert.Equal(new[] { 120, 100, 150 }, new[] { PlayerScript.currentBullets, PlayerScript.currentBulletsRifle, PlayerScript.currentBulletsMachineGan });

		// Walkway Walk2 has a way point at (30,0,65), straight ahead.
		Scene.Run("send GameController SwitchToGameMain", "stick JoystickWalk 0 1");
		// Running into the way point at z 65 sets isByDamage. Over the next second the player is
		// pushed back more than a unit, and the flag clears between 1 and 1.3 s after the bump.
		Assert.True(Scene.RunUntil(() => PlayerScript.isByDamage, 3f));
		float bumped = Player.position.z;
		Scene.Run("wait 1");
		Assert.True(Player.position.z < bumped - 1f);
		Assert.True(PlayerScript.isByDamage);
		Scene.Run("wait 0.3");
		Assert.False(PlayerScript.isByDamage);

		// Moving sideways from x 30 after the bump carries the player past x 35 within a second.
		Scene.Run("release JoystickWalk", "send MainPlayer ClickRunButton", "stick JoystickWalk 1 0", "wait 1");
		Assert.True(Player.position.x > 35f);
	}

	[Theory]
	[InlineData(true, "Ground")]
	[InlineData(false, "WayPoint")]
	public void OnlyAZombieBumpIntoSomethingNotGroundStops(bool zombie, string tag)
	{
		// Neither a Ground object in a zombie game nor a WayPoint in a normal one stops the
		// player. The thing sits three units ahead, so it is reached well inside the running
		// second, yet z still passes 55.5.
		InGame(zombie);
		Thing(tag, 3f);
		Scene.Run("stick JoystickWalk 0 1", "wait 1");
		Assert.False(PlayerScript.isByDamage);
		Assert.True(Player.position.z > 55.5f);
	}

	[Fact]
	public void AimingNeitherPicksUpLootAheadNorStopsAZombie()
	{
		InGame();
		GameObject mag = Put("Walker", 8f).bulletMag;
		mag.SetActive(true);
		// With the pistol drawn, a magazine eight units ahead stays active and the pistol keeps
		// its 120 rounds.
		Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "wait 1");
		Assert.True(mag.activeSelf);
		Assert.Equal(120, PlayerScript.currentBullets);

		InGame(zombie: true);
		// In a zombie game with the pistol drawn, pushing the shoot joystick forward still carries
		// the player past z 55 within a second.
		Scene.Run("send MainPlayer SetWeaponState true", "send MainPlayer SetWeaponState true", "stick JoystickShoot 0 1", "wait 1");
		Assert.True(Player.position.z > 55f);
	}
}
