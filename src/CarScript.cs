/*
 * Drives one AI traffic car along road waypoints with a NavMeshAgent. Update is throttled to run
 * every 0.1 s, and a slower 0.5 s pass handles sounds, wheels, the radar marker and timeouts.
 * OnTriggerEnter advances the waypoint index and picks the next road line at the end of each line.
 * It also claims a crossroad, or waits for one, through the static CrossRoadBusy list that every
 * car shares. Collisions set isAccident with a wait time that Update later clears, and SetDamage
 * swaps damaged meshes. Police cars chase by star level and release officers from a coroutine;
 * SetCarOnRoadLine respawns a car and resets it through SetNotReadyForGang.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarScript : MonoBehaviour {

	/// <summary>
	/// Overwritten in Start with the agent's configured speed; used to restore cruising speed, and
	/// halved when a car leaves an accident.
	/// </summary>
	private float _SpeedNavStart = 15;
	public bool 	 _CanBeGanged = true;
	public bool 	 _IsHaveWheel = true;
	[HideInInspector]
	public int 	        _ID;
	private NavMeshAgent nav;
	private Transform[]  points;
	[HideInInspector]
	public RoadLineScript   currentRoadLine;
	/// <summary>
	/// Line to switch to at the end of currentRoadLine instead of a random pick; it is consumed
	/// once and then cleared.
	/// </summary>
	public RoadLineScript   currentNextRoadLine;
	private WheelCarScript[]  wheels;
	/// <summary>
	/// Index into points of the waypoint the agent is heading for; wraps to 0 when a line is
	/// finished.
	/// </summary>
	public int                currentPoint = 0;
	public int                currentLine = 0;
	public GameObject         _CarParentList;
	[HideInInspector]
	public bool               _IsOnCross;
	public int                _DirectionMoving;
	public Transform   positionPlayer;
	public bool       _IsBeenGengedBefore;
	[HideInInspector]
	public bool       _IsOnRadarShown;
	[HideInInspector]
	public bool       _IsReadyForGanged;
	[HideInInspector]
	public GameObject _CarForDrive;
	[HideInInspector]
	public Transform[] wayPointToSeatCarList = new Transform[5];
	/// <summary>
	/// Clamped to -1 once it reaches zero; SetDamage uses the thresholds 75 and 35 to choose the
	/// damaged mesh.
	/// </summary>
	public int        currentCarHealth = 100;
	public bool       _IsPoliceCar;
	/// <summary>
	/// Set once a police car has stopped near the player and launched officers, so it does not
	/// launch again until the player is more than 100 units away.
	/// </summary>
	private bool      _IsPoliceCarStopedBeforePlayer;
	public GameObject[] policeManInCar;
	[HideInInspector]
	public int         _ZoneNumber;
	/// <summary>
	/// For police cars true means chasing; while it is true, waypoint triggers are ignored.
	/// </summary>
	public bool       isInShootingZone;
	public Transform  _PointExitCar;
	public GameObject carMeshDrive;
	public GameObject carMeshNav;
	public GameObject carMesh1Drive;
	public GameObject carMesh2Drive;
	public GameObject carMesh1Nav;
	public GameObject carMesh2Nav;
	public GameObject carFireNav;
	private AudioSource carStrike;
	private AudioSource carStop;
	private AudioSource carBlow;
	private AudioSource carBeep;
	private AudioSource carPass;
	public GameObject carRadarPoint;
	public bool        _IsCarForMission;
	public GameObject  highPolyMesh;
	public GameObject  lowPolyMesh;
	public bool        isNowLowPoly;
	/// <summary>
	/// Static and shared by every car: beyond this player distance even the low-poly mesh is
	/// hidden.
	/// </summary>
	public static float distanceStartVisibleMesh = 80;
	public float       distanceStartHighMesh = 45;
	/// <summary>
	/// False while both meshes are hidden because the car is beyond distanceStartVisibleMesh.
	/// </summary>
	public bool        isVisibleLowPoly = true;
	/// <summary>
	/// Position where a player bullet last touched this car; Update compares it with
	/// PlayerScript.AimCoordinate to decide whether a strike hit this car.
	/// </summary>
	private AimDistance   lastAimCoordinate = new AimDistance();
	public Transform   parentList;
	/// <summary>
	/// Time the health reached zero; 30 s later a wrecked car that is waiting to be taken is reset.
	/// </summary>
	private float      timeOutOfCar;
	private GameObject driver;
	public  GameObject secondDriver;
	private Vector3    positionDriver;
	private Quaternion rotationDriver;
	private Camera     RadarCarCamera;
	/// <summary>
	/// True while stopped before a crossroad held by another car; Update rechecks it every 1.5 s.
	/// </summary>
	private bool       IsWaitWhileCrossRoadBusy;
	public bool 	   IsOnCrossRoad;
	private RoadLineScript crossRoad;
	/// <summary>
	/// Crossroads currently claimed by any car; each entry carries its holder's ID in
	/// carIDOnCrossRoad.
	/// </summary>
	public static List <RoadLineScript> CrossRoadBusy = new List<RoadLineScript>(); 
	/// <summary>
	/// lastTimeAccident plus timeWaitInAccident is the earliest time Update checks whether to leave
	/// the accident state; the wait is set to 2, 5 or 7 s depending on the cause.
	/// </summary>
	private float  lastTimeAccident;
	private float  lastTimeCrossWait;
	private float  timeWaitInAccident = 8f;
	/// <summary>
	/// Front point of the car for the distance test that ends an accident; falls back to the car's
	/// own transform.
	/// </summary>
	private Transform positionWayPointInFront;
	public float      sittingMultyForHieght = 1;
	private bool      isAccident = false;
	private bool      wheelScriptsEnabled = true;
	/// <summary>
	/// lastTickTime throttles Update to 0.1 s and lastSlowPassTime gates the 0.5 s pass.
	/// </summary>
	private float     lastTickTime;
	private float     lastSlowPassTime;
	private float     distanceToPlayer;
	private float     timeLastBeep;
	private float     timeLastPassPlay;
	private float     timeAccident;
	public float      timeLastInvisible;
	public float      timeArise;
	public float      timeLastRemove;
	private MeshRenderer lowMeshRenderer;
	/// <summary>
	/// Clears wait and accident state and drops every CrossRoadBusy entry stamped with this car's
	/// ID, so other cars are not blocked by it.
	/// </summary>
	public void SetInActive ()
	{
		GoOutCrossRoad(crossRoad);
		crossRoad                 = null;
		IsWaitWhileCrossRoadBusy  = false;
		isAccident                = false;
	}

	/// <summary>
	/// Refreshes the player reference each time the car is enabled, but only when MainPlayer
	/// exists.
	/// </summary>
	void OnEnable ()
	{
		if (GameObject.Find ("MainPlayer") != null)
		{
			positionPlayer = GameObject.Find ("MainPlayer").transform;
		}
	}

	void OnDisable ()
	{
		// The fire effect is switched off on disable so a respawned car does not appear burning.
		if (carFireNav != null)
		{
			carFireNav.SetActive(false);
		}
	}
	void Start () 
	{
		// When a DriverScript child exists, secondDriver must be assigned, since its local pose is
		// read here without a check.
		if (this.GetComponentInChildren<DriverScript> () != null) 
		{
			driver          = this.GetComponentInChildren<DriverScript> ().gameObject;
			positionDriver  = secondDriver.transform.localPosition;
			rotationDriver  = secondDriver.transform.localRotation;
		}
		_IsBeenGengedBefore = false;
		nav             = this.GetComponent<NavMeshAgent> ();
		_SpeedNavStart  = nav.speed;
		if (lowPolyMesh != null)
		{
			lowMeshRenderer = lowPolyMesh.GetComponentInChildren<MeshRenderer> ();
			if (isNowLowPoly)
			{
				lowPolyMesh.SetActive (true);
				highPolyMesh.SetActive(false);
			}
			else
			{
				highPolyMesh.SetActive (true);
				lowPolyMesh.SetActive (false);
			}
		}
		positionPlayer   	= GameObject.Find ("MainPlayer").transform;
		if (_CanBeGanged) 
		{
			RadarCarCamera     = GameObject.Find ("RadarCarCamera").GetComponent <Camera> ();
		}
		if (_IsHaveWheel) 
		{
			wheels = this.GetComponentsInChildren <WheelCarScript> ();
		 	// The cached wheel flag starts true, so this call passes its check and really disables
		 	// the wheel scripts.
		 	SetWheelScriplts(false);
		}
		if (_CanBeGanged)
		{
			// Requires a CarController under the same parent; the drivable copy stays hidden until
			// the car is taken.
			_CarForDrive     = this.transform.parent.GetComponentInChildren<UnityStandardAssets.Vehicles.Car.CarController> ().gameObject;
			_CarForDrive.SetActive (false);
		}
		else 
		{
			_CarForDrive = null;
		}
		// The list includes this transform at index 0, so j == 1 is the first child; it becomes
		// the front point only if it is tagged WayPointToSeat.
		Transform[] childTransforms = this.GetComponentsInChildren<Transform>();
		int seatCount = 0;
		positionWayPointInFront = this.transform;
		for (int j = 0; j < childTransforms.GetLength (0); j ++)
		{
			if (childTransforms[j].gameObject.tag == "WayPointToSeat")
			{
				if (seatCount < 5)
				{
					wayPointToSeatCarList[seatCount] = childTransforms[j];
					seatCount ++;
				}
				if (j == 1)
				{
					positionWayPointInFront = childTransforms[j];
				}
			}
		}
		if (policeManInCar != null)
		{	
			
			foreach (GameObject policeMan in policeManInCar) 
			{
				policeMan.SetActive (false);
			}
		}
		// The AudioSources must be ordered stop, beep, blow, strike, pass; with fewer than five
		// sources these lookups throw.
		carStop    = this.GetComponents<AudioSource> () [0];
		carBeep    = this.GetComponents <AudioSource> () [1];
		carBlow    = this.GetComponents <AudioSource> () [2];
		carStrike  = this.GetComponents<AudioSource>() [3];
		carPass    = this.GetComponents<AudioSource>() [4];
		// Mission cars start ready to be taken, so Update keeps their agent stopped.
		if (_IsCarForMission) 
		{
			_IsReadyForGanged = true;
		}
	}
	/// <summary>
	/// True only when a low-poly renderer exists and some camera currently renders it.
	/// </summary>
	public bool IsVisibleCarInCamera ()
	{
			if (lowMeshRenderer && lowMeshRenderer.isVisible)
			{
				return true;
			}
		return false;
	}
	void Update () 
	{
		if (lastTickTime + 0.1f < Time.time) 
		{
			// After the player dies the agent halts and nothing else runs.
			if (PlayerScript._IsDead)
			{
				nav.Stop ();
				lastTickTime = Time.time;
				return;
			}
			distanceToPlayer   = Vector3.Distance(this.transform.position, positionPlayer.position);
			// A strike counts on this car when the player's aim position equals the one this car
			// recorded in OnTriggerEnter; the flag is cleared so one strike costs 15 health only
			// once.
			if (currentCarHealth > 0 && PlayerScript._WeaponState > 1 && PlayerScript._IsJabStrikeShootNow 
			    && PlayerScript.AimCoordinate.position3d == lastAimCoordinate.position3d && PlayerScript.AimCoordinate.distance > 0)
			{
				PlayerScript._IsJabStrikeShootNow = false;
				SetDamage (15);
			}
			// Returns a car to traffic when it is wrecked and 30 s have passed, or when it is
			// alive and the player is more than 5 units away (driver active) or more than 80 units
			// away (no active driver).
			if (_CanBeGanged && _IsReadyForGanged)
			{
				if (currentCarHealth <= 0 && timeOutOfCar + 30 < Time.time) 
				{
					SetNotReadyForGang();
					nav.Resume ();
				}
				else if (currentCarHealth > 0) 
				{
				
					if (driver && driver.activeSelf) 
					{
						if (distanceToPlayer > 5) 
						{
							SetNotReadyForGang();
							nav.Resume ();
						}
					} 
					else if (distanceToPlayer > 80) 
					{
						SetNotReadyForGang();
						nav.Resume ();
					}
				}
			}
			// Chase branch for police when in the shooting zone or at two or more stars; it
			// returns early and skips the normal waypoint and sound pass below.
			if (_IsPoliceCar)
			{
				if (isInShootingZone || PlayerScript._CurrentStar >= 2)
				{
					if (!PlayerScript._IsCarControll)
					{
						if (!_IsPoliceCarStopedBeforePlayer)
						{
							// At three stars the car drives straight at the player at speed 10 and
							// stops within 35 units; at two stars it keeps its route and stops
							// only within 15.
							if (currentCarHealth > 0 && PlayerScript._CurrentStar >= 3)
							{
								nav.Resume();
								nav.destination = positionPlayer.position;
								nav.speed       = 10;
								if (distanceToPlayer < 35)
								{
									nav.Stop ();
									_IsPoliceCarStopedBeforePlayer = true;
									StartCoroutine(LaunchPoliceManFromCar());
								}
							}
							else if (currentCarHealth > 0 && PlayerScript._CurrentStar >= 2)
							{
								if (distanceToPlayer < 15)
								{
									nav.Stop ();
									_IsPoliceCarStopedBeforePlayer = true;
									StartCoroutine(LaunchPoliceManFromCar());
								}
								else if (currentRoadLine)
								{
									nav.Resume ();
									nav.destination = points[currentPoint].position;
									isInShootingZone = false;
								}
							}
						}
						else if (distanceToPlayer > 100)
						{
							
							_IsPoliceCarStopedBeforePlayer = false;
							LaunchBackPoliceManInCar ();
							
							if (currentCarHealth > 0 && PlayerScript._CurrentStar < 3 && currentRoadLine)
							{
								isInShootingZone = false;
								nav.Resume ();
								nav.destination = points[currentPoint].position;
								nav.speed       = 12;
							}
						}
					}
					else if (currentCarHealth > 0 && PlayerScript._IsCarControll && !isAccident)
					{
						nav.Resume ();
						nav.destination = positionPlayer.position;
						nav.speed       = 12;
					}
					// Distance-based mesh switching for chasing police; unlike the normal path it
					// leaves carFireNav untouched.
					if (lowPolyMesh != null)
					{
						if (distanceToPlayer < distanceStartHighMesh)
						{
							if ( isNowLowPoly || !highPolyMesh.activeSelf)
							{
								highPolyMesh.SetActive(true);
								lowPolyMesh.SetActive (false);
								isNowLowPoly  = false;
							}
						}
						else if (!isNowLowPoly)
						{
							
							lowPolyMesh.SetActive(true);
							highPolyMesh.SetActive (false);
							isNowLowPoly  = true;
						}
						else if (distanceToPlayer < distanceStartVisibleMesh)
						{
							if (!isVisibleLowPoly)
							{
								lowPolyMesh.SetActive(true);
								highPolyMesh.SetActive (false);
								isNowLowPoly  = true;
								isVisibleLowPoly = true;
							}
						}
						else 
						{
							if (isVisibleLowPoly)
							{
								lowPolyMesh.SetActive(false);
								highPolyMesh.SetActive (false);
								isNowLowPoly  = true;
								isVisibleLowPoly = false;
							}
						}
					}
					lastTickTime = Time.time;
					return;
				}
			}
			if (!_IsPoliceCar || (_IsPoliceCar  && !isInShootingZone))
			{
				// Cars ready to be taken are held in place; otherwise a healthy car on a line that
				// is not waiting or crashed is steered at its current waypoint every tick.
				if (_IsReadyForGanged)
				{
					nav.Stop();
				}
				else if (currentCarHealth > 0 && currentRoadLine && !IsWaitWhileCrossRoadBusy && !isAccident)
				{
					nav.Resume();
					nav.destination = points[currentPoint].position;
				}
				if (lastSlowPassTime + 0.5f < Time.time) 
				{
					lastSlowPassTime = Time.time;
					distanceToPlayer   = Vector3.Distance(this.transform.position, positionPlayer.position);
					// Within 30 units: beep within 15 units at most every 2.5 s, pass sound every
					// 3 s, wheels spun when moving and more than 5 units away, and the radar
					// marker shown while the player is on foot with weapon state 0.
					if (distanceToPlayer < 30) 
					{
						if (currentCarHealth > 0 &&  !_IsCarForMission  && !_IsReadyForGanged && distanceToPlayer < 15 && timeLastBeep + 2.5f < lastSlowPassTime)
						{
							carBeep.Play ();
							timeLastBeep = lastSlowPassTime;
						}
						if (currentCarHealth > 0 && !_IsCarForMission && !_IsReadyForGanged && timeLastPassPlay + 3f < lastSlowPassTime)
						{
							carPass.Play();
							timeLastPassPlay = lastSlowPassTime;
						}
						if (!isAccident && _IsHaveWheel && currentCarHealth > 0 && nav.speed > 0 && distanceToPlayer > 5) {
							SetWheelScriplts(true);
						}
						if (currentCarHealth > 0 && _CanBeGanged && !_IsOnRadarShown && !PlayerScript._IsCarControll && PlayerScript._WeaponState == 0) 
						{
							carRadarPoint.SetActive(true);
							RadarCarCamera.enabled = true;
							_IsOnRadarShown        = true;	
							if (positionPlayer != null) 
							{
								positionPlayer = GameObject.Find ("MainPlayer").transform;
								positionPlayer.gameObject.GetComponent<PlayerScript> ().SetRadarCarPoint();
							}
						}
					}
					else 
					{
						// Beyond 30 units the wheels stop and the radar marker is withdrawn unless
						// the player is driving.
						SetWheelScriplts(false);
						if (_CanBeGanged && _IsOnRadarShown && !PlayerScript._IsCarControll)
						{
							_IsOnRadarShown        = false;
							carRadarPoint.SetActive (false);	
							if (positionPlayer)
							{
								// Exceptions from PlayerScript are swallowed so a failed radar
								// update does not end this pass.
								try
								{
									positionPlayer.gameObject.GetComponent<PlayerScript> ().SetRadarCarPoint ();
								}
								catch (System.Exception)
								{
									
								}
							}
						}
					}
				
					// A waiting car polls its crossroad every 1.5 s and claims it as soon as no
					// other car holds it.
					if (IsWaitWhileCrossRoadBusy && lastTimeCrossWait + 1.5f < Time.time)
					{
						lastTimeCrossWait = Time.time;
						if (!IsCrossRoadBusy (crossRoad)) 
						{
							GoInCrossRoad (crossRoad);
							nav.Resume();
							nav.speed = 10;
							IsWaitWhileCrossRoadBusy = false;
							IsOnCrossRoad = true;
						}
					}
					// After the wait a wrecked car just halts, while a healthy car resumes only
					// once its front point is clear of the player's stop point. The gap must be
					// more than 5 units from a spot 4 units behind that point when the player
					// drives, or more than 10 units when on foot. Otherwise the timer resets and
					// the check repeats; for example, a start speed of 15 resumes at 7.5.
					if (isAccident && lastTimeAccident + timeWaitInAccident < Time.time)
					{
						if (currentCarHealth <= 0)
						{
							nav.Stop ();
							isAccident = false; 
						}
						else
						{
							if (!positionWayPointInFront)
							{
								positionWayPointInFront = this.transform;
							}
							if (PlayerScript._IsCarControll)
							{
								if ((positionWayPointInFront.position - (PlayerScript.pointForStopCars.position - PlayerScript.pointForStopCars.forward * 4)).magnitude > (5))
								{
									nav.speed = _SpeedNavStart/2;
									nav.acceleration = 30;
									isAccident = false;
									SetWheelScriplts(true);
								}
							}
							else if ((positionWayPointInFront.position - PlayerScript.pointForStopCars.position).magnitude > (10))
							{
								nav.speed = _SpeedNavStart/2;
								nav.acceleration = 30;
								isAccident = false;
								SetWheelScriplts(true);
							}
						}
						lastTimeAccident = Time.time;
					}
				}
				// Under 45 units the high mesh shows, from 45 to 80 the low mesh, and beyond 80
				// neither. Trace at 90 units with the high mesh on: the first tick switches to low
				// because isNowLowPoly is false, and the next tick reaches the last branch and
				// hides both.
				if (lowPolyMesh != null)
				{
					if (distanceToPlayer < distanceStartHighMesh)
					{
						if ( isNowLowPoly || !highPolyMesh.activeSelf)
						{
							highPolyMesh.SetActive(true);
							lowPolyMesh.SetActive (false);
							isNowLowPoly  = false;
						}
					}
					else if (!isNowLowPoly)
					{
						lowPolyMesh.SetActive(true);
						highPolyMesh.SetActive (false);
						if (carFireNav.activeSelf)
						{
							carFireNav.SetActive(false);
						}
						isNowLowPoly  = true;
					}
					else if (distanceToPlayer < distanceStartVisibleMesh)
					{
						if (!isVisibleLowPoly)
						{
							lowPolyMesh.SetActive(true);
							highPolyMesh.SetActive (false);	
							if (carFireNav.activeSelf)
							{
								carFireNav.SetActive(false);
							}
							isNowLowPoly  = true;
							isVisibleLowPoly = true;
						}
					}
					else 
					{
						if (isVisibleLowPoly)
						{
							lowPolyMesh.SetActive(false);
							highPolyMesh.SetActive (false);
							if (carFireNav.activeSelf)
							{
								carFireNav.SetActive(false);
							}
							isNowLowPoly  = true;
							isVisibleLowPoly = false;
						}
					}
				}
			}
			lastTickTime = Time.time;
		}
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "WayPoint") 
		{
			// Only non-mission cars on a line react to waypoints, and police only when not
			// chasing; the trigger's parent must be the current line, so waypoints of other lines
			// are ignored.
			if (!_IsPoliceCar || (!isInShootingZone &&  _IsPoliceCar))
			{
				if (!_IsCarForMission && currentRoadLine)
				{
					WayPointCarScript wayPoint = other.gameObject.GetComponent<WayPointCarScript>();
					if (wayPoint && wayPoint.gameObject.transform.parent.gameObject.Equals (currentRoadLine.gameObject))
					{
						if (wayPoint._IsLowSpeedBeforeAction)
						{
							nav.speed = 10;
						}
						else if (wayPoint._IsUpSpeed)
						{
							nav.speed = _SpeedNavStart;
						}
						// Passing the first waypoint of a line while holding a crossroad starts
						// CrossRoadPass, which releases it 2 s later.
						if (currentPoint == 0 && crossRoad != null)
						{
							StartCoroutine(CrossRoadPass());
						}
						currentPoint = currentPoint + 1;
						// End of line, for example a 6-point list just passed index 5: wrap to 0
						// and take the queued line, else a random finish line; if there are no
						// finish lines the same line repeats. The front wheels aim at the new
						// first point, then the crossroad is claimed, or the car stops if another
						// car holds it.
						if (currentPoint >= points.GetLength (0)) 
						{
							currentPoint      = 0;
							IsOnCrossRoad	  = true;
							int finishLineCount      = currentRoadLine.finishRoadLineList.Count;
							if (finishLineCount > 0)
							{
								if (currentNextRoadLine != null)
								{
									currentRoadLine = currentNextRoadLine;
									currentNextRoadLine = null;
								}
								else 
								{
									currentRoadLine = currentRoadLine.finishRoadLineList[Random.Range(0,finishLineCount)];
								}
								points          = currentRoadLine.pointList;
							}
							TurnWheels(points[currentPoint], true);
							if (IsCrossRoadBusy (wayPoint.CrossRoadObject))
							{
								// Waiting reuses the accident timer with a 2 s wait but leaves
								// isAccident false, so only the crossroad poll in Update restarts
								// the car.
								crossRoad                = wayPoint.CrossRoadObject;
								IsWaitWhileCrossRoadBusy = true;
								lastTimeCrossWait        = Time.time;
								nav.acceleration = 2000;
								nav.speed = 0;
								nav.Stop ();
								SetWheelScriplts(false);
								timeWaitInAccident = 2;
								lastTimeAccident   = Time.time;
							}
							else 
							{
								GoInCrossRoad(wayPoint.CrossRoadObject);
								crossRoad = wayPoint.CrossRoadObject;
							}
						}
						else
						{
							TurnWheels (null, true);
						}
						_DirectionMoving = currentRoadLine._DirectionMoving;
					}
					return;
				}
			}
		}
		if (!isAccident && other.gameObject.tag == "Player") 
		{
			// Any player contact zeroes speed; the branches below choose the damage and how long
			// the car waits.
			isAccident = true;
			nav.speed = 0;
			SetWheelScriplts(false);
			lastTimeAccident = Time.time;
			// While the player drives, a contact whose text contains Capsule costs 10, and a
			// chasing police car costs 30 with a strong push; any other contact only waits 2 s.
			// Damage goes to the car the player has taken.
			if (PlayerScript._IsCarControll)
			{	
				if (other.ToString().Contains("Capsule"))
				{
					nav.acceleration = 400;
					StartCoroutine(SetDamageByOtherCar(other, 10, false, true));
				}
				else if (_IsPoliceCar && isInShootingZone)
				{
					nav.acceleration = 10;
					StartCoroutine(SetDamageByOtherCar(other, 30, true, true));
				}
				else 
				{
					nav.acceleration = 400;
					isAccident = true;
					timeWaitInAccident = 2;
					lastTimeAccident = Time.time;
				}
			}
			else if (!_IsCarForMission)
			{
				nav.acceleration = 400;
				carStop.Play ();
			}
			// With the player on foot, a car that can be taken becomes ready and registers itself
			// and its drivable copy with PlayerScript; other cars knock the player back and wait 7
			// s.
			if (!PlayerScript._IsCarControll && other.ToString().Contains("Capsule")) 
			{
				if (_CanBeGanged)
				{
					_IsReadyForGanged = true;
					other.gameObject.GetComponent<PlayerScript>()._CarGangedForDrive = _CarForDrive;
					other.gameObject.GetComponent<PlayerScript>()._CarGangedNav = this.gameObject;
				}
				else 
				{
					other.gameObject.GetComponent<Rigidbody> ().AddForce(this.transform.forward * 100, ForceMode.Impulse);
					GameObject.Find ("MainPlayer").GetComponent<PlayerScript> ().AccidentByCar ();
					if (this.gameObject.activeInHierarchy) 
					{
						timeWaitInAccident = 7f;
						lastTimeAccident   = Time.time;
					}
				}
			}

			else if (_IsPoliceCar)
			{
				timeWaitInAccident = 7f;
				lastTimeAccident   = Time.time;
			}
			else 
			{
				timeWaitInAccident = 7f;
				lastTimeAccident   = Time.time;
			}
		}
		else if (other.gameObject.layer == LayerMask.NameToLayer("Car") && nav.speed > 0)
		{
			// Every object on the Car layer needs a CarScript, since otherCar is read without a
			// check.
			CarScript otherCar = other.gameObject.GetComponent<CarScript>();
			nav.Stop ();
			other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			lastTimeAccident = Time.time;
			isAccident = true;
			nav.acceleration = 5000;
			nav.speed = -100;
			SetWheelScriplts(false);
			other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
			// Wait 5 s if the other car is already in an accident, else 2 s.
			if (otherCar.isAccident)
			{
				timeWaitInAccident = 5;
			}
			else
			{
				timeWaitInAccident = 2;
			}
			lastTimeAccident = Time.time;
		}
		else if (!isNowLowPoly && PlayerScript._IsFindingAimForShoot) 
		{
			// A player bullet records this car as an aim target only while the high mesh is in
			// use, the car is alive and its renderer is visible.
			if (PlayerScript._IsFindingAimForShoot || PlayerScript._IsJabStrikeShootNow)
			{
				if (currentCarHealth > 0 && other.gameObject.tag == "BulletPlayer"  && this.GetComponentInChildren<Renderer>().isVisible)
				{
					lastAimCoordinate = new AimDistance(this.transform.position, distanceToPlayer, false, false);
					PlayerScript.AimCoordinateList.Add(lastAimCoordinate);
				}
			}
		}
	}
	/// <summary>
	/// After 1 s, live officers appear one every 0.7 s, offset along world X as +1.5, -1.5, +1.5
	/// and so on; a dead officer is skipped but still costs 0.7 s.
	/// </summary>
	public IEnumerator LaunchPoliceManFromCar()
	{
		float offsetX = 0;
		yield return new WaitForSeconds(1);
		PoliceWalkScript._IsPoliceLaunchedFromCar = true;
		foreach (GameObject policeMan in policeManInCar) 
		{
			if (!policeMan.GetComponent<PoliceWalkScript>().isDead)
			{
				if (offsetX == 1.5f)
				{
					offsetX = -1.5f;
				}
				else 
				{
					offsetX = 1.5f;
				}
				policeMan.transform.position = this.transform.position + new Vector3(offsetX, 0, 0);
				policeMan.SetActive (true);
			}
			yield return new WaitForSeconds(0.7f);
		}
	}
	/// <summary>
	/// Revives and hides every officer and clears both stopped flags so this car can launch them
	/// again.
	/// </summary>
	public void LaunchBackPoliceManInCar()
	{
		foreach (GameObject policeMan in policeManInCar) 
		{
			policeMan.GetComponent<PoliceWalkScript>().isDead = false;
			policeMan.SetActive (false);
		}
		PoliceWalkScript._IsPoliceLaunchedFromCar = false;
		_IsPoliceCarStopedBeforePlayer = false;
	}
	/// <summary>
	/// Trace from 100 health with 30 per hit: 70 and 40 show the first damaged mesh, 10 shows the
	/// second, and the next hit clamps to -1, lights the fire and stamps timeOutOfCar. Meshes swap
	/// only when carMeshDrive is assigned; any non-fatal hit turns the fire off.
	/// </summary>
	public void SetDamage(int damage)
	{
		currentCarHealth = currentCarHealth - damage;
		if (currentCarHealth <= 0)
		{
			currentCarHealth = -1;
			carFireNav.SetActive (true);
			timeOutOfCar     = Time.time;
			if (nav.isActiveAndEnabled)
			{
				nav.Stop ();
			}
		}
		else if (currentCarHealth < 35)
		{
			if (carMeshDrive != null)
			{
				carMeshDrive.SetActive(false);
				carMesh1Drive.SetActive(false);
				carMesh2Drive.SetActive(true);
				
				carMeshNav.SetActive(false);
				carMesh1Nav.SetActive(false);
				carMesh2Nav.SetActive(true);
			}
			carFireNav.SetActive (false);
		}
		else if (currentCarHealth < 75)
		{
			if (carMeshDrive != null)
			{
				carMeshDrive.SetActive(false);
				carMesh1Drive.SetActive(true);
				carMesh2Drive.SetActive(false);
				
				carMeshNav.SetActive(false);
				carMesh1Nav.SetActive(true);
				carMesh2Nav.SetActive(false);
			}
			carFireNav.SetActive (false);
		}
		else
		{
			if (carMeshDrive != null)
			{
				carMeshDrive.SetActive(true);
				carMesh1Drive.SetActive(false);
				carMesh2Drive.SetActive(false);
				
				carMeshNav.SetActive(true);
				carMesh1Nav.SetActive(false);
				carMesh2Nav.SetActive(false);
			}
			carFireNav.SetActive (false);
		}
	}
	/// <summary>
	/// Damages the car the player drives via _CarGangedNav, not necessarily this one. The camera
	/// follow distance and height grow by 1.5 for about 0.5 s, with wall detection off, then shrink back.
	/// </summary>
	public IEnumerator SetDamageByOtherCar (Collider other, int damage, bool isFromBack, bool needImpuls)
	{	
		PlayerScript playerS = GameObject.Find ("MainPlayer").GetComponent<PlayerScript> ();
		playerS._CarGangedNav.GetComponent<CarScript> ().SetDamage (damage);
		if (needImpuls)
		{
			playerS.joystickCarScript.enableWallDetection = false;
			playerS.joystickCarScript.followDistance = playerS.joystickCarScript.followDistance * 1.5f;
			playerS.joystickCarScript.followHeight = playerS.joystickCarScript.followHeight * 1.5f;
			
			
			if (damage > 0)
			{
				// From behind the player's car gets a push of 50000; otherwise 5000, and this car
				// is pushed back with drag 0.1 for 0.5 s before drag becomes 200.
				if (isFromBack)
				{
					carStrike.Play();
					other.gameObject.GetComponentInParent<Rigidbody> ().AddForce (this.transform.forward * 50000, ForceMode.Impulse);
				}
				else 
				{
					carStrike.Play();
					other.gameObject.GetComponentInParent<Rigidbody> ().AddForce (this.transform.forward * 5000, ForceMode.Impulse);
					this.GetComponent<Rigidbody> ().drag = 0.1f;
					this.GetComponent<Rigidbody> ().AddForce (other.transform.forward * 5000, ForceMode.Impulse);
					yield return new WaitForSeconds(0.5f);
					this.GetComponent<Rigidbody>().drag = 200;
				}
			}
			yield return new WaitForSeconds(0.5f);
			playerS.joystickCarScript.followDistance = playerS.joystickCarScript.followDistance / 1.5f;
			playerS.joystickCarScript.followHeight = playerS.joystickCarScript.followHeight / 1.5f;
			playerS.joystickCarScript.enableWallDetection = true;
		}
		// If the driven car is wrecked while the player still controls it, SitInCar runs and the
		// explosion sound plays.
		if (playerS._CarGangedNav.GetComponent<CarScript> ().currentCarHealth <= 0 && PlayerScript._IsCarControll) 
		{
			playerS.SitInCar ();
			carBlow.Play();
		}
		yield return null;
	}
	void SetWheelScriplts (bool value)
	{
		// The cached flag holds the last value applied, so a repeated call with the same value
		// does nothing.
		if (_IsHaveWheel && wheelScriptsEnabled != value) 
		{
			wheelScriptsEnabled = value;
			foreach (WheelCarScript wheel in wheels) 
			{
				wheel.enabled = value;
			}
		}
	}
	void TurnWheels (Transform watchPoint, bool withDelay)
	{
		// Expects at least four wheels; front wheels either look at the point or are straightened
		// through TurnLeftRightWheel with angle 0.
		if (_IsHaveWheel) 
		{
			for (int i = 0; i < 4; i ++)
			{
				if (wheels[i]._IsFrontWheel)
				{
					if (watchPoint)
					{
						wheels[i].transform.LookAt (watchPoint);
					}
					else 
					{
						wheels[i].TurnLeftRightWheel(0, withDelay);
					}
				}
			}
		}
	}
	/// <summary>
	/// Puts a car back into traffic: health 100, default meshes and speed, drivers restored with
	/// the Drive trigger, drivable copy refuelled to 0.75, and the crossroad wait cleared.
	/// </summary>
	public void SetNotReadyForGang ()
	{
		_IsReadyForGanged = false;
		nav.speed   = _SpeedNavStart;
		isAccident  = false;
		nav.acceleration = 30;
		currentCarHealth = 100;
		if (carMesh1Nav != null) 
		{
			carFireNav.SetActive (false);
			carMesh1Nav.SetActive (false);
			carMesh1Drive.SetActive (false);
			
			carMesh2Nav.SetActive (false);
			carMesh2Drive.SetActive (false);
			carMeshNav.SetActive (true);
			carMeshDrive.SetActive (true);
		}
		TurnWheels (null, false);
		
		isNowLowPoly    = false;
		isVisibleLowPoly = true;
		if (driver != null && secondDriver != null)
		{
			driver.SetActive(true);
			secondDriver.SetActive (true);
			secondDriver.transform.localPosition = positionDriver;
			secondDriver.transform.localRotation = rotationDriver;
			secondDriver.GetComponent<Animator>().SetTrigger("Drive");
		}
		if (_CanBeGanged)
		{
			_IsOnRadarShown    = false;
			_CarForDrive.GetComponent<CarPlayerScript> ()._fuelQuantity = 0.75f;
		}
		IsWaitWhileCrossRoadBusy = false;
		crossRoad				 = null;
	}
	
	/// <summary>
	/// Respawns the car on a line, starting one point before the first point within
	/// distanceStartVisibleMesh of the player. For points 0 to 7 with index 3 first in range, it
	/// starts at 2; with none in range, currentPoint keeps its old value, or the last point when it is
	/// past this line's end.
	/// </summary>
	public void SetCarOnRoadLine (RoadLineScript roadLineScript, RoadLineScript nextRoadLineScript)
	{
		if (roadLineScript)
		{
			SetNotReadyForGang ();
			if (_CanBeGanged)
			{
				if (_CarForDrive.GetComponent<CarPlayerScript> ()._fuelQuantity < 0.75f)
				_CarForDrive.GetComponent<CarPlayerScript> ()._fuelQuantity = 0.75f;
			}
			currentCarHealth = 100;
			// The agent is disabled while the transform is moved and enabled again afterwards.
			nav.enabled = false;
			currentRoadLine = roadLineScript;
			currentNextRoadLine = nextRoadLineScript;
			points          = roadLineScript.pointList;
			_DirectionMoving = currentRoadLine._DirectionMoving;
			for (int i = 0; i < points.GetLength(0); i ++) 
			{
				if (Vector3.Distance (points [i].position, positionPlayer.position) <= distanceStartVisibleMesh) 
				{
					if (i > 0) 
					{
						currentPoint = i - 1;
					}
					else
					{
						currentPoint = 0;
					}
					break;
				}
			}
			// An index left over from a longer line falls back to the last point.
			if (currentPoint < points.GetLength(0))
			{
				this.transform.position = points[currentPoint].position;
			}
			else 
			{
				currentPoint = points.GetLength(0) - 1;
				this.transform.position = points[points.GetLength(0) - 1].position;
			}
			nav.enabled                       = true;
			this.gameObject.SetActive           (true);
			IsWaitWhileCrossRoadBusy          = false;
			crossRoad							     = null;
			// Faces the next point, or the player when the start point is the last one.
			if (currentPoint + 1 < points.GetLength(0))
			{
				this.transform.LookAt (points[currentPoint + 1]);
			}
			else 
			{
				this.transform.LookAt (positionPlayer);
			}
			if (nav.isActiveAndEnabled) 
			{
				nav.Resume ();
			} 
			else 
			{
				nav.enabled = true;
				nav.Resume ();
			}
		}
	}
	public void GoInCrossRoad (RoadLineScript crossRoadObject)
	{
		// Stamps this car's ID on the crossroad and adds it to the shared list; the same crossroad
		// can be added more than once.
		if (crossRoadObject != null)
		{
			crossRoadObject.carIDOnCrossRoad = _ID;
			CrossRoadBusy.Add (crossRoadObject);
		}
	}
	public void GoOutCrossRoad (RoadLineScript crossRoadObject)
	{
		// Matches entries by the holder ID stored on the crossroad, not by the argument, and walks
		// backwards so RemoveAt keeps the remaining indices valid.
		for (int i = CrossRoadBusy.Count - 1; i >= 0; i --)
		{
			if (CrossRoadBusy[i].carIDOnCrossRoad == this._ID)
			{
				CrossRoadBusy.RemoveAt (i);
			}
		}
	}
	public bool IsCrossRoadBusy(RoadLineScript crossRoadObject)
	{
		// Busy when an entry has the same _ID as the given crossroad and its holder is another
		// car; the first null entry, or a null argument, yields false.
		foreach (RoadLineScript roadLine in CrossRoadBusy) 
		{
			if (roadLine == null || crossRoadObject == null)
			{
				return false;
			}
			if (roadLine._ID == crossRoadObject._ID) 
			{
				if (this._ID != crossRoadObject.carIDOnCrossRoad)
				{
					return true;
				}
			}
		}
		return false;
	}
	public IEnumerator CrossRoadPass ()
	{
		// Two seconds after a car passes the first waypoint past a crossroad, it releases the
		// crossroad and stops waiting.
		yield return new WaitForSeconds (2);
		IsOnCrossRoad = false;
		if (crossRoad != null)
		{
			GoOutCrossRoad (crossRoad);
			crossRoad = null;
		}
		IsWaitWhileCrossRoadBusy  = false;
	}
}
