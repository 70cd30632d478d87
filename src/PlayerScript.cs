/*
 * Runs the player on foot and in a car. A joystick callback picks the walk, run or fight animation
 * and the speed. A quarter-second Update tick runs the clock, stamina, wanted-level escalation and
 * ad timing. Coroutines play the timed jabs, kicks, bat swings, shots, car entry and exit, damage
 * and death. Flags such as isJabbing, isByDamage, _IsSeatingInCar and isNotMovingButtonPressed
 * gate one another, so one timed action blocks input until its coroutine clears them. Much of this
 * state is static and shared with the police, pedestrian and car scripts, and those static values
 * persist when TakeDead reloads scene 0 after deleting the save file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Implements the Appodeal listener interfaces. The callbacks at the end switch the game to its
/// menu state while an ad shows and back to play when it closes.
/// </summary>
public class PlayerScript : MonoBehaviour, AppodealAds.Unity.Common.IInterstitialAdListener, AppodealAds.Unity.Common.INonSkippableVideoAdListener, AppodealAds.Unity.Common.IRewardedVideoAdListener, AppodealAds.Unity.Common.ISkippableVideoAdListener {

	public Animator animControll;
	public GameObject cars;
	/// <summary>
	/// True while the run animation is active. Walk, stop, strikes, shots and the idle check in
	/// RunIndicator clear it.
	/// </summary>
	public static bool isRun = false;
	bool isWalk;
	public static bool isJabbing = false;
	public static bool isByDamage = false;
	/// <summary>
	/// While true, joystick axes drive playerFakeTransform instead of the player, so input is
	/// absorbed. Set it only through UpButtonNotMoving, which also retargets the joystick.
	/// </summary>
	public static bool isNotMovingButtonPressed = false;

	bool isResting = false;
	bool canRun = true;
	bool canWalk = true;
	/// <summary>
	/// Health on a 0 to 100 scale. The slider shows currentHealth / 100, so 35 gives 0.35. Police
	/// bullets kill at 0 or below; the other damage paths kill only below 0.
	/// </summary>
	public static int currentHealth = 100;
	public static int currentBullets = 8;
	public static int currentBulletsRifle = 20;
	public static int currentBulletsMachineGan = 200;
	public static int currentMoney = 0;

	public static float additionalTime = 0f;

	/// <summary>
	/// Selected weapon: 0 hands, 1 bat, 2 pistol, 3 rifle, 4 machine gun, matching the icon and
	/// model that SetWeaponState enables. Values of 3 and up use the rifle animation set
	/// (IdleRifle, RunRifle, WalkRifle).
	/// </summary>
	public static int _WeaponState = 0;
	public static bool _IsGotBat = false;
	public static bool _IsGotPistol = false;
	public static bool _IsGotRifle = false;
	public static bool _IsGotMachinGan = false;
	/// <summary>
	/// Wanted stars, read every tick by Update. 2 starts police catching and decays to 1 after 60
	/// s. 3 launches the first extra police car and makes pedestrians flee. 5 launches the
	/// remaining cars, and above 4 the helicopter appears.
	/// </summary>
	public static int _CurrentStar = 0;
	public static bool _IsPoliceSuround = false;
	public static bool _IsDead = false;
	public static bool _IsJabStrikeShootNow = false;

	public static bool _IsBriefCaseInHand = false;
	/// <summary>
	/// Jabs set this to 1 and kicks set it to 2; bat strikes leave it at its last value.
	/// </summary>
	public static int _HandStrikePowerMulty = 1;

	/// <summary>
	/// Two-digit clock parts built in RunIndicator.
	/// </summary>
	string secT = string.Empty;
	string minT = string.Empty;
	/// <summary>
	/// Stamina from 0 (fresh) to 1 (exhausted). RunIndicator changes it every quarter second and
	/// mirrors it on sliderRun.
	/// </summary>
	public float currentRunEnergy = 0;
	public Image sliderRun;

	/// <summary>
	/// Time.time when the wanted level last became 2. Update drops level 2 to 1 once 60 s have
	/// passed since then.
	/// </summary>
	public static float _Star2LastTimeSet = 0f;
	/// <summary>
	/// While set, each joystick move starts StartTightToRun, which cuts speed to a third for half a
	/// second.
	/// </summary>
	public static bool _IsTightToRun = false;

	/// <summary>
	/// joystickScript moves the player on foot, joystickCarScript drives, and joystickShootScript
	/// moves the player while a firearm is drawn. The weapon and car switches keep only the fitting
	/// one enabled.
	/// </summary>
	public ETCJoystick joystickScript ;

	public ETCJoystick joystickCarScript ;
	public ETCJoystick joystickShootScript ;
	public GameObject touchPadStrikeScript;
	public GameObject touchPadShootScript;

	/// <summary>
	/// Strike hitbox on the player. It is enabled only inside the hit window of a jab, kick or bat
	/// strike.
	/// </summary>
	SphereCollider jabSphereCollider ;

	ParticleSystem bloodParticleSystem;

	public Slider healthSlider;
	public GameObject canvasControl;

	/// <summary>
	/// The two cars form a pair. _CarGangedNav is the world car the player walks up to;
	/// _CarGangedForDrive is the car the player steers. Entering copies the world car's pose onto
	/// the driven car and hides the world car; exiting copies the pose back and swaps them again.
	/// </summary>
	[HideInInspector]
	public GameObject _CarGangedForDrive= null;
	[HideInInspector]
	public GameObject _CarGangedNav= null;

	public Text currentMoneyText;
	public Text currentTimeText;

	public GameObject iconHand;
	public GameObject iconPistol;
	public GameObject iconBat;
	public GameObject iconRifle;
	public GameObject iconMachinGun;
	public GameObject iconCar;
	public GameObject iconStrike;
	public GameObject iconKick;
	public GameObject iconShoot;

	public GameObject bat;
	public GameObject pistol;
	public GameObject rifle;
	public GameObject machineGun;

	public GameObject pistolMuzzle;
	public GameObject rifleMuzzle;
	public GameObject machineGunMuzzle;
	public GameObject bullet;
	public GameObject bulletPosition;
	public GameObject pistolAim;
	public GameObject briefcase;
	public Text bulletText;

	/// <summary>
	/// Anchored position of the aim reticle on gameCanvas, in canvas units measured from the
	/// centre. FindAimForShoot recomputes it, at the centre when no target is found.
	/// </summary>
	private static Vector2 AimCoordinateFixed = new Vector2 (0f, 0f);
	public static AimDistance AimCoordinate = new AimDistance();
	/// <summary>
	/// Cleared and then filled during the short probe in FindAimForShoot. Each entry has a distance
	/// and a world position, and the nearest one becomes AimCoordinate.
	/// </summary>
	public static List<AimDistance> AimCoordinateList = new List<AimDistance>();
	public static bool _IsFindingAimForShoot = false;

	public GameObject[] policeCarAdditional;
	bool policeCarAdditionalLaunched  = false;

	public GameObject policeCarFirstAdditional;
	bool policeCarFirstAdditionalLaunched  = false;

	public GameObject zones;

	public static Vector3 lastPositionCrime = new Vector3(0f,0f,0f);
	public static float lastTimeCrime = 0f;
	/// <summary>
	/// Seconds per star after lastTimeCrime before pedestrians stop fleeing, applied only below
	/// three stars. At 2 stars that is 14 s.
	/// </summary>
	private static float timeLastCrimeMinStopRun = 7f;

	/// <summary>
	/// Hit region of the player's current strike. Jab1 and Kick1 count as body hits; every other
	/// jab, kick and the bat count as head hits.
	/// </summary>
	public static bool _IsHeadStrike = true;
	/// <summary>
	/// Transform used as the player's position for stopping cars: the player on foot, or the driven
	/// car while seated or driving.
	/// </summary>
	public static Transform pointForStopCars = null;

	public GameObject radarCarCamera;

	/// <summary>
	/// tmSpeedStart is the joystick speed captured in Start. tmSpeedCurrent is the speed movement
	/// actually uses; RestFromRun drops it to 0 and then to a third before restoring it.
	/// </summary>
	private float tmSpeedStart = 6f;
	private float tmSpeedCurrent = 6f;

	AudioSource shootAudio;
	AudioSource shootRifleAudio;
	AudioSource alarmAudio;
	AudioSource alarm1Audio;
	AudioSource shootEmptyAudio;

	AudioSource doorOpen;
	AudioSource doorClose;
	AudioSource carOut;
	AudioSource pistolReload;
	AudioSource moneyTake;
	AudioSource strikeAudio;
	AudioSource policeSuroundAudio;
	/// <summary>
	/// Keeps PoliceSuroundVoice from starting again while its 20-second run is active.
	/// </summary>
	bool isPoliceSuroundVoicePlaing = false;
	AudioSource jabAudio;
	AudioSource batStrikeAudio;
	AudioSource kickAudio;
	AudioSource stopCarAudio;

	public float currentRunEnergyCoefMulty = 1f;

	public GameObject stars;
	/// <summary>
	/// Clock second of the last ad shown; RunIndicator uses it to space ads at least 120 s apart.
	/// </summary>
	public static int lastAppodealShow = 0;
	public Transform cameraPoint;
	public GameObject carSppedText;

	public static bool _IsCarControll = false;

	public static bool _IsSeatingInCar = false;

	public Text missionInfo;

	public GameObject canvasGameOver;
	public GameObject textImageMessageHelp;
	/// <summary>
	/// Set while the hint panel is visible. Health hints check it so they are not restarted while
	/// one shows.
	/// </summary>
	bool isTextImageMessageHelpShowen = false;
	public GameObject helicopter;

	public Camera mainCamera;
	bool isHelicopterInAir = false;

	public static bool isReadyFight = false;
	public RectTransform gameCanvas;
	/// <summary>
	/// Nearest opponent, set by CheckNearByWalkingPersons or by trigger contact with a pedestrian.
	/// Strikes turn and snap toward it.
	/// </summary>
	WalkinPersonScript _personForFight;

	public GameControllerScript gameControllerScript;
	/// <summary>
	/// Dummy transform the joystick steers while movement is locked by UpButtonNotMoving.
	/// </summary>
	public Transform playerFakeTransform;

	/// <summary>
	/// Health at or below which the hospital hint appears.
	/// </summary>
	int levelHealthForMessageHelp = 20;

	/// <summary>
	/// Resets the per-scene flags, because static fields keep their values through the scene reload
	/// in TakeDead. Then hides weapons and effects, caches components and audio, and registers the
	/// ad callbacks.
	/// </summary>
	void Start () {
		_IsSeatingInCar = false;
		pointForStopCars = gameObject.transform;

		AimCoordinateFixed *= 1000;

		// Releases any movement lock carried over and points the joystick back at the player.
		UpButtonNotMoving(false);
		
		isJabbing = false;
		isByDamage = false;
		isRunPunching = false;
			
		pistolAim.GetComponent<RectTransform> ().anchoredPosition = AimCoordinateFixed;

		tmSpeedStart = joystickScript.tmSpeed;
		tmSpeedCurrent = tmSpeedStart;

		isTextImageMessageHelpShowen = false;
		textImageMessageHelp.SetActive(false);

		_IsBriefCaseInHand = false;

		bullet.SetActive (false);
		pistolAim.SetActive (false);
		briefcase.SetActive (false);

		// Fills in the ammo text for a carried firearm; the text stays hidden until a firearm is
		// drawn.
		if (_WeaponState == 2) {
			bulletText.text = currentBullets.ToString ();	
		} else if (_WeaponState == 3) {
			bulletText.text = currentBulletsRifle.ToString ();	
		} else if (_WeaponState == 4) {
			bulletText.text = currentBulletsMachineGan.ToString ();	
		}
		pistolMuzzle.SetActive (false);
		// Rifle and machine-gun objects are touched only when machineGunMuzzle is assigned.
		if (machineGunMuzzle != null) {
			machineGunMuzzle.SetActive (false);
			machineGun.SetActive (false);

			rifleMuzzle.SetActive (false);
			rifle.SetActive (false);
		}
		bulletText.enabled = false;

		helicopter.SetActive (false);

		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}

		jabSphereCollider = GetComponent<SphereCollider> ();
		jabSphereCollider.enabled = false;
			
		// The first ParticleSystem among the children serves as the blood effect for every hit.
		bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
		bloodParticleSystem.Stop ();

		SetRadarPoint ();
		SetRadarCarPoint ();

		SwitchCanvasControlCar (false);

		iconPistol.SetActive (false);
		iconRifle.SetActive (false);
		iconMachinGun.SetActive (false);
		iconBat.SetActive (false);
		iconHand.SetActive (true);
		pistol.SetActive (false);

		bat.SetActive (false);
		iconShoot.SetActive (false);
		iconCar.SetActive (true);
		iconStrike.SetActive (true);
		// The three fight sounds at indices 11 to 13 are fetched only when the kick icon exists.
		// Otherwise they stay null, and the strike coroutines check for null before playing them.
		if(iconKick != null) {
			iconKick.SetActive (true);

			batStrikeAudio = GetComponents<AudioSource> ()[11];
			jabAudio = GetComponents<AudioSource> () [12];
			kickAudio = GetComponents<AudioSource> () [13];
		}

		// Audio sources are taken by their order on the GameObject, so indices 0 to 15 must match
		// the component order on the object.
		shootAudio = GetComponents<AudioSource> ()[0];
		alarmAudio = GetComponents<AudioSource> ()[1];
		alarm1Audio = GetComponents<AudioSource> ()[2];
		shootEmptyAudio = GetComponents<AudioSource> ()[3];
		doorOpen = GetComponents<AudioSource> ()[4];
		doorClose = GetComponents<AudioSource> ()[5];
		carOut = GetComponents<AudioSource> ()[6];
		pistolReload = GetComponents<AudioSource> ()[7];
		moneyTake = GetComponents<AudioSource> ()[8];
		strikeAudio = GetComponents<AudioSource> ()[9];
		policeSuroundAudio = GetComponents<AudioSource> ()[10];
		shootRifleAudio = GetComponents<AudioSource> ()[14];
		stopCarAudio = GetComponents<AudioSource> ()[15];

		UpdateTextMoney (0,false);

		PoliceWalkScript._IsStartShootingTrigger = false;

		SetStars ();

		string appKey = "YOUR_APPODEAL_APP_KEY";
		AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck ();
		// Initialises interstitial, rewarded and non-skippable video, then registers this object
		// for all four callback sets, including skippable video.
		AppodealAds.Unity.Api.Appodeal.initialize(appKey, AppodealAds.Unity.Api.Appodeal.INTERSTITIAL |  AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO |  AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO);
		AppodealAds.Unity.Api.Appodeal.setInterstitialCallbacks(this);
		AppodealAds.Unity.Api.Appodeal.setSkippableVideoCallbacks(this);
		AppodealAds.Unity.Api.Appodeal.setRewardedVideoCallbacks(this);
		AppodealAds.Unity.Api.Appodeal.setNonSkippableVideoCallbacks(this);

		// Saved so the player can be reparented after leaving a car, since SeatInCarAnimation2
		// parents it to the driven car.
		parentMainPlayer = transform.parent;
	}

	/// <summary>
	/// Time of the last Update tick. TakeDamageFromBullet also uses it for a small height variation
	/// of the blood effect.
	/// </summary>
	private float lastTickTime;
	private bool isShonenHelpMenuExit = false;

	float distPersonForFight ;
	int sec ;
	/// <summary>
	/// All work runs at most once every 0.25 s, so every rate in RunIndicator is per tick rather
	/// than per frame.
	/// </summary>
	void Update () {
		if (lastTickTime + 0.25f < Time.time) {
			// Keeps the shooting joystick at the walking joystick's speed, so drawing a firearm
			// does not change movement speed.
			joystickShootScript.tmSpeed = joystickScript.tmSpeed;
			RunIndicator ();
			lastTickTime = Time.time;

			// Below three stars, pedestrians stop fleeing once lastTimeCrime plus 7 s per star has
			// passed. With one star and a crime at t = 100, fleeing ends after t = 107.
			if (WalkinPersonScript.needRun && _CurrentStar < 3 && lastTimeCrime + timeLastCrimeMinStopRun * _CurrentStar < Time.time) {
				WalkinPersonScript.needRun = false;
			}

			// Each escalation step calls SetStars once, guarded by _IsStartCatch or a launched
			// flag, so the star images are not recoloured every tick.
			if (_CurrentStar >= 2 && !PoliceWalkScript._IsStartCatch) {
				PoliceWalkScript._IsStartCatch = true;
				SetStars ();
			}
			if (_CurrentStar == 2 && Time.time - _Star2LastTimeSet > 60f) {
				_CurrentStar = 1;
				SetStars ();
			}
			// Nothing shown here clears the launched flags, so each reinforcement wave starts at
			// most once per scene load.
			if (_CurrentStar >= 3) {
				if (!policeCarFirstAdditionalLaunched) {
					StartCoroutine (LaunchPoliceCarsFirstAdditional ());
					policeCarFirstAdditionalLaunched = true;
					SetStars ();
				}
				WalkinPersonScript.needRun = true;
			}
			if (_CurrentStar >= 5 && !policeCarAdditionalLaunched) {
				StartCoroutine (LaunchPoliceCarsAdditional ());
				policeCarAdditionalLaunched = true;
				SetStars ();
			}

			// The voice coroutine clears its own flag and _IsPoliceSuround after 20 s, so the
			// warning repeats at most every 20 s.
			if (_IsPoliceSuround && !_IsDead && !isPoliceSuroundVoicePlaing) {
				StartCoroutine (PoliceSuroundVoice ());
			}

			// isHelicopterInAir is cleared only in TakeDead, so the helicopter and its hint appear
			// once per life.
			if (_CurrentStar > 4 && !isHelicopterInAir && !_IsDead) {
				helicopter.SetActive (true);
				isHelicopterInAir = true;
				StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HelicopterMessage[GameControllerScript._currentLang]));
			}

			// Re-aims the reticle every tick while a firearm is selected and no strike or shot is
			// running.
			if (_WeaponState > 1 && !_IsFindingAimForShoot && !_IsJabStrikeShootNow) {
				StartCoroutine (FindAimForShoot ());
			}
		}
	}
	/// <summary>
	/// Unity calls this with false when the app resumes. The joystick is reset then so a touch held
	/// at pause time does not keep moving the player.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		
		if(pauseStatus == false && !_IsDead ) {
			ReactivateJoystick ();
		}
	}
	/// <summary>
	/// Toggling activated off and on resets the joystick's state. The method then releases the
	/// movement lock and chooses idle by weapon class.
	/// </summary>
	void ReactivateJoystick() {

		joystickScript.activated = false;

		joystickScript.activated = true;

		UpButtonNotMoving(false);

		isRun = false;
		isWalk = false;
		if (_WeaponState < 3) {
			animControll.SetTrigger("Idle");
		} else {
			animControll.SetTrigger("IdleRifle");
		}
	}

	/// <summary>
	/// A hit by a car: re-applies the current weapon setup, takes 10 health and plays Slip. It then
	/// disables the joystick until RestartAfterAccidentByCar turns it back on.
	/// </summary>
	public void AccidentByCar() {
		if (_IsDead) {
			return;
		}
		if (_WeaponState > 0) {
			SetWeaponState (false);
		}

		currentHealth -= 10;
		healthSlider.value = currentHealth / 100f;
		animControll.SetTrigger ("Slip");

		if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) {
			StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
		}

		joystickScript.enabled = false;
		StartCoroutine (RestartAfterAccidentByCar ());
	}
	/// <summary>
	/// Holds isJabbing for half a second to block strikes and movement. Health below zero goes
	/// straight to TakeDead and leaves the joystick disabled.
	/// </summary>
	public IEnumerator RestartAfterAccidentByCar() {
		isJabbing = true;
		if (currentHealth < 0) {
			StartCoroutine (TakeDead(null));
		} else {
			yield return new WaitForSeconds (0.5f);
			joystickScript.enabled = true;;

			StartStopAnimation ();
		}
		isJabbing = false;
	}

	/// <summary>
	/// Starting a run restores full speed and normal animation speed. The trigger fires only on
	/// entering the run, so repeated joystick calls do not restart the animation.
	/// </summary>
	public void StartRunAnimation() {

		if (!isRun) {
			
			joystickScript.tmSpeed = tmSpeedCurrent;


			animControll.speed = 1f;
			if (_WeaponState < 3) {
				animControll.SetTrigger ("Run");
			} else {
				animControll.SetTrigger ("RunRifle");
			}
			isRun = true;

		} 
		isWalk = false;
	}
	/// <summary>
	/// Set while PunchAwayPeople runs, so touching more pedestrians does not start a second barge.
	/// </summary>
	bool isRunPunching = false;
	/// <summary>
	/// Called on every joystick move. Any busy state zeroes speed and locks the joystick onto the
	/// dummy transform. Otherwise the stick magnitude picks the gait: a run above 0.55 when not in
	/// fight mode and speed is above 4, else a walk; in fight mode the player walks at speed 1
	/// facing the opponent.
	/// </summary>
	public void MovingByJoyStick(Vector2 vectorMove) {
		if (isJabbing || isResting  || isByDamage || isNotMovingButtonPressed || _IsSeatingInCar) {
			joystickScript.tmSpeed = 0f;
			UpButtonNotMoving (true);
			return;
		}

		joystickScript.tmSpeed = tmSpeedCurrent;

		if (_IsTightToRun) {
			StartCoroutine (StartTightToRun ());
		}

		// At magnitude 0.8 and tmSpeedCurrent 6 the player runs. After exhaustion tmSpeedCurrent
		// is 2 for seven seconds, so neither the run nor the scaled walk applies and the walk
		// keeps speed 2.
		if (!isReadyFight && canRun && vectorMove.magnitude > 0.55f && tmSpeedCurrent > 4f) {
			StartRunAnimation ();
		} else if (canWalk) {
			StartWalkAnimation ();


			if (isReadyFight) {
				joystickScript.tmSpeed = 1f;
				animControll.speed = vectorMove.magnitude * 1f;

				if (_personForFight != null) {
					// The look target is lifted to the player's own height, so the player turns
					// only around the vertical axis.
					transform.LookAt (_personForFight.transform.position + new Vector3 (0, transform.position.y - _personForFight.transform.position.y, 0));
				}

			} else if(tmSpeedCurrent > 4f) {
				// At magnitude 0.4 and speed 6, movement speed is 4.2 and animation speed is 1.0.
				joystickScript.tmSpeed = tmSpeedCurrent * 0.7f;
				animControll.speed = vectorMove.magnitude * 2.5f;
			}
		

		} else {
			StartStopAnimation ();
		}
	}
	/// <summary>
	/// Copies the camera's yaw into both joysticks whenever the look pad moves, so stick directions
	/// stay relative to the camera.
	/// </summary>
	public void MovingByTouchPad(Vector2 vectorMove) {
		if (joystickScript.isActiveAndEnabled ) {
			joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
		}
		if (joystickShootScript.isActiveAndEnabled ) {
			joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
		}
	}
	/// <summary>
	/// Picks the walk trigger by weapon: the rifle walk for 3 and 4, the fight walk for hands or
	/// bat in fight mode when not mid-strike or hit, and the normal walk otherwise. It fires only
	/// on entering the walk.
	/// </summary>
	public void StartWalkAnimation() {
		isRunPunching = false;

		if (!isWalk) {

			if (_WeaponState < 3) {
				if (isReadyFight && _WeaponState < 2) {
					if (!isJabbing && !isByDamage) {
						animControll.SetTrigger ("WalkFight");
					}
				} else {
					animControll.SetTrigger ("Walk");
				}
			} else {
				animControll.SetTrigger ("WalkRifle");
			}
			if (joystickScript.isActiveAndEnabled ) {
				joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
			}
			if (joystickShootScript.isActiveAndEnabled ) {
				joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
			}
			isWalk = true;
		}
		isRun = false;

		// Once police have left their cars, slowing to a walk silences both alarms.
		if (PoliceWalkScript._IsPoliceLaunchedFromCar) {
			alarmAudio.Stop ();
			alarm1Audio.Stop ();
		}
	}

	/// <summary>
	/// Does nothing while movement is locked, so a strike's animation is not cut short. In fight
	/// mode it returns to the fight stance instead of idle.
	/// </summary>
	public void StartStopAnimation() {
		isRunPunching = false;
		if (isNotMovingButtonPressed) {
			return;
		}

		if (!_IsDead) {
			if(isReadyFight) {
				SetReadyFight ();	
			} else {
				if (_WeaponState < 3) {
					animControll.SetTrigger ("Idle");
				} else {
					animControll.SetTrigger ("IdleRifle");
				}
			}

			isRun = false;
			isWalk = false;
		}
	}

	private bool exists = false;

	/// <summary>
	/// After 0.05 s drops to idle and shows the drawn firearm, its reticle and ammo count. It also
	/// swaps the walking joystick and strike pad for the shooting joystick and shoot pad.
	/// </summary>
	public IEnumerator StopForShooting() {
		yield return new WaitForSeconds (0.05f);

		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}

		if (_WeaponState == 2) {
			pistol.SetActive (true);
			pistolAim.SetActive (true);
			bulletText.enabled = true;

			joystickScript.enabled = false;
			joystickShootScript.enabled = true;

			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
		} else if (_WeaponState == 3) {
			rifle.SetActive (true);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;

			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
		} else if (_WeaponState == 4) {
			machineGun.SetActive (true);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;

			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
		}
	}
	public void SwithCars() {
		cars.SetActive (!cars.activeSelf);
	}
	/// <summary>
	/// Both buttons lock movement before starting their coroutine, and the coroutine releases the
	/// lock at its end.
	/// </summary>
	public void StartJabAnimation() {
		if (!isJabbing && !isByDamage && !_IsSeatingInCar) {
			UpButtonNotMoving (true);
			StartCoroutine (StartJab ());
		}
	}
	public void StartKickAnimation() {
		if (!isJabbing && !isByDamage && !_IsSeatingInCar) {
			UpButtonNotMoving (true);
			StartCoroutine (StartKickStrike ());
		}
	}

	/// <summary>
	/// A jab takes about 1.3 s: a 0.25 s windup, the hitbox on for 0.6 s, 0.2 s of recovery, then
	/// 0.25 s before movement unlocks. Random.Range(0, 3) picks Jab, Jab1 or Jab2, and Jab1 counts
	/// as a body hit.
	/// </summary>
	public IEnumerator StartJab() {
		if (CheckNearByWalkingPersons ()) {
			SetReadyFight (); 
		}	
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 1;
		joystickScript.tmSpeed = 0f;
		animControll.speed = 2.5f;

		int randJab = Random.Range (0,3);
		string jabStr = "Jab";
		if (randJab > 0) {
			jabStr += randJab.ToString ();
		}
		if (randJab == 1) {
			_IsHeadStrike = false;
		} else {
			_IsHeadStrike = true;
		}

		// Within 2.4 units of the target, the player turns to it and is placed 1.4 units in front
		// of it so the hitbox lands. The change in rotation.y is added to the joystick's extra
		// rotation.
		if (_personForFight != null && _personForFight.distance < 2.4f ) {
			float prevRotationY = transform.rotation.y;
			transform.LookAt (_personForFight.transform.position + new Vector3 (0, transform.position.y - _personForFight.transform.position.y, 0));
			transform.position = _personForFight.transform.position - (transform.forward * 1.4f);
			joystickScript.tmAdditionnalRotation += (prevRotationY - transform.rotation.y);
		}

		animControll.SetTrigger (jabStr);
		yield return new WaitForSeconds (0.25f);
		jabSphereCollider.enabled = true;

		if (jabAudio != null) {
			jabAudio.Play ();
		}
		yield return new WaitForSeconds (0.6f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.2f);
		animControll.speed = 1f;
		isJabbing = false;

		_IsJabStrikeShootNow = false;
		// The exit-menu hint shows once, after the first jab made while still on waypoint 0.
		if (!isShonenHelpMenuExit && GameControllerScript._currentWayPoint == 0) {
			isShonenHelpMenuExit = true;
			StartCoroutine (ShowTextImageMessageHelp (TalkigsScript.ExitMenuMessage [GameControllerScript._currentLang]));
		}

		isWalk = false;
		isRun = false;

		// Scanning again after the strike updates fight mode, so the stance ends when no one is
		// within reach.
		CheckNearByWalkingPersons ();

		// Zeroes the x component of the rotation quaternion so LookAt and lunges do not leave the
		// player tilted.
		transform.rotation = new Quaternion (0,transform.rotation.y,transform.rotation.z,transform.rotation.w);
		yield return new WaitForSeconds (0.25f);
		UpButtonNotMoving (false);
		if (!isReadyFight && !joystickScript.isTurnAndMove) {
			joystickScript.isTurnAndMove = true;
		}
		}
	/// <summary>
	/// Follows the same pattern as StartJab with one animation that always counts as a head hit.
	/// The hitbox is on from 0.2 s to 0.4 s, and movement unlocks 0.75 s after recovery. It snaps
	/// to any opponent found within the 3-unit scan, with no extra distance check.
	/// </summary>
	public IEnumerator StartBatStrike() {
		CheckNearByWalkingPersons ();
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		joystickScript.tmSpeed = 0f;

		_IsHeadStrike = true;

		if (_personForFight != null) {
			float prevRotationY = transform.rotation.y;
			transform.LookAt (_personForFight.transform.position + new Vector3 (0, transform.position.y - _personForFight.transform.position.y, 0));
			transform.position = _personForFight.transform.position - (transform.forward * 1.4f);
			joystickScript.tmAdditionnalRotation += (prevRotationY - transform.rotation.y);
		}

		animControll.speed = 1.2f;
		animControll.SetTrigger ("BiteStrike");
		yield return new WaitForSeconds (0.2f);
		jabSphereCollider.enabled = true;
		if (batStrikeAudio != null) {
			batStrikeAudio.Play ();
		}
		yield return new WaitForSeconds (0.2f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		isJabbing = false;
		animControll.speed = 1f;

		_IsJabStrikeShootNow = false;

		isWalk = false;
		isRun = false;

		CheckNearByWalkingPersons ();

		transform.rotation = new Quaternion (0,transform.rotation.y,transform.rotation.z,transform.rotation.w);
		yield return new WaitForSeconds (0.75f);
		UpButtonNotMoving (false);
		if (!isReadyFight && !joystickScript.isTurnAndMove) {
			joystickScript.isTurnAndMove = true;
		}
	}

	/// <summary>
	/// Random.Range(0, 4) picks Kick, Kick1, Kick2 or Kick3, and Kick1 is a body hit. The power
	/// multiplier is 2, and the snap range is 2.5 units instead of the jab's 2.4.
	/// </summary>
	public IEnumerator StartKickStrike() {
		CheckNearByWalkingPersons ();
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		_HandStrikePowerMulty = 2;
		joystickScript.tmSpeed = 0f;
		animControll.speed = 1.2f;

		int randKick = Random.Range (0,4);
		string kickStr = "Kick";
		if (randKick > 0) {
			kickStr += randKick.ToString ();
		}
		if (randKick == 1) {
			_IsHeadStrike = false;
		} else {
			_IsHeadStrike = true;
		}


		if (_personForFight != null && _personForFight.distance < 2.5f ) {
			float prevRotationY = transform.rotation.y;
			transform.LookAt (_personForFight.transform.position + new Vector3 (0, transform.position.y - _personForFight.transform.position.y, 0));
			transform.position = _personForFight.transform.position - (transform.forward * 1.4f);
			joystickScript.tmAdditionnalRotation += (prevRotationY - transform.rotation.y);
		}

		animControll.SetTrigger (kickStr);
		if(kickAudio != null) {
			kickAudio.Play ();
		}
		yield return new WaitForSeconds (0.2f);
		jabSphereCollider.enabled = true;
		yield return new WaitForSeconds (0.2f);
		jabSphereCollider.enabled = false;
		yield return new WaitForSeconds (0.25f);
		isJabbing = false;
		_IsJabStrikeShootNow = false;

		isWalk = false;
		isRun = false;
		animControll.speed = 1f;

		CheckNearByWalkingPersons ();

		transform.rotation = new Quaternion (0,transform.rotation.y,transform.rotation.z,transform.rotation.w);
		yield return new WaitForSeconds (0.25f);
		UpButtonNotMoving (false);
		if (!isReadyFight && !joystickScript.isTurnAndMove) {
			joystickScript.isTurnAndMove = true;
		}
	}




	/// <summary>
	/// Called each tick from Update. The clock shows whole seconds of Time.time plus additionalTime
	/// as mm:ss, so 125 gives 02:05.
	/// </summary>
	public void RunIndicator() {
		sec =(int) (Time.time + additionalTime);
		secT = (sec % 60).ToString ();
		if (sec % 60 < 10) {
			secT = "0" + secT;
		}
		minT = (sec / 60).ToString ();
		if (sec / 60 < 10) {
			minT = "0" + minT;
		}

		currentTimeText.text = minT + ":" + secT;

		if (currentRunEnergy != sliderRun.fillAmount) {
			sliderRun.fillAmount = currentRunEnergy;
		}
		// Running adds 0.015 × currentRunEnergyCoefMulty per tick. At multiplier 1, stamina fills
		// from 0 to 1 in about 67 ticks, roughly 17 s. Reaching 1 stops the player and starts
		// RestFromRun.
		if (isRun) {
			currentRunEnergy += 0.015f * currentRunEnergyCoefMulty;
			if (currentRunEnergy >= 1f) {
				isResting = true;
				StartStopAnimation ();
				StartCoroutine (RestFromRun ());
				canRun = false;
				canWalk = false;
			}
		} else {
			if (currentRunEnergy > 0f) {
				currentRunEnergy-= 0.02f;
				if (currentRunEnergy < 0.25) {
					canRun = true;
					joystickScript.tmSpeed =tmSpeedStart;
				}
			}
		}

		if ( sec % 30 == 0 && sec > 10 && sec < 30 && sec > lastAppodealShow && cars.activeSelf && cars.activeInHierarchy) {
			if (AppodealAds.Unity.Api.Appodeal.isLoaded (AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO)) {
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO);
			} else {
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			}
			lastAppodealShow = sec;
		}

		// Ads fire only on multiples of 10 s and more than 120 s after the last one; after a show
		// at 130, the next chance is 260. Storing sec stops a repeat within the same second,
		// because this runs four times per second. Non-skippable video is used when loaded,
		// otherwise an interstitial.
		if ( sec % 10 == 0 && sec > 10 && sec  > lastAppodealShow + 120f && !isJabbing && cars.activeSelf && cars.activeInHierarchy) {
			if (AppodealAds.Unity.Api.Appodeal.isLoaded (AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO)) {
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.NON_SKIPPABLE_VIDEO);
			} else {
				AppodealAds.Unity.Api.Appodeal.show (AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
			}
			lastAppodealShow = sec;
		}

		// When the joystick is released but the animator is still in the running state, forces
		// idle. Rifle weapons check only the shooting joystick.
		if (!_IsSeatingInCar && !_IsCarControll) {
			if (_WeaponState < 3) {
				if ((joystickScript.enabled && !joystickScript.isOnDrag) || (joystickShootScript.enabled && !joystickShootScript.isOnDrag) ) {
					if (animControll.GetCurrentAnimatorStateInfo(0).IsName("running")) {
						animControll.SetTrigger ("Idle");
						isWalk = false;
						isRun = false;
					}
				}
			} else {
				if (joystickShootScript.enabled && !joystickShootScript.isOnDrag) {
					if (animControll.GetCurrentAnimatorStateInfo(0).IsName("rifle_run")) {
						animControll.SetTrigger ("IdleRifle");
						isWalk = false;
						isRun = false;
					}
				}
			}
		}

	}

	/// <summary>
	/// The exhaustion sequence: 0.7 s of the stop animation and 1 s of idle, during which isResting
	/// and canWalk block movement. The player then walks at a third of normal speed for 7 s before
	/// full speed and running return, about 8.7 s in all.
	/// </summary>
	public IEnumerator RestFromRun() {
		joystickScript.tmSpeed = 0f;
		tmSpeedCurrent = 0f;
		animControll.SetTrigger ("Stop");
		yield return new WaitForSeconds (0.7f);
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
		yield return new WaitForSeconds (1f);
		isResting = false;
		canWalk = true;
		isWalk = false;
		isRun = false;
		joystickScript.tmSpeed = tmSpeedStart/3f;
		tmSpeedCurrent = joystickScript.tmSpeed;

		yield return new WaitForSeconds (7f);
		canRun = true;
		joystickScript.tmSpeed = tmSpeedStart;
		tmSpeedCurrent = tmSpeedStart;

		isWalk = false;
		isRun = false;
	}

	/// <summary>
	/// Rebuilds the main radar list from the two named markers. GameObject.Find returns only active
	/// objects, so the markers must be active when this runs.
	/// </summary>
	public void SetRadarPoint() {
		RadarScript.trackedObjects.Clear ();

		RadarScript.trackedObjects.Add(GameObject.Find("CarRadarPoint"));

		RadarScript.trackedObjects.Add(GameObject.Find("TargetRadarPoint"));


		GetComponentInChildren<RadarScript> ().createRadarObjects ();
	}	
	/// <summary>
	/// Tracks only car markers within 30 units of the player at the time of the call, so the car
	/// radar list is a snapshot.
	/// </summary>
	public void SetRadarCarPoint() {
		RadarCarScript.trackedObjects.Clear ();

		GameObject[] listCarRadarPoints = GameObject.FindGameObjectsWithTag("CarRadarPoint");
		foreach (GameObject carRadarPoint in listCarRadarPoints) {
			if (Vector3.Distance (transform.position, carRadarPoint.transform.position) < 30f) {
				RadarCarScript.trackedObjects.Add (carRadarPoint);
			}
		}

		GetComponentInChildren<RadarCarScript> ().createRadarObjects ();
	}	

	/// <summary>
	/// The branches are tested in order and only the first match runs. An Enemy hit counts only
	/// from a sphere collider, judged by the collider's string form. A police bullet is hidden on
	/// contact, and the bullet's grandparent is passed as the shooter. The BiteStrike tag routes to
	/// TakeDamageFromBiteStrike.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		if (!isJabbing && !isByDamage && other.gameObject.tag == "Enemy" && other.ToString().Contains ("SphereCollider") ) {
			StartCoroutine (TakeDamageFromJab (other.transform));
		} else if (!isByDamage && other.gameObject.tag == "BulletPolice") {
			StartCoroutine (TakeDamageFromBullet (other.transform.parent.parent));
			other.gameObject.SetActive (false);
		} else if (!isByDamage && other.gameObject.tag == "BiteStrike") {
			StartCoroutine (TakeDamageFromBiteStrike (other.transform));
		} else if (other.gameObject.tag == "BulletMag") {
			if (_IsGotPistol || _IsGotRifle || _IsGotMachinGan) {
				currentBullets += 20;
				currentBulletsRifle += 15;
				currentBulletsMachineGan += 150;

				if (_WeaponState == 2) {
					bulletText.text = currentBullets.ToString ();
				} else if (_WeaponState == 3) {
					bulletText.text = currentBulletsRifle.ToString ();
				} else if (_WeaponState == 4) {
					bulletText.text = currentBulletsMachineGan.ToString ();
				}
				pistolReload.Play ();
			}
			other.gameObject.SetActive (false);
		} else if (other.gameObject.tag == "Pistol") {
			if (!_IsGotPistol) {
				_IsGotPistol = true;
			}
			currentBullets += 20;
			currentBulletsRifle += 15;
			currentBulletsMachineGan += 150;

			if (_WeaponState == 2) {
				bulletText.text = currentBullets.ToString ();
			} else if (_WeaponState == 3) {
				bulletText.text = currentBulletsRifle.ToString ();
			} else if (_WeaponState == 4) {
				bulletText.text = currentBulletsMachineGan.ToString ();
			}

			if (other.gameObject.GetComponentInParent<WalkinPersonScript>()) {
				other.gameObject.GetComponentInParent<WalkinPersonScript>().isHavePistol = false;
				other.gameObject.GetComponentInParent<WalkinPersonScript>().isReadyShoot = false;
			}
			other.gameObject.SetActive (false);
			pistolReload.Play ();
		} else if (other.gameObject.tag == "Bat") {
			if (!_IsGotBat) {
				_IsGotBat = true;
			}
			other.gameObject.SetActive (false);
		} else if (GameControllerScript._IsZombieGame && other.gameObject.tag != "Ground") {
			StartCoroutine (StopBeforeCollider ());
		} else if(!_IsFindingAimForShoot && other.gameObject.layer == LayerMask.NameToLayer("PeopleWalking")) { 
			_personForFight = other.GetComponent<WalkinPersonScript>();
			if (_personForFight != null && !isRunPunching && isRun && _personForFight.CurrentState < 6) {
				StartCoroutine (PunchAwayPeople ());
			}
		}
	}
	void Damage(Transform transformDamage) {
		StartCoroutine (TakeDamageFromJab (transformDamage));
	}

	/// <summary>
	/// Pushes the player back with a velocity change of 5, blocks walking for 1.25 s, then returns
	/// to idle at the current speed.
	/// </summary>
	public IEnumerator StopBeforeCollider() {
		isByDamage = true;
		joystickScript.tmSpeed = 0f;
		canWalk = false;

		GetComponent<Rigidbody> ().AddForce((-transform.forward) * 5,ForceMode.VelocityChange);
		animControll.SetTrigger ("Stop");
		yield return new WaitForSeconds (1.25f);
		if (_WeaponState < 3) {
			animControll.SetTrigger ("Idle");
		} else {
			animControll.SetTrigger ("IdleRifle");
		}
		joystickScript.tmSpeed = tmSpeedCurrent;

		canWalk = true;
		isWalk = false;
		isRun = false;
		isByDamage = false;
	}


	public void UpdateHealthSlider() {
		healthSlider.value = currentHealth / 100f;
	}
	/// <summary>
	/// A police bullet does 20 damage with no knockback or animation. The blood appears at chest
	/// height and faces the shooter's grandparent. Death comes at 0 or below on this path.
	/// </summary>
	public IEnumerator TakeDamageFromBullet(Transform transformDamage) {
		bloodParticleSystem.transform.position = (transform.position + new Vector3 (0,1.5f + (lastTickTime % 3)/15, 0)) - transformDamage.forward * 0.15f ;
		bloodParticleSystem.transform.LookAt (transformDamage.parent.parent);
		bloodParticleSystem.Play ();
		currentHealth -= 20;
		healthSlider.value = currentHealth / 100f;
		if (currentHealth <= 0) {
			StartCoroutine (TakeDead(transformDamage));
		} else if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) {
			StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
		}
		yield return null;
	}
	/// <summary>
	/// Disables the joystick and plays the hit reaction. After 0.1 s it applies a backward impulse
	/// of 400 and 10 damage. A survivor recovers for 0.4 s, then 0.75 s more, before input returns.
	/// </summary>
	public IEnumerator TakeDamageFromBiteStrike(Transform transformDamage) {
		joystickScript.activated = false;
		isByDamage = true;
		bloodParticleSystem.transform.position = (transform.position + new Vector3 (0,1.75f,0)) - transformDamage.forward * 0.1f ;
		bloodParticleSystem.transform.LookAt (transformDamage);
		bloodParticleSystem.Play ();
		if (currentHealth > 0) {
			animControll.SetTrigger ("TakeJab");
		}

		yield return new WaitForSeconds (0.1f);

		GetComponent<Rigidbody> ().AddForce((-transform.forward) * 400,ForceMode.Impulse);
		strikeAudio.Play ();
		currentHealth -= 10;
		healthSlider.value = currentHealth / 100f;
		if (currentHealth < 0) {
			StartCoroutine (TakeDead(null));
		} else {
			if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) {
				StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
			}

			yield return new WaitForSeconds (0.4f);

			if (currentHealth > 0) {
				if (isReadyFight) {
					animControll.SetTrigger ("ReadyFight");
				} else {
					if (_WeaponState < 3) {
						animControll.SetTrigger ("Idle");
					} else {
						animControll.SetTrigger ("IdleRifle");
					}
				}

				yield return new WaitForSeconds (0.75f);
			}
			isByDamage = false;

		}
		if (currentHealth >= 0) {
			transform.rotation = new Quaternion (0,transform.rotation.y,transform.rotation.z,transform.rotation.w);
			joystickScript.activated = true;
		}
	}

	/// <summary>
	/// Damage depends on the attacker's static strike info. Head hits do 8 with weapon code 10, 5
	/// below 10 and 15 above. Body hits do 3 up to code 10 and 15 above, so a code 30 head hit
	/// takes 100 down to 85.
	/// </summary>
	public IEnumerator TakeDamageFromJab(Transform transformDamage) {
		isByDamage = true;

		UpButtonNotMoving(true);

		yield return new WaitForSeconds (0.1f);

		if(WalkinPersonScript._IsHeadStrike) {
			if(WalkinPersonScript._WeaponStrike == 10) {
				currentHealth -= 8;
			} else 	if(WalkinPersonScript._WeaponStrike < 10) {
				currentHealth -= 5;
			} else if(WalkinPersonScript._WeaponStrike > 10) {
				currentHealth -= 15;
			}

		} else 	if(WalkinPersonScript._WeaponStrike <= 10) {
			currentHealth -= 3;
		} else if(WalkinPersonScript._WeaponStrike > 10) {
			currentHealth -= 15;
		}

		if (currentHealth > 0) {
			if(WalkinPersonScript._IsHeadStrike) {
				animControll.speed = 2f;
				animControll.SetTrigger ("TakeJab");
			} else {
				animControll.speed = 3f;
				animControll.SetTrigger ("TakeBody");
			}

			// Blood shows only for a head hit with code 10 or any hit with code 30.
			if( (WalkinPersonScript._IsHeadStrike && WalkinPersonScript._WeaponStrike == 10) ||  WalkinPersonScript._WeaponStrike == 30) {
				bloodParticleSystem.transform.position = (transform.position + new Vector3 (0,1.75f,0)) - transformDamage.forward * 0.1f ;
				bloodParticleSystem.transform.LookAt (transformDamage);
				bloodParticleSystem.Play ();
			}
		}
		strikeAudio.Play ();
		healthSlider.value = currentHealth / 100f;
		if (currentHealth < 0) {
			StartCoroutine (TakeDead(null));
		} else {
			if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShowen) {
				StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
			}
			yield return new WaitForSeconds (0.4f);

			// Recovery is 0.4 s when the player was still moving and 0.65 s when standing;
			// movement unlocks at the end either way.
			if (isWalk || isRun) {
				isWalk = false;
				isRun = false;
				isByDamage = false;
			} else {
				if (currentHealth >= 0) {
					isWalk = false;
					isRun = false;
					yield return new WaitForSeconds (0.25f);
				}
				isByDamage = false;
			}
		}

		if (currentHealth >= 0) {
			transform.rotation = new Quaternion (0,transform.rotation.y,transform.rotation.z,transform.rotation.w);
		}

		animControll.speed = 1f;
		UpButtonNotMoving(false);
	}

	/// <summary>
	/// Switches the full control set between car and foot. Into the car: car images on, person
	/// images off, car joystick only, colliders off, rigidbody kinematic without gravity, and body
	/// meshes hidden so the player rides invisibly. Out of the car: the reverse, with the strike
	/// pad for hands and bat and the shoot pad for firearms.
	/// </summary>
	public void SwitchCanvasControlCar(bool isToCar) {
		if (isToCar) {

			Image[] imgs = canvasControl.GetComponentsInChildren <Image> ();
			foreach (Image img in imgs) {
				if (img.gameObject.tag == "CarControl") {
					img.enabled = true;
				} else if (img.gameObject.tag == "PersonControl") {
					img.enabled = false;
				}
			}

			// Hands the fuel slider to the driven car's CarPlayerScript.
			if (_CarFuelSlider != null) {
				_CarFuelSlider.SetActive (true);
				_CarGangedForDrive.GetComponent<CarPlayerScript> ()._CarFuelSlider = _CarFuelSlider.GetComponentInChildren<Slider> ();
			}
			joystickScript.enabled = false;
			joystickCarScript.enabled = true;
			joystickShootScript.enabled = false;
			touchPadShootScript.SetActive (false);
			touchPadStrikeScript.SetActive (false);

			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (true);
			} 

			_IsCarControll = true;

			GetComponent<BoxCollider> ().enabled = false;
			GetComponent<CapsuleCollider> ().enabled = false;
			GetComponent<Rigidbody> ().useGravity = false;
			GetComponent<Rigidbody> ().isKinematic = true;

			SkinnedMeshRenderer[] skins = GetComponentsInChildren<SkinnedMeshRenderer> ();
			foreach (SkinnedMeshRenderer skin in skins) {
				skin.enabled = false;
			}
			// Hides the car radar and its camera while driving.
			GetComponent<RadarCarScript> ()._IsShown = false;
			if (GameObject.Find ("RadarCarCamera").GetComponent<Camera>()) {
				GameObject.Find ("RadarCarCamera").GetComponent<Camera> ().enabled = false;
			}
			_CarGangedForDrive.GetComponent<Rigidbody> ().angularDrag = 0.05f;

			// Hides the drivers of both cars once the player takes over.
			if (_CarGangedNav.GetComponentInChildren<DriverScript> () && _CarGangedNav.GetComponentInChildren<DriverScript> ().gameObject) {
				_CarGangedForDrive.GetComponentInChildren<DriverScript> ().gameObject.SetActive (false);
				_CarGangedNav.GetComponentInChildren<DriverScript> ().gameObject.SetActive (false);
			}
			animControll.SetTrigger ("Idle");
		} else {

			Image[] imgs = canvasControl.GetComponentsInChildren <Image> ();
			foreach (Image img in imgs) {
				if (img.gameObject.tag == "CarControl") {
					img.enabled = false;
				} else if (img.gameObject.tag == "PersonControl") {
					img.enabled = true;
				}
			}

			joystickScript.enabled = true;
			joystickCarScript.enabled = false;
			joystickShootScript.enabled = false;

			_CarFuelSlider.SetActive (false);
			_IsCarControll = false;

			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (false);
			}

			GetComponent<BoxCollider> ().enabled = true;
			GetComponent<CapsuleCollider> ().enabled = true;
			GetComponent<Rigidbody> ().useGravity = true;
			GetComponent<Rigidbody> ().isKinematic = false;

			SkinnedMeshRenderer[] skins = GetComponentsInChildren<SkinnedMeshRenderer> ();
			foreach (SkinnedMeshRenderer skin in skins) {
				skin.enabled = true;
			}
			GetComponent<RadarCarScript> ()._IsShown = true;
			if (GameObject.Find ("RadarCarCamera") && GameObject.Find ("RadarCarCamera").GetComponent<Camera>()) {
				GameObject.Find ("RadarCarCamera").GetComponent<Camera> ().enabled = true;
			}
			if (_WeaponState < 2) {
				touchPadStrikeScript.SetActive (true);
				touchPadShootScript.SetActive (false);
			} else {
				touchPadStrikeScript.SetActive (false);
				touchPadShootScript.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Re-applies the control UI for the current mode without the physics changes of
	/// SwitchCanvasControlCar. On foot it also resets movement speed and the weapon HUD, then
	/// refreshes the mission text.
	/// </summary>
	public void RefreshControlCanvas() {
		if (_IsCarControll) {
			pointForStopCars = _CarGangedForDrive.transform;

			Image[] imgs = canvasControl.GetComponentsInChildren <Image> ();
			foreach (Image img in imgs) {
				if (img.gameObject.tag == "CarControl") {
					img.enabled = true;
				} else if (img.gameObject.tag == "PersonControl") {
					img.enabled = false;
				}
			}

			joystickScript.enabled = false;
			joystickCarScript.enabled = true;
			joystickShootScript.enabled = false;
			touchPadShootScript.SetActive (false);
			touchPadStrikeScript.SetActive (false);

			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (true);
			}
		} else {
			// On foot, cars stop for the player's own transform.
			pointForStopCars = gameObject.transform;
			Image[] imgs = canvasControl.GetComponentsInChildren <Image> ();
			foreach (Image img in imgs) {
				if (img.gameObject.tag == "CarControl") {
					img.enabled = false;
				} else if (img.gameObject.tag == "PersonControl") {
					img.enabled = true;
				}
			}

			joystickScript.enabled = true;
			tmSpeedCurrent = tmSpeedStart;
			joystickScript.tmSpeed = tmSpeedStart;
			joystickCarScript.enabled = false;
			joystickShootScript.enabled = false;

			if (carSppedText != null) {
				carSppedText.gameObject.SetActive (false);
			}

			if (_WeaponState == 0) {
				iconPistol.SetActive (false);
				iconRifle.SetActive (false);
				iconMachinGun.SetActive (false);
				iconBat.SetActive (false);
				iconHand.SetActive (true);
				iconShoot.SetActive (false);
				iconCar.SetActive (true);
				iconStrike.SetActive (true);
				if (iconKick != null) {
					iconKick.SetActive (true);
				}
				joystickShootScript.enabled = false;
				touchPadShootScript.SetActive (false);
				touchPadStrikeScript.SetActive (true);
				joystickScript.enabled = true;
				pistolAim.SetActive (false);
				bulletText.enabled = false;
				radarCarCamera.SetActive (true);
			} else 	if (_WeaponState == 1) {
				iconBat.SetActive (true);
				iconPistol.SetActive (false);
				iconRifle.SetActive (false);
				iconMachinGun.SetActive (false);
				iconHand.SetActive (false);
				iconShoot.SetActive (true);
				iconCar.SetActive (true);
				iconStrike.SetActive (true);
				if (iconKick != null) {
					iconKick.SetActive (true);
				}
				joystickShootScript.enabled = false;
				touchPadShootScript.SetActive (false);
				touchPadStrikeScript.SetActive (true);
				joystickScript.enabled = true;
				pistolAim.SetActive (false);
				bulletText.enabled = false;
				radarCarCamera.SetActive (false);
			} else if (_WeaponState == 2) {
				iconPistol.SetActive (true);
				iconRifle.SetActive (false);
				iconMachinGun.SetActive (false);
				iconHand.SetActive (false);
				iconBat.SetActive (false);
				iconShoot.SetActive (true);
				iconCar.SetActive (false);
				iconStrike.SetActive (false);
				if (iconKick != null) {
					iconKick.SetActive (false);
				}
				joystickScript.enabled = false;
				joystickShootScript.enabled = true;
				touchPadShootScript.SetActive (true);
				touchPadStrikeScript.SetActive (false);
				pistolAim.SetActive (true);
				bulletText.enabled = true;
				bulletText.text = currentBullets.ToString ();
				radarCarCamera.SetActive (false);
			} else if (_WeaponState == 3) {
				iconRifle.SetActive (true);
				iconPistol.SetActive (false);
				iconMachinGun.SetActive (false);
				iconHand.SetActive (false);
				iconBat.SetActive (false);
				iconShoot.SetActive (true);
				iconCar.SetActive (false);
				iconStrike.SetActive (false);
				if (iconKick != null) {
					iconKick.SetActive (false);
				}
				joystickScript.enabled = false;
				joystickShootScript.enabled = true;
				touchPadShootScript.SetActive (true);
				touchPadStrikeScript.SetActive (false);
				pistolAim.SetActive (true);
				bulletText.enabled = true;
				bulletText.text = currentBulletsRifle.ToString ();
				radarCarCamera.SetActive (false);
			} else if (_WeaponState == 4) {
				iconRifle.SetActive (false);
				iconPistol.SetActive (false);
				iconMachinGun.SetActive (true);
				iconHand.SetActive (false);
				iconBat.SetActive (false);
				iconShoot.SetActive (true);
				iconCar.SetActive (false);
				iconStrike.SetActive (false);
				if (iconKick != null) {
					iconKick.SetActive (false);
				}
				joystickScript.enabled = false;
				joystickShootScript.enabled = true;
				touchPadShootScript.SetActive (true);
				touchPadStrikeScript.SetActive (false);
				pistolAim.SetActive (true);
				bulletText.enabled = true;
				bulletText.text = currentBulletsMachineGan.ToString ();
				radarCarCamera.SetActive (false);
			}
		}
		SetMessageForMission ();
	}
	/// <summary>
	/// Maps the current waypoint to its mission line in the current language. Several waypoints
	/// share a text (2, 16, 22 and 28 all show Mission4String), and any waypoint not listed clears
	/// the text.
	/// </summary>
	public void SetMessageForMission() {
		if (GameControllerScript._currentWayPoint == 0) {
			missionInfo.text = TalkigsScript.Mission1String [GameControllerScript._currentLang];
		} else 	if (GameControllerScript._currentWayPoint == 4 || 
			GameControllerScript._currentWayPoint == 6 ||
			GameControllerScript._currentWayPoint == 8 ||
			GameControllerScript._currentWayPoint == 10 ||
			GameControllerScript._currentWayPoint == 12 ||
			GameControllerScript._currentWayPoint == 14  || 
			GameControllerScript._currentWayPoint == 18 || 
			GameControllerScript._currentWayPoint == 20 ||
			GameControllerScript._currentWayPoint == 24 ||
			GameControllerScript._currentWayPoint == 26 ||
			GameControllerScript._currentWayPoint == 30 ||
			GameControllerScript._currentWayPoint == 32)
		{
			missionInfo.text = TalkigsScript.Mission2String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 1) {
			missionInfo.text = TalkigsScript.Mission3String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 2 || GameControllerScript._currentWayPoint == 16 || 
			GameControllerScript._currentWayPoint == 22 || GameControllerScript._currentWayPoint == 28) {
			missionInfo.text = TalkigsScript.Mission4String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 3 || GameControllerScript._currentWayPoint == 17 || 
			GameControllerScript._currentWayPoint == 23 || GameControllerScript._currentWayPoint == 29 ||
			GameControllerScript._currentWayPoint == 35) {
			missionInfo.text = TalkigsScript.Mission5String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 5 || GameControllerScript._currentWayPoint == 19) {
			missionInfo.text = TalkigsScript.Mission6String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 7) {
			missionInfo.text = TalkigsScript.Mission7String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 9 || GameControllerScript._currentWayPoint == 25) {
			missionInfo.text = TalkigsScript.Mission8String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 11) {
			missionInfo.text = TalkigsScript.Mission9String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 13) {
			missionInfo.text = TalkigsScript.Mission10String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 15 || GameControllerScript._currentWayPoint == 21 || 
			GameControllerScript._currentWayPoint == 27) {
			missionInfo.text = TalkigsScript.Mission11String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 31) {
			missionInfo.text = TalkigsScript.Mission12String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 33) {
			missionInfo.text = TalkigsScript.Mission13String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 34) {
			missionInfo.text = TalkigsScript.Mission14String [GameControllerScript._currentLang];
		} else if(GameControllerScript._currentWayPoint == 36) {
			missionInfo.text = TalkigsScript.Mission15String [GameControllerScript._currentLang];
		} else {
			missionInfo.text = string.Empty;
		}
	}
	/// <summary>
	/// Gives every CarScript under cars the destination. While driving it first waits 1.5 s, then
	/// calls LaunchBackPoliceManInCar on each car 1.2 s apart. On foot, all cars are retargeted at
	/// once.
	/// </summary>
	public IEnumerator  SetNavDestnationForPoliceCar(Transform destinationT) {
		if (_IsCarControll) {
			yield return new WaitForSeconds (1.5f);
		}
		foreach (CarScript car in cars.GetComponentsInChildren<CarScript> ()) {
			car.positionPlayer = destinationT;
			if (_IsCarControll) {
				car.LaunchBackPoliceManInCar ();
				yield return new WaitForSeconds (1.2f);
			}
		}
		yield return null;
	}	
	/// <summary>
	/// Fuel UI, shown only while driving.
	/// </summary>
	public GameObject _CarFuelSlider;
	private Transform parentMainPlayer;
	/// <summary>
	/// Seat waypoints of the car being entered, shared between steps of SeatInCarAnimation2.
	/// </summary>
	private Transform[] listWayP;

	/// <summary>
	/// One button toggles: while driving it starts the exit sequence, and on foot it takes the
	/// nearby car only if undamaged and ready. The driven car is placed 0.1 below the world car
	/// with the same rotation. Its angular drag is set to 200 so it does not turn during seating;
	/// SeatInCarAnimation2 sets it back to 0.05.
	/// </summary>
	public void SitInCar() {		
		if (_CarGangedForDrive == null || _IsSeatingInCar || isJabbing) {
			return;
		}
			if (_IsCarControll) {
				StartCoroutine (SeatOutCarAnimation ());
			} else {
				CarScript carS = _CarGangedNav.GetComponentInChildren<CarScript> ();
				if (carS.currentCarHealth > 0 && carS._IsReadyForGanged) { 
					_CarGangedForDrive.transform.position = _CarGangedNav.transform.position + new Vector3 (0f, -0.1f, 0f);
					_CarGangedForDrive.transform.rotation = _CarGangedNav.transform.rotation;

					_CarGangedForDrive.GetComponent<Rigidbody> ().angularDrag = 200f;

					_CarGangedForDrive.SetActive (true);

					CameraCarTokenScript.tokenTransform = _CarGangedForDrive.transform;
					_CarGangedNav.SetActive (false);

					StartCoroutine (SeatInCarAnimation2 ());
				}
			}
	}
	/// <summary>
	/// Adds to the money total and redraws the label. Start calls it with 0 only to draw the label.
	/// </summary>
	public void UpdateTextMoney (int additionValue, bool needAudio) {
		
		currentMoney += additionValue;
		currentMoneyText.text = "$ " + currentMoney.ToString ();
		if (needAudio) {
			moneyTake.Play ();
		}
	}

	public void ExitApp() {
		Application.Quit ();
	}

	/// <summary>
	/// Walks the player around the car along wayPointToSeatCarList with the NavMeshAgent, advancing
	/// until point 3 is reached. It then plays the open, drag-out and seat animations. The walk
	/// gives up after about 100 checks made 0.1 s apart.
	/// </summary>
	public IEnumerator  SeatInCarAnimation()
	{
		_IsSeatingInCar = true;
		DriverScript driver = _CarGangedForDrive.GetComponentInChildren<DriverScript> ();

		animControll.SetTrigger ("Run");
		Transform[] listWayP = _CarGangedNav.GetComponentInChildren<CarScript> ().wayPointToSeatCarList;
		float distance = 0f;
		float distanceMin = 999999f;
		// Point 3 ends the walk. After finding the nearest point, the side of the car the player
		// stands on can move the start one step further along the path.
		int nearestTranIndex = 3;
		for (int i = 0; i < listWayP.GetLength(0); i++) {
			distance = Vector3.Distance (transform.position, listWayP [i].position);
			if (distance < distanceMin) {
				distanceMin = distance;
				nearestTranIndex = i;
			}
		}

		// A nearest point 1 lying left of the player, who faces the car, starts the walk at 2. A
		// nearest 0 on the right jumps to 4, and a nearest 4 on the right goes straight to 3.
		if (nearestTranIndex != 3) {
			transform.LookAt (_CarGangedNav.transform);
			Vector3 relativePoint = transform.InverseTransformPoint (listWayP [nearestTranIndex].position);
			if (nearestTranIndex < 3 && relativePoint.x < 0.0f) {
				nearestTranIndex++;
			} else 	if (nearestTranIndex == 4 && relativePoint.x > 0.0f) {
				nearestTranIndex = 3;
			} else 	if (nearestTranIndex == 0 && relativePoint.x > 0.0f) {
				nearestTranIndex = 4;
			} 
		}

		transform.LookAt (listWayP[nearestTranIndex]);

		NavMeshAgent nav = GetComponent<NavMeshAgent> ();
		nav.enabled = true;
		nav.destination = listWayP [nearestTranIndex].position;

		bool isBreaked = false;
		float countSec = 0f;
		while (!isBreaked) {
			countSec += 0.1f;
			if (countSec > 10f) {
				isBreaked = true;
				break;
			}

			if (!nav.pathPending) {
				if (nav.remainingDistance <= nav.stoppingDistance + 0.2f) {
					if (nearestTranIndex == 3) {
						isBreaked = true;
						break;
					}
					// The path runs 0 → 1 → 2 → 3 and 4 → 3, so the walk ends at point 3 unless
					// time runs out.
					if (nearestTranIndex == 4) {
						nearestTranIndex = 3;
					} else {
						nearestTranIndex++;
					}
					nav.destination = listWayP [nearestTranIndex].position;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		nav.enabled = false;

		animControll.SetTrigger ("Idle");
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger ("OpenCar");

		yield return new WaitForSeconds (0.9f);
		yield return new WaitForSeconds (0.4f);

		animControll.SetTrigger ("DragFromCar");
		transform.LookAt (listWayP [2] );
		driver.DragFronCar ();
		yield return new WaitForSeconds (0.6f);

		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger ("SeatCar");
		yield return new WaitForSeconds (0.2f);

		yield return new WaitForSeconds (0.5f);
		yield return new WaitForSeconds (0.1f);
		yield return new WaitForSeconds (0.7f);

		SwitchCanvasControlCar (true);
		_IsSeatingInCar = false;
	}
	/// <summary>
	/// The entry sequence SitInCar starts. It locks input and raises the driven car's drag
	/// 1000-fold so the car stays put. It walks to point 3, opens the door, drags out any driver
	/// and lowers the player by sittingMultyForHieght. Finally it closes the door, parents the
	/// player to the car, and switches controls, music and drag back.
	/// </summary>
	public IEnumerator  SeatInCarAnimation2()
	{
		isJabbing = true;
		_IsSeatingInCar = true;
		pointForStopCars = _CarGangedForDrive.transform;
		animControll.speed = 1f;
		DriverScript driver = _CarGangedForDrive.GetComponentInChildren<DriverScript> ();

		// The division by 1000 at the end undoes this; the two must stay paired or the car keeps
		// the extra drag.
		_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 1000;

		UpButtonNotMoving (true);

		mainCamera.transform.LookAt (transform);

		CarScript carS = _CarGangedNav.GetComponentInChildren<CarScript> ();
		listWayP = carS.wayPointToSeatCarList;

		float distance = 0f;
		float distanceMin = 999999f;
		int nearestTranIndex = 3;

		for (int i = 0; i < listWayP.GetLength(0); i++) {
			distance = Vector3.Distance (transform.position, listWayP [i].position);
			if (distance < distanceMin) {
				distanceMin = distance;
				nearestTranIndex = i;
			}
		}
		// Uses the same side rule as SeatInCarAnimation to choose the starting point.
		if (nearestTranIndex != 3) {
			transform.LookAt (_CarGangedNav.transform);
			Vector3 relativePoint = transform.InverseTransformPoint (listWayP [nearestTranIndex].position);
			if (nearestTranIndex < 3 && relativePoint.x < 0.0f) {
				nearestTranIndex++;
			} else 	if (nearestTranIndex == 4 && relativePoint.x > 0.0f) {
				nearestTranIndex = 3;
			} else 	if (nearestTranIndex == 0 && relativePoint.x > 0.0f) {
				nearestTranIndex = 4;
			} 
		}


		// Already within 1 unit of point 3, the player skips the walk and is placed on the point.
		if (nearestTranIndex == 3 && distanceMin < 1f) {
			animControll.SetTrigger ("Idle");
			transform.position = listWayP [nearestTranIndex].position;
		} else {
			animControll.SetTrigger ("Run");
			transform.LookAt (listWayP[nearestTranIndex]);

			NavMeshAgent nav = GetComponent<NavMeshAgent> ();
			nav.enabled = true;
			nav.destination = listWayP [nearestTranIndex].position;

			bool isBreaked = false;
			float countSec = 0f;
			while (!isBreaked) {
				countSec += 0.1f;
				// After about 20 checks (2 s), the player is placed at point 3 and the walk ends.
				if (countSec > 2f) {
					isBreaked = true;
					transform.position = listWayP [3].position;
					break;
				}

				if (!nav.pathPending) {
					if (nav.remainingDistance <= nav.stoppingDistance  + 0.2f) {
						if (nearestTranIndex == 3) {
							isBreaked = true;
							break;
						}
						if (nearestTranIndex == 4) {
							nearestTranIndex = 3;
						} else {
							nearestTranIndex++;
						}
						nav.destination = listWayP [nearestTranIndex].position;
					}
				}
				yield return new WaitForSeconds(0.1f);
			}
			nav.enabled = false;
		}

		mainCamera.transform.LookAt (transform);
		transform.LookAt (_CarGangedNav.transform);
		animControll.SetTrigger ("OpenCar");
		joystickScript.enabled = false;

		// The camera jumps to the named scene object and looks at the player at the door.
		mainCamera.transform.position = GameObject.Find ("WaypointTargetObject").transform.position;
		mainCamera.transform.LookAt (transform);
		yield return new WaitForSeconds (0.9f);

		DoorOpenCloseScript door = _CarGangedForDrive.GetComponentInChildren<DoorOpenCloseScript> ();
		if (door != null) {
			door.OpenDoor ();
		} else {
			_CarGangedForDrive.GetComponent<CarPlayerScript> ().door.SetActive (true);
		}
		doorOpen.Play ();
		yield return new WaitForSeconds (0.2f);

		bat.SetActive (false);
		pistol.SetActive (false);
			if (machineGun != null) {
				rifle.SetActive (false);
				machineGun.SetActive (false);
			}
		briefcase.SetActive (false);

		// Only a car with a driver plays the drag-out. The player is moved to the car's exit point
		// and offset to line up with the driver.
		if (driver != null) {
			transform.position = carS._PointExitCar.transform.position;
			animControll.SetTrigger ("DragFromCar");
			transform.position +=  transform.forward * 0.9f;
			transform.position +=  transform.right * 0.2f;
			transform.LookAt (listWayP [2]);
			_CarGangedForDrive.GetComponentInChildren<DriverScript> ().DragFronCar ();
			yield return new WaitForSeconds (0.6f);
			carOut.Play ();
			transform.LookAt (_CarGangedNav.transform);
			yield return new WaitForSeconds (0.2f);
			transform.position -=  transform.forward * 0.4f;
		}
		animControll.SetTrigger ("SeatCar");
		// A car with an animated door lowers the player in steps timed to the animation. A car
		// without one shows and hides a door object and applies a single fixed offset.
		if (door != null) {
			if (driver != null) {
				transform.position +=  transform.forward * -0.35f * carS.sittingMultyForHieght;
			}
			yield return new WaitForSeconds (0.2f);
			GetComponent<Rigidbody> ().isKinematic = true;
			transform.position += new Vector3 (0,-0.35f * carS.sittingMultyForHieght,0);

			if (driver != null) {
				transform.position +=  transform.forward * 0.2f;
			}

			yield return new WaitForSeconds (0.2f);
			if (driver != null) {
				transform.position +=  transform.forward * -0.2f;
				transform.position +=  transform.right * -0.4f;
			}
			yield return new WaitForSeconds (0.95f);
		} else {
			GetComponent<Rigidbody> ().isKinematic = true;
			transform.position +=  transform.forward * -0.6f;
			transform.position += new Vector3 (0,-0.35f * carS.sittingMultyForHieght,0);
			transform.position +=  transform.right * 0.5f;
			yield return new WaitForSeconds (0.95f);
		}
	
		if (door != null) {
			door.CloseDoor ();
		} else {
			_CarGangedForDrive.GetComponent<CarPlayerScript> ().door.SetActive (false);
		}
		doorClose.Play ();
		yield return new WaitForSeconds (0.3f);

		carS._IsBeenGengedBefore = true;

		// Parenting makes the hidden player follow the car; SeatOutCarAnimation restores
		// parentMainPlayer.
		transform.parent = _CarGangedForDrive.transform;
		transform.LookAt (listWayP [2]);

		SwitchCanvasControlCar (true);

		_CarGangedForDrive.GetComponent<Rigidbody> ().angularDrag = 0.05f;
		_IsSeatingInCar = false;
		isJabbing = false;
		UpButtonNotMoving (false);

		gameControllerScript._backAction.Stop ();
		gameControllerScript._backActionCar.Play ();

		_CarGangedForDrive.GetComponent<Rigidbody> ().drag /= 1000;

		animControll.SetTrigger ("Drive");
	}
	/// <summary>
	/// Brakes the car by multiplying its drag in steps whose number depends on speed. It then
	/// copies the car's pose to the world car, unparents and shows the player, and plays the door
	/// and exit animations. Last it swaps the driven car back for the world car. Fuel driving is
	/// off for the whole sequence.
	/// </summary>
	public IEnumerator  SeatOutCarAnimation()	{
		isJabbing = true;
		_IsSeatingInCar = true;
		transform.LookAt (_CarGangedForDrive.transform);

		transform.rotation = new Quaternion(transform.rotation.x,transform.rotation.y,0f,transform.rotation.w);

		UnityStandardAssets.Vehicles.Car.CarController._CanDriveFuel = false;
		_CarGangedForDrive.GetComponent<CarPlayerScript> ().ShowNotVisibleWhileDrive ();
		// At speed 20, drag is multiplied by 5, then by 10 half a second later, then by 5000:
		// 250000 times over one second. Below 5, it jumps by 5000 at once.
		if (UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 5) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 15) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			if (stopCarAudio != null) {
				stopCarAudio.Play ();
			}
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 30) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;

			if (stopCarAudio != null) {
				stopCarAudio.Play ();
			}

			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else if(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 50) {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 3;
			yield return new WaitForSeconds (0.3f);

			if (stopCarAudio != null) {
				stopCarAudio.Play ();
			}
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		} else {
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 2;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 3;
			yield return new WaitForSeconds (0.3f);
			if (stopCarAudio != null) {
				stopCarAudio.Play ();
			}
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5;
			yield return new WaitForSeconds (0.3f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 10;
			yield return new WaitForSeconds (0.5f);
			_CarGangedForDrive.GetComponent<Rigidbody> ().drag *= 5000;
		}

		joystickCarScript.enabled = false;

		_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
		_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;


		transform.parent = parentMainPlayer;
		animControll.SetTrigger ("ExitCar");

		SkinnedMeshRenderer[] skins = GetComponentsInChildren<SkinnedMeshRenderer> ();
		foreach (SkinnedMeshRenderer skin in skins) {
			skin.enabled = true;
		}
		transform.position +=  transform.right * 0.2f;
		transform.position +=  transform.forward * 0.1f;

		mainCamera.transform.position = GameObject.Find ("WaypointTargetObject").transform.position;
		mainCamera.transform.LookAt (_CarGangedForDrive.transform);

		UpButtonNotMoving (true);
		yield return new WaitForSeconds (0.4f);
		DoorOpenCloseScript door = _CarGangedForDrive.GetComponentInChildren<DoorOpenCloseScript> ();
		if (door != null) {
			door.OpenDoor ();
		} else {
			_CarGangedForDrive.GetComponent<CarPlayerScript> ().door.SetActive (true);
		}
		doorOpen.Play ();
		yield return new WaitForSeconds (1f);

		transform.position += new Vector3 (0,0.4f,0);

		animControll.SetTrigger ("CloseCar");
		if (door != null) {
			yield return new WaitForSeconds (0.35f);
			door.CloseDoor ();
		} else {
			yield return new WaitForSeconds (0.55f);
			_CarGangedForDrive.GetComponent<CarPlayerScript> ().door.SetActive (false);
		}
		doorClose.Play ();
		yield return new WaitForSeconds (0.75f);
		animControll.SetTrigger ("Idle");

		SwitchCanvasControlCar (false);

		_CarGangedNav.GetComponentInChildren<CarScript> ()._IsOnRadarShown = true;

		transform.position = _CarGangedNav.GetComponentInChildren<CarScript> ()._PointExitCar.transform.position;
		
		StartCoroutine (SetNavDestnationForPoliceCar (transform));

		gameControllerScript._backActionCar.Stop ();
		gameControllerScript._backAction.Play ();

		if (_IsBriefCaseInHand) {
			briefcase.SetActive (true);
		}

		// Resets the rotation to the identity after the exit.
		transform.rotation = new Quaternion(0,0,0,1);
		_IsSeatingInCar = false;
		isJabbing = false;

		UpButtonNotMoving (false);

		// StartDrive and StopDrive assign drag outright, so the next drive input replaces whatever
		// factor the braking steps left.
		_CarGangedForDrive.GetComponent<Rigidbody> ().drag /= 1000;
		_CarGangedForDrive.SetActive (false);
		_CarGangedNav.SetActive (true);
		UnityStandardAssets.Vehicles.Car.CarController._CanDriveFuel = true;

		// Re-applies the HUD for the current weapon now that the foot controls are back.
		SetWeaponState (false);
	}

	/// <summary>
	/// With needIterate, the weapon advances to the next owned one: the state is incremented and
	/// wrapped after 4, and each unowned slot falls through to the next. Owning only the pistol
	/// cycles 0 → 2 → 0. Without needIterate the current state is re-applied. Nothing happens in a
	/// car, while seating, or with no weapon at all.
	/// </summary>
	public void SetWeaponState(bool needIterate) {
		if (_IsCarControll || _IsSeatingInCar || (!_IsGotBat && !_IsGotPistol && !_IsGotRifle && !_IsGotMachinGan)) {
			return;
		}

		if (needIterate) {
			_WeaponState++;
			if (_WeaponState > 4) {
				_WeaponState = 0;
			}
			if (_WeaponState == 1 && !_IsGotBat) {
				_WeaponState = 2;
			} 
			if (_WeaponState == 2 && !_IsGotPistol) {
				_WeaponState = 3;
			}
			if (_WeaponState == 3 && !_IsGotRifle) {
				_WeaponState = 4;
			}
			if (_WeaponState == 4 && !_IsGotMachinGan) {
				_WeaponState = 0;
			}
		}
		if (_WeaponState == 1) {
			animControll.SetTrigger ("Idle");
			iconPistol.SetActive (false);
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (true);
			pistol.SetActive (false);
			if (machineGun != null) {
				machineGun.SetActive (false);
				rifle.SetActive (false);
			}
			bat.SetActive (true);
			iconShoot.SetActive (true);
			iconCar.SetActive (true);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			joystickShootScript.enabled = false;
			touchPadShootScript.SetActive (false);
			touchPadStrikeScript.SetActive (true);
			joystickScript.enabled = false;
			joystickScript.enabled = true;
			pistolAim.SetActive (false);
			bulletText.enabled = false;
			radarCarCamera.SetActive (true);
		} else if(_WeaponState == 2) {
			animControll.SetTrigger ("Idle");
			iconPistol.SetActive (true);
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (false);
			iconShoot.SetActive (true);
			iconCar.SetActive (true);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			pistol.SetActive (true);
			if (machineGun != null) {
				machineGun.SetActive (false);
				rifle.SetActive (false);
			}
			bat.SetActive (false);
			joystickScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			bulletText.text = currentBullets.ToString ();
			radarCarCamera.SetActive (true);
		} else if(_WeaponState == 3) {
			iconRifle.SetActive (true);
			iconMachinGun.SetActive (false);
			iconPistol.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (false);
			iconShoot.SetActive (true);
			iconCar.SetActive (true);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			rifle.SetActive (true);
			if (machineGun != null) {
				machineGun.SetActive (false);
			}
			pistol.SetActive (false);
			bat.SetActive (false);
			joystickScript.enabled = false;
			joystickShootScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			bulletText.text = currentBulletsRifle.ToString ();
			radarCarCamera.SetActive (true);
			animControll.SetTrigger ("IdleRifle");
		} else if(_WeaponState == 4) {
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (true);
			iconPistol.SetActive (false);
			iconHand.SetActive (false);
			iconBat.SetActive (false);
			iconShoot.SetActive (true);
			iconCar.SetActive (false);
			iconStrike.SetActive (false);
			if (iconKick != null) {
				iconKick.SetActive (false);
			}
			rifle.SetActive (true);
			machineGun.SetActive (true);
			pistol.SetActive (false);
			bat.SetActive (false);
			joystickScript.enabled = false;
			joystickShootScript.enabled = false;
			joystickShootScript.enabled = true;
			touchPadShootScript.SetActive (true);
			touchPadStrikeScript.SetActive (false);
			pistolAim.SetActive (true);
			bulletText.enabled = true;
			bulletText.text = currentBulletsMachineGan.ToString ();
			radarCarCamera.SetActive (true);
			animControll.SetTrigger ("IdleRifle");
		} else {
			animControll.SetTrigger ("Idle");
			iconPistol.SetActive (false);
			iconRifle.SetActive (false);
			iconMachinGun.SetActive (false);
			iconBat.SetActive (false);
			iconHand.SetActive (true);
			pistol.SetActive (false);
			if (machineGun != null) {
				machineGun.SetActive (false);
				rifle.SetActive (false);
			}
			bat.SetActive (false);
			iconShoot.SetActive (false);
			iconCar.SetActive (true);
			iconStrike.SetActive (true);
			if (iconKick != null) {
				iconKick.SetActive (true);
			}
			joystickShootScript.enabled = false;
			touchPadShootScript.SetActive (false);
			touchPadStrikeScript.SetActive (true);
			joystickScript.enabled = true;
			pistolAim.SetActive (false);
			bulletText.enabled = false;
			radarCarCamera.SetActive (true);
			_WeaponState = 0;
		}
	}

	/// <summary>
	/// Fire button for states 1 to 3. State 1 swings the bat, and the pistol and rifle shoot when
	/// they have ammo. An empty gun resets the shoot joystick and plays the empty click. The
	/// machine gun fires through ShootMachineGun.
	/// </summary>
	public void ShootPistol() {
		if (isJabbing || _WeaponState == 4 || _IsJabStrikeShootNow) {
			return;
		}

		UpButtonNotMoving (true);

		if (_WeaponState == 1) {
			UpButtonNotMoving (true);
			StartCoroutine (StartBatStrike ());
		} else 	if (_WeaponState >= 2) {
			if (_WeaponState == 2 && currentBullets > 0) {
				StartCoroutine (Shoot ());
			} else if (_WeaponState == 3 && currentBulletsRifle > 0) {
				StartCoroutine (Shoot ());
			} else {
				joystickShootScript.activated = false;
				joystickShootScript.activated = true;
				shootEmptyAudio.Play ();
			}
		}
	}

	/// <summary>
	/// Probes for targets by showing the bullet object for 0.05 s while _IsFindingAimForShoot is
	/// set. It then takes the AimCoordinateList entry with the smallest distance.
	/// </summary>
	public IEnumerator FindAimForShoot() {

		AimCoordinateFixed = new Vector2 (0f, 0f);

		AimCoordinateList.Clear ();
		_IsFindingAimForShoot = true;
		bullet.SetActive (true);
		yield return new WaitForSeconds (0.05f);
		bullet.SetActive (false);
		_IsFindingAimForShoot = false;
		float nearestDistance = 1000000f;
		float upperCoef = -1.5f;
		AimCoordinate = new AimDistance ();
		foreach (AimDistance aim in AimCoordinateList) {
			if (aim.distance < nearestDistance) {
				nearestDistance = aim.distance;
				AimCoordinate = aim;
			}
		}

		// Shifts the aim point by distance: under 5 units +1.25, under 15 +0.5, under 25 −0.25,
		// under 35 −0.75, else −1.5. A target 12 units away is aimed 0.5 above its point.
		if (AimCoordinate.distance > 0f) {
			if (AimCoordinate.distance < 5f) {
				upperCoef = 1.25f;
			} else 	if (AimCoordinate.distance < 15f) {
				upperCoef = 0.5f;
			} else 	if (AimCoordinate.distance < 25f) {
				upperCoef = -0.25f;
			} else 	if (AimCoordinate.distance < 35f) {
				upperCoef = -0.75f;
			}

			Vector2 ViewportPosition = mainCamera.WorldToViewportPoint (AimCoordinate.position3d + new Vector3 (0f,upperCoef,0f));
			// Converts viewport coordinates (0 to 1) into canvas offsets from the centre. On a
			// 1600 × 900 canvas, viewport (0.75, 0.5) gives (400, 0).
			AimCoordinateFixed = new Vector2 (ViewportPosition.x * gameCanvas.sizeDelta.x - gameCanvas.sizeDelta.x * 0.5f, ViewportPosition.y * gameCanvas.sizeDelta.y - gameCanvas.sizeDelta.y * 0.5f);
		
		}

		pistolAim.GetComponent<RectTransform> ().anchoredPosition = AimCoordinateFixed;
	}

	public void ShootMachineGun() {
		if (isJabbing || _WeaponState != 4 || _IsJabStrikeShootNow) {
			return;
		}

		if (_IsJabStrikeShootNow) {
			return;
		}

		UpButtonNotMoving (true);

		if (currentBulletsMachineGan > 0) {
			StartCoroutine (Shoot ());
		} else {
			joystickShootScript.activated = false;
			joystickShootScript.activated = true;
			if (!shootEmptyAudio.isPlaying) {
				shootEmptyAudio.Play ();
			}
		}
	}
	/// <summary>
	/// Fires one shot: takes a round from the drawn firearm and flashes a randomly rotated and
	/// scaled muzzle for 0.05 s while the bullet object is shown. Other actions stay blocked until
	/// _IsJabStrikeShootNow clears: 0.9 s for the pistol and rifle, 0.15 s for the machine gun.
	/// </summary>
	public IEnumerator Shoot() {
		isJabbing = true;
		_IsJabStrikeShootNow = true;
		joystickShootScript.tmSpeed = 0f;
		if (_WeaponState == 2) {
			currentBullets--;
			animControll.SetTrigger ("Shoot");
			pistolMuzzle.SetActive (true);
			pistolMuzzle.transform.Rotate (Vector3.forward * Random.Range (0f, 360f));

			pistolMuzzle.transform.localScale = new Vector3 (Random.Range(1.1f, 1.7f), Random.Range(1.1f, 1.7f), 1f);
			shootAudio.Play();
		} else if (_WeaponState == 3) {
			currentBulletsRifle--;
			animControll.SetTrigger ("ShootRifle");
			rifleMuzzle.SetActive (true);
			rifleMuzzle.transform.Rotate (Vector3.forward * Random.Range (0f, 360f));

			rifleMuzzle.transform.localScale = new Vector3 (Random.Range(1.6f, 2.4f), Random.Range(1.6f, 2.4f), 1.5f);
			shootRifleAudio.Play();
		}  else if (_WeaponState == 4) {
			currentBulletsMachineGan--;
			animControll.SetTrigger ("ShootRifle");
			machineGunMuzzle.SetActive (true);
			machineGunMuzzle.transform.Rotate (Vector3.forward * Random.Range (0f, 360f));

			machineGunMuzzle.transform.localScale = new Vector3 (Random.Range(0.2f, 0.6f), Random.Range(0.2f, 0.6f), 0.15f);
			shootRifleAudio.Play();
		}
		bullet.SetActive (true);

		yield return new WaitForSeconds (0.05f);
		if (_WeaponState == 2) {
			pistolMuzzle.SetActive (false);
		} else if (_WeaponState == 3) {
			rifleMuzzle.SetActive (false);
		}else 	if (_WeaponState == 4) {
			machineGunMuzzle.SetActive (false);
		}
		if (_WeaponState == 4) {
			yield return new WaitForSeconds (0.1f);
		} else {
			yield return new WaitForSeconds (0.55f);
		}
		bullet.SetActive (false);
		if (_WeaponState != 4) {
			yield return new WaitForSeconds (0.3f);
		}
		_IsJabStrikeShootNow = false;
		joystickScript.tmSpeed = tmSpeedCurrent;

		// Ammo counts are clamped at zero after the shot.
		if (currentBullets < 0) {
			currentBullets = 0;
		}
		if (currentBulletsRifle < 0) {
			currentBulletsRifle = 0;
		}
		if (currentBulletsMachineGan < 0) {
			currentBulletsMachineGan = 0;
		}

		if (_WeaponState == 2) {
			bulletText.text = currentBullets.ToString ();	
		} else if (_WeaponState == 3) {
			bulletText.text = currentBulletsRifle.ToString ();	
		} else if (_WeaponState == 4) {
			bulletText.text = currentBulletsMachineGan.ToString ();	
		}

		// The machine gun re-aims after every shot so the reticle follows targets during sustained
		// fire.
		if (_WeaponState == 4) {
			StartCoroutine (FindAimForShoot ());
		}

		isJabbing = false;

		isWalk = false;
		isRun = false;

		// Movement unlocks 0.25 s later only if no new strike, shot or hit has started.
		yield return new WaitForSeconds (0.25f);
		if (!isJabbing && !isByDamage ) {
			UpButtonNotMoving (false);
		}
	}

	public IEnumerator  LaunchPoliceCarsFirstAdditional()
	{
		alarmAudio.Stop ();
		alarm1Audio.Play ();
		policeCarFirstAdditional.SetActive (true);
		policeCarFirstAdditional.GetComponent<CarScript> ().isInShootingZone = true;
		yield return new WaitForSeconds (1f);
	}
	public void ReturnPoliceCarsFirstAdditional()
	{
		alarmAudio.Stop ();
		policeCarFirstAdditional.SetActive (false);
	}
	/// <summary>
	/// Activates inactive reinforcement cars one at a time, 7 s apart, and skips cars that are
	/// already active.
	/// </summary>
	public IEnumerator  LaunchPoliceCarsAdditional()
	{
		alarmAudio.Stop ();
		alarm1Audio.Play ();
		PoliceWalkScript._IsPoliceLaunchedFromCar = false;
		foreach (GameObject policeCar in policeCarAdditional) {
			if (!policeCar.activeSelf) {
				policeCar.SetActive (true);
				policeCar.GetComponent<CarScript> ().isInShootingZone = true;
				yield return new WaitForSeconds (7f);
			}
		}
	}

	/// <summary>
	/// Accelerating lowers drag by speed band, so a faster car loses less to drag: under 3 → 0.1,
	/// under 8 → 0.01, under 15 → 0.001, under 25 → 0.0001, under 40 → 0.000001, else 0.0000001.
	/// When isFront is false, drag is 1, or 5 when _CanDriveFuel is off.
	/// </summary>
	public void StartDrive(bool isFront) {
		if (_IsSeatingInCar) {
			return;
		}
			if (isFront) {
				if (UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 3) {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.1f;
				} else if (UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 8) {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.01f;
				} else if(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 15) {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.001f;
				} else if(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 25) {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.0001f;
				} else if(UnityStandardAssets.Vehicles.Car.CarController.CurrentCarSpeed < 40) {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.000001f;
				} else {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.0000001f;
				}
			} else {
				if (UnityStandardAssets.Vehicles.Car.CarController._CanDriveFuel) {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 1f;
				} else {
					_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 5f;
				}
			}
	}
	/// <summary>
	/// Releasing the pedal coasts with drag 0.2, or 5 without fuel.
	/// </summary>
	public void StopDrive() {
		if (_IsSeatingInCar) {
			return;
		}
			if (UnityStandardAssets.Vehicles.Car.CarController._CanDriveFuel) {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 0.2f;
			} else {
				_CarGangedForDrive.GetComponent<Rigidbody> ().drag = 5f;
			}
	}
	public void StopAllAudio() {
		alarmAudio.Stop ();
		alarm1Audio.Stop ();
	}

	/// <summary>
	/// Colours the first _CurrentStar star images yellow and the rest gray; 3 stars with 5 images
	/// gives 3 yellow and 2 gray. Zero hides the whole bar.
	/// </summary>
	public void SetStars() {
		if (_CurrentStar == 0) {
			stars.SetActive (false);
			return;
		}
		stars.SetActive (true);
		Image[] imgs = stars.GetComponentsInChildren <Image> ();
		for (int i = 0; i < imgs.GetLength (0); i++) {
			if (i < _CurrentStar) {
				imgs [i].color = Color.yellow;
			} else {
				imgs [i].color = Color.gray;
			}
		}
	}
	/// <summary>
	/// Finds the nearest pedestrian closer than 3 units, skipping states 6 and 7 and a distance of
	/// 0. Fight mode is set from whether anyone was found. The player turns toward that person when
	/// their state is below 5.
	/// </summary>
	private bool CheckNearByWalkingPersons() {

		exists = false;
		_personForFight = null;
		distPersonForFight = 10f;
		foreach (WalkinPersonScript person in WalkinPersonScript._listPersonActive) {
			if (person.CurrentState != 6 && person.CurrentState != 7 && person.distance < 3f && person.distance > 0f) {
				exists = true;
				if (person.distance < distPersonForFight) {
					distPersonForFight = person.distance;
					_personForFight = person;
				}
			}
		}
		isReadyFight = exists;
		if (_personForFight != null && _personForFight.CurrentState < 5) {
			float prevRotationY = transform.rotation.y;
			transform.LookAt (_personForFight.transform.position + new Vector3 (0, transform.position.y - _personForFight.transform.position.y, 0));
			joystickScript.tmAdditionnalRotation += (prevRotationY - transform.rotation.y);
		}

		return exists;
	}
	/// <summary>
	/// Enters the fight stance. The animation is triggered only if it is not already playing and no
	/// strike or hit is running, and the joystick's turn-and-move mode is turned off. Skipped when
	/// health is negative.
	/// </summary>
	public void SetReadyFight() {
		if (currentHealth >= 0) {
			if (!isByDamage && !isJabbing) {
				if (!animControll.GetCurrentAnimatorStateInfo (0).IsName ("ReadyFight")) {
					animControll.SetTrigger ("ReadyFight");
				}
			}
			isReadyFight = true;
			joystickScript.isTurnAndMove = false;
		}
	}

	public IEnumerator  PoliceSuroundVoice() {
		isPoliceSuroundVoicePlaing = true;
		policeSuroundAudio.Play ();
		yield return new WaitForSeconds (20f);
		isPoliceSuroundVoicePlaing = false;
		_IsPoliceSuround = false;
	}

	/// <summary>
	/// Removes controls and weapons, moves a driving player out to the car's exit point, plays
	/// Dead, deletes the save file and signals game over. After 6.5 s the camera circles the killer
	/// in three one-second steps, if one was given. The game-over canvas then shows for 5.5 s
	/// before scene 0 reloads.
	/// </summary>
	private IEnumerator TakeDead(Transform transformDamage) {
		isReadyFight = false;
		joystickScript.isTurnAndMove = true;
		_IsDead = true;
		radarCarCamera.SetActive (false);
		// Deactivates the parent of the walking joystick, hiding that whole control group.
		joystickScript.gameObject.transform.parent.gameObject.SetActive (false);
		pistol.SetActive (false);
		if (machineGun != null) {
			machineGun.SetActive (false);
			rifle.SetActive (false);
		}
		bat.SetActive (false);
		if (_IsCarControll) {
			_CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
			_CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;

			_CarGangedForDrive.SetActive (false);
			_CarGangedNav.SetActive (true);
			transform.position = _CarGangedNav.GetComponentInChildren<CarScript> ()._PointExitCar.transform.position;
		}
		animControll.SetTrigger ("Dead");
		GetComponent<Rigidbody> ().isKinematic = true;
		transform.position +=  new Vector3(0,0.1f,0);

		isHelicopterInAir = false;
		System.IO.File.Delete (Application.persistentDataPath + "/savedGamesgta1.gd");


		GameControllerScript.SetGameOver (true);

		yield return new WaitForSeconds (6.5f);

		if (transformDamage != null) {
			mainCamera.transform.LookAt (transformDamage);

			yield return new WaitForSeconds (1.5f);
			mainCamera.transform.position += new Vector3 (-1,0f,0f);
			mainCamera.transform.LookAt (transformDamage);

			yield return new WaitForSeconds (1f);
			mainCamera.transform.position += new Vector3 (-1f,1f,0f);
			mainCamera.transform.LookAt (transformDamage);

			yield return new WaitForSeconds (1f);
			mainCamera.transform.position += new Vector3 (-1f,0f,1f);
			mainCamera.transform.LookAt (transformDamage);
		}

		yield return new WaitForSeconds (1f);

		canvasGameOver.SetActive(true);

		yield return new WaitForSeconds (5.5f);

		// These static flags are reset by hand because they survive LoadScene.
		_IsDead = false;
		isReadyFight = false;
		joystickScript.isTurnAndMove = true;
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Helicopter fire does 25 damage. On foot it also blocks input and plays blood for 0.7 s; in a
	/// car only health changes.
	/// </summary>
	public IEnumerator  TakeBulletFromHelicopter(Transform transformHelicopter) {
		if (!_IsCarControll) {
			joystickScript.activated = false;
			isByDamage = true;
			bloodParticleSystem.Play ();
			yield return new WaitForSeconds (0.1f);

			strikeAudio.Play ();
			currentHealth -= 25;
			healthSlider.value = currentHealth / 100f;
			if (currentHealth < 0) {
				StartCoroutine (TakeDead(transformHelicopter));
			} else {
				yield return new WaitForSeconds (0.6f);
				isByDamage = false;
			}
			joystickScript.activated = true;
		} else {
			strikeAudio.Play ();
			currentHealth -= 25;
			healthSlider.value = currentHealth / 100f;
			if (currentHealth < 0) {
				StartCoroutine (TakeDead(transformHelicopter));
			}
		}
	}

	/// <summary>
	/// Enables or disables all three joysticks together.
	/// </summary>
	public void SwitchJoystick(bool switchValue) {
		joystickCarScript.activated = switchValue;
		joystickScript.activated = switchValue;
		joystickShootScript.activated = switchValue;
	}

	/// <summary>
	/// Shows the hint panel for 12 s. SwitchOffTextImageMessageHelp can close it early, and the
	/// flag keeps health hints from restarting while it shows.
	/// </summary>
	public IEnumerator  ShowTextImageMessageHelp(string message) {
		isTextImageMessageHelpShowen = true;
		textImageMessageHelp.SetActive (true);
		textImageMessageHelp.GetComponentInChildren<Text> ().text = message;
		yield return new WaitForSeconds (12f);
		if (isTextImageMessageHelpShowen) {
			textImageMessageHelp.SetActive (false);
			textImageMessageHelp.GetComponentInChildren<Text> ().text = string.Empty;
			isTextImageMessageHelpShowen = false;
		}
		yield return null;
	}

	public void SwitchOffTextImageMessageHelp() {

		if (isTextImageMessageHelpShowen) {
			textImageMessageHelp.SetActive (false);
			textImageMessageHelp.GetComponentInChildren<Text> ().text = string.Empty;
			isTextImageMessageHelpShowen = false;
		}
	}
	/// <summary>
	/// Cuts speed to a third of tmSpeedCurrent for 0.5 s, restores it, and clears _IsTightToRun
	/// another 0.5 s later.
	/// </summary>
	public IEnumerator  StartTightToRun() {
		if (_IsTightToRun) {
			joystickScript.tmSpeed = tmSpeedCurrent/3f;
			yield return new WaitForSeconds (0.5f);
			joystickScript.tmSpeed = tmSpeedCurrent;
			yield return new WaitForSeconds (0.5f);
			_IsTightToRun = false;
		} else {
			yield return null;
		}
	}
	/// <summary>
	/// While locked, the joystick axes move the dummy, so the player neither moves nor turns.
	/// Unlocking points them back at the player and copies the player's rotation to the dummy, so
	/// the next lock starts aligned.
	/// </summary>
	public void UpButtonNotMoving(bool needNotMove) {
		isNotMovingButtonPressed = needNotMove;

		if (needNotMove) {
			
			joystickScript.axisX.directTransform = playerFakeTransform;
			joystickScript.axisY.directTransform = playerFakeTransform;
		} else {
			joystickScript.axisX.directTransform = transform;
			joystickScript.axisY.directTransform = transform;

			playerFakeTransform.rotation = transform.rotation;
		}
	}
	/// <summary>
	/// The run button leaves fight mode and releases any movement lock.
	/// </summary>
	public void ClickRunButton() {
		isReadyFight = false;
		joystickScript.isTurnAndMove = true;
		UpButtonNotMoving(false);
	}
	/// <summary>
	/// After 0.05 s, if still running and not striking, plays the run-punch and ends the run.
	/// isRunPunching blocks a second barge meanwhile.
	/// </summary>
	public IEnumerator PunchAwayPeople() {
		isRunPunching = true;
		yield return new WaitForSeconds (0.05f);
		if (isRun && !isJabbing) {
			animControll.SetTrigger ("RunPunch");
			yield return new WaitForSeconds (0.15f);
			isWalk = false;
			isRun = false;
		}
		yield return null;
		isRunPunching = false;
	}


	/// <summary>
	/// Ad callbacks: showing any ad switches the game to its menu state, and closing or finishing
	/// one switches back. Load events are ignored.
	/// </summary>
	public void onInterstitialLoaded() {}
	public void onInterstitialFailedToLoad() {}
	public void onInterstitialShown() {
		gameControllerScript.SwitchToMenuMain ();
	}
	public void onInterstitialClosed() {
		gameControllerScript.SwitchToGameMain ();
	}
	public void onInterstitialClicked() {}
	public void onSkippableVideoLoaded() {}
	public void onSkippableVideoFailedToLoad() {}
	public void onSkippableVideoShown() {
		gameControllerScript.SwitchToMenuMain ();
	}
	public void onSkippableVideoFinished() {
		gameControllerScript.SwitchToGameMain ();
	}
	public void onSkippableVideoClosed() {
		gameControllerScript.SwitchToGameMain ();
	}
	public void onRewardedVideoLoaded() {}
	public void onRewardedVideoFailedToLoad() {}
	public void onRewardedVideoShown() {
		gameControllerScript.SwitchToMenuMain ();
	}
	public void onRewardedVideoClosed() {
		gameControllerScript.SwitchToGameMain ();
	}
	public void onRewardedVideoFinished(int amount, string name) {
		gameControllerScript.SwitchToGameMain ();
	}
	public void onNonSkippableVideoLoaded() {}
	public void onNonSkippableVideoFailedToLoad() {}
	public void onNonSkippableVideoShown() {
		gameControllerScript.SwitchToMenuMain ();
	}
	public void onNonSkippableVideoClosed() {
		gameControllerScript.SwitchToGameMain ();
	}
	public void onNonSkippableVideoFinished() {
		gameControllerScript.SwitchToGameMain ();
	}
}
