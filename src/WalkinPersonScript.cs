/*
 * Drives a pedestrian on a NavMesh: it walks along waypoint lines, reacts to the player by
 * distance, and can fight, flee, die and stand up again. Update runs a decision pass every 0.15 s
 * that picks an integer CurrentState from the distance to MainPlayer and the weapon flags.
 * SetCurrentAnimation turns that state into animator triggers and NavMeshAgent speed, destination,
 * stop or resume. Trigger contacts advance waypoints, apply the player's strikes and record aim
 * candidates, and coroutines move the state through timed attack, hurt, death and revival phases.
 * Shared static fields here and in PlayerScript carry strike, flee and wanted-level information
 * between all persons and the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WalkinPersonScript : MonoBehaviour {
	//Vars for other scripts
	[HideInInspector] public int _ID;
	
	//Event vars
	private Animator anim;
	private NavMeshAgent nav;
	public int currentHealth = 100;
	private Transform destinationPlayer;
	/// <summary>
	/// Integer state read by SetCurrentAnimation: 0 idle and stopped, 1 walking to
	/// points[currentPoint], 2 running at triple speed, 3 standing ready and stopped. 5 marks an
	/// attack coroutine in progress, 6 dying, 7 lying dead, 8 stunned after a hit, and 777 standing
	/// up. Update re-decides only states below 5 and handles 7 separately.
	/// </summary>
	public int CurrentState;
	private SphereCollider jabSphereCollider;
	private BoxCollider bodyBoxCollider;
	private ParticleSystem bloodParticleSystem;
	
	//Way
	public GameObject[] lineList;
	/// <summary>
	/// Waypoints of the current line, copied from RoadLineScript.pointList; currentPoint indexes it
	/// and is wrapped to 0 when it runs past the end.
	/// </summary>
	private Transform[] points;
	public Transform[] pointsForEscape;
	public int currentPoint;
	public int currentLine;
	public RoadLineScript currentNextLine;
	public bool isPoliceMan;
	/// <summary>
	/// When true and unarmed, the person attacks a nearby player; when false, the person idles near
	/// the player and flees once needRun is set.
	/// </summary>
	public bool canFight=true;
	[HideInInspector] public int _ZoneNumber;
	
	[HideInInspector] public bool isInShootingZone;
	//Seting person
	public bool isMale=true;
	public GameObject moneyPack;
	private AudioSource strikeAudio, painAudio, pain2Audio, insultAudio, helpAudio, shootAudio, notMoveAudio;
	
	public bool _IsRunAway;
	
	public GameObject highPolyMesh, lowPolyMesh;
	public bool isNowLowPoly;
	/// <summary>
	/// Agent speed captured in Start; state 1 walks at this speed and state 2 runs at three times
	/// it.
	/// </summary>
	private float walkSpeed;
	
	public GameObject knife,
		pistol, bullet, bulletPosition, bulletMag;
	public int bulletsMagCount;
		
	public GameObject pistolForTake, batForTake;
	//How fight
	private bool isWallBeforeBullet;
	public bool isHaveBite=false;
	public bool isHavePistol=false;
	public bool isPistolReady=false;
	public bool isHaveKnife=false;
	public bool isWaitingBeforeMove=false;
	public bool isReadyShoot=false;
	public bool isReadyKnife=false;
	
	//For optimization, waitfor variable
	private float lastAnimationTime;
	private float lastStatePassTime;
	public float distance;
	/// <summary>
	/// Each pass stores the player's x+z sum; comparing it with the previous pass tells whether the
	/// player moved, and most branches only turn toward him when it changed. A sum of 0 is treated
	/// as no data.
	/// </summary>
	private float mainPlayerLastPosition, mainPlayerCurrentPosition;
	
	/// <summary>
	/// Shared death counter incremented in SetDead; at 3, with the star level at most 2, the level
	/// is set to 2 and the counter restarts at 0.
	/// </summary>
	static public int _CountStrikedByHandMan = 0;
	/// <summary>
	/// Mesh switching by player distance: under 26 the high-poly mesh shows, from 26 the low-poly
	/// mesh takes over, and beyond 27 both are hidden once the person is already low-poly.
	/// </summary>
	static public float distanceStartHighMesh=26;
	static public float distanceStartVisibleMesh = 27;
	
	//Help vars

	static public bool  needRun = false;
	/// <summary>
	/// Only distanceStartRunAway is read here: persons closer than 10 to the player react to
	/// needRun.
	/// </summary>
	static private float distanceMinForEscape = 30, distanceMaxForEscapeh = 150, distanceStartRunAway=10;

	//Vars Shooting
	private RaycastHit hitInfo;
	static public bool _IsStartShootingTrigger=false;
	static public bool _IsStartCatch=false;
	/// <summary>
	/// Set by SetJab for the last chosen jab; TakeDamageFromJab picks the head or body reaction
	/// from it, and TakeDead plays blood only when it is true.
	/// </summary>
	static public bool _IsHeadStrike= true;
	/// <summary>
	/// Strike kind written just before the strike collider opens: 0 for plain jabs, 10 for "Jab1",
	/// 30 for the knife.
	/// </summary>
	static public int _WeaponStrike=0;
	
	private int hashCollider;
	private float lastTimeWayPointEnter;
	
	public bool isDead;
	private float timeDead;
	
	/// <summary>
	/// Live targets for the player's aiming. AddToAim keeps one entry per person, and RemoveFromAim
	/// runs on disable and on death.
	/// </summary>
	static public List<WalkinPersonScript> _listPersonActive = new List<WalkinPersonScript>();
	
	/// <summary>
	/// Recorded when a player aim bullet touches this person; Update compares its position3d with
	/// PlayerScript.AimCoordinate to tell that this person was the one shot.
	/// </summary>
	private AimDistance lastAimCoordinate = new AimDistance();
	
	private float lastTimeInsult;
	
	public float distanceStartShoot=25;
	/// <summary>
	/// Replaced in Start by the inspector value of currentHealth. It is restored on revival, on
	/// disabling a dead person and when the person is placed on a road line.
	/// </summary>
	private int startHealth = 10;
	
	//For optimization
	public bool isVisibleLowPoly=true;
	private MeshRenderer lowMeshRenderer;
	public  float timeLastInvisible, timeArise, timeLastRemove;
	
	/// <summary>
	/// Walking direction along points. When false, currentPoint counts down, and on going below 0
	/// it turns forward again at point 0.
	/// </summary>
	bool isFronGo=true;
	
	
	/// <summary>
	/// Registers the person as an aim target whenever the object becomes active, including the
	/// disable/enable toggle in Update.
	/// </summary>
	void OnEnable(){
		
		AddToAim ();
		
	}
	
	/// <summary>
	/// Disabling a dying or dead person (state 6 or 7) returns it to a living walker with full
	/// health, physics and collider back on. A reused object therefore reappears standing. The
	/// money pack is hidden and dropped so it is not shown again.
	/// </summary>
	void OnDisable(){
		
		RemoveFromAim();
		//Reset person animation
		if (CurrentState == 6 || CurrentState == 7) {
			isDead=false;
			currentHealth=startHealth;
			if(bloodParticleSystem!=null){
				bloodParticleSystem.Stop();
			}
			this.GetComponent<Rigidbody>().isKinematic=false;
			this.bodyBoxCollider.enabled=true;
			
			CurrentState = 1;
			if(moneyPack!=null){
				moneyPack.SetActive(false);
				moneyPack=null;
			}
			
			if(pistolForTake!=null 
                && isHavePistol
                && pistolForTake.activeSelf
            ){
				pistolForTake.SetActive(false);
				pistol.SetActive(true);
			}
			
		}
	}
	
	/// <summary>
	/// Linear scan for an existing entry before adding; persons with health at or below 0 are never
	/// added.
	/// </summary>
	void AddToAim(){
		bool isAlreadyAdded = false;
		foreach(WalkinPersonScript wps in _listPersonActive) {
			if(wps.GetHashCode()==this.GetHashCode()) {
				isAlreadyAdded=true;
				break;
			}
		}
		
		if(!isAlreadyAdded && currentHealth>0){
			_listPersonActive.Add(this);
		}
		
	}
	
	/// <summary>
	/// Scans from the end and removes only the first match, which is enough because AddToAim never
	/// adds duplicates.
	/// </summary>
	void RemoveFromAim(){
		
		for(int i=_listPersonActive.Count-1; i>=0; i--) {
			if(_listPersonActive[i].GetHashCode()==this.GetHashCode()){
				_listPersonActive.RemoveAt(i);
				break;
			}
		}
	}
	
	void Start () {
		_IsRunAway=false;
		CurrentState=1;
		needRun=false;
		// The inspector health becomes the value every later reset restores.
		startHealth = currentHealth;
		anim = GetComponent<Animator>();
		// Requires an object named MainPlayer in the scene; every distance check and LookAt uses
		// this transform.
		destinationPlayer = GameObject.Find("MainPlayer").transform;
		nav = GetComponent<NavMeshAgent>();
		walkSpeed=nav.speed;
		// The magazine is hidden only when it holds bullets, and TakeDead shows it again under the
		// same condition.
		if(bulletMag!=null && bulletsMagCount>0){
			bulletMag.SetActive(false);
		}
		if(pistolForTake!=null){
			pistolForTake.SetActive(false);
		}
		if(batForTake!=null){
			batForTake.SetActive(false);
		}
		if(pistol!=null){
			pistol.SetActive(false);
		}
		
		if(knife!=null){
			knife.SetActive(false);
		}
		
		// Optional SphereCollider used as the strike volume, kept disabled except during the 0.25
		// s hit window in SetJab and SetKnifeStrike.
		if(this.GetComponent<SphereCollider>()){
			jabSphereCollider=this.GetComponent<SphereCollider>();
			jabSphereCollider.enabled=false;
		}
		
		//Optimization with low poly person
		if(lowPolyMesh!=null){
			lowMeshRenderer=lowPolyMesh.GetComponentInChildren<MeshRenderer>();
			if(isNowLowPoly){
				lowPolyMesh.SetActive(true);
				highPolyMesh.SetActive(false);
			}else{
				highPolyMesh.SetActive(true);
				lowPolyMesh.SetActive(false);
			}
		}
		bodyBoxCollider=GetComponent<BoxCollider>();
		bodyBoxCollider.enabled=true;
		
		// The first child ParticleSystem is used as the blood effect and is kept stopped until a
		// head-strike death.
		if (GetComponentsInChildren<ParticleSystem>().GetLength(0) > 0){
			bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
			bloodParticleSystem.Stop();
		}
		// The starting line must carry a RoadLineScript; its points become the first walking
		// route.
		if (lineList[currentLine])
		{
			points = lineList[currentLine].GetComponent<RoadLineScript>().pointList;
		}
		if (moneyPack != null)
		{
			moneyPack.SetActive(false);
		}

		// AudioSources are taken by component order: 0 for strikes and shots, 1 for pain, 2 for
		// car-hit pain, 3 for insults, 4 for an optional help scream, and 5 for pistol persons.
		// Fewer than four sources throws here, while a missing fifth source is caught and left
		// null.
		strikeAudio= GetComponents<AudioSource>()[0];
		shootAudio= GetComponents<AudioSource>()[0];
		painAudio= GetComponents<AudioSource>()[1];
		pain2Audio= GetComponents<AudioSource>()[2];
		insultAudio= GetComponents<AudioSource>()[3];
		
		try {
			helpAudio = GetComponents<AudioSource>()[4];
		}
		catch( System.Exception) {
			helpAudio=null;
		}
		
		
		if(isHavePistol){
			notMoveAudio= GetComponents<AudioSource>()[5];
		}
		
		//Start position regular animation
		SetCurrentAnimation();
		
	}
	
	
	void Update () {
		// While the player is dead, every person idles each frame and no other logic runs.
		if(PlayerScript._IsDead){CurrentState=0;SetCurrentAnimation(); return;}
		
		//Set current state if needs
		if(lastAnimationTime+0.08f<Time.time){
			SetCurrentAnimation();
			lastAnimationTime=Time.time;
		}
		
		if(lastStatePassTime+0.15f<Time.time)
		{
			// Decisions run only in states below 5. Attack, hurt, dying and standing-up phases are
			// left to their coroutines, and state 7 is handled by the else branch.
			if (CurrentState < 5)
			{
				lastStatePassTime=Time.time;
				lastAnimationTime=lastStatePassTime;
				
				//Check distance to player
				distance = Vector3.Distance(transform.position, destinationPlayer.position);
				
				mainPlayerCurrentPosition=destinationPlayer.position.x+destinationPlayer.position.z;
				
				//For not strikedd and have no other weapon
				if( canFight && !isHavePistol && !isHaveKnife){
					if(distance<1.8f && !isPoliceMan){
						if(!PlayerScript._IsCarControll 
                            && !PlayerScript._IsJabStrikeShootNow
                            && mainPlayerCurrentPosition!=mainPlayerLastPosition 
                            && mainPlayerCurrentPosition!=0
                        ){
							// The target's y works out to the person's own y, because player.y +
							// (own.y − player.y) = own.y, so the person turns only around the
							// vertical axis.
							transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
						}
						// Started every pass in range, but SetJab does nothing unless the state is
						// below 5, so swings never overlap.
						StartCoroutine("SetJab");;
					}else if(PlayerScript._IsCarControll==false && distance<3.5f && isPoliceMan==false){
						CurrentState=3;
						if(mainPlayerCurrentPosition!=mainPlayerLastPosition 
                          && mainPlayerCurrentPosition!=0
                        ){	
							transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
						}
					}else if(PlayerScript._IsCarControll==false && distance<5f){
						CurrentState=0;
						if(mainPlayerCurrentPosition!=mainPlayerLastPosition 
						   && mainPlayerCurrentPosition!=0)
						{
							transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
						}
					}else if(_IsRunAway){
						CurrentState=2;
					}else{CurrentState=1;	}
				}else if(!canFight && !isHavePistol && !isHaveKnife){ //For strickedd person
					// On the first pass within 10 after any death, the person picks an escape
					// point, runs, and screams for help if a help sound exists. Later passes keep
					// running while _IsRunAway holds.
					if(needRun && distance<distanceStartRunAway && pointsForEscape!=null && !_IsRunAway)
					{
						// GetPointForEscape also rewrites lineList, points and currentPoint, so
						// the walk resumes on the escape route afterwards.
						Transform escapePoint=GetPointForEscape(destinationPlayer.position);
						if(escapePoint!=null)
						{
							nav.destination = escapePoint.position;
						}
						CurrentState=2;
						_IsRunAway=true;
						if(helpAudio!=null)
						{
							StartCoroutine("StartScreemHelp");
						}
					
					}else if(_IsRunAway)
					{
						CurrentState=2;
					}else if(distance<1.5f)
					{
						if(
							(!PlayerScript._IsJabStrikeShootNow 
							&& mainPlayerCurrentPosition != mainPlayerLastPosition 
							&& mainPlayerCurrentPosition != 0) 
							|| (CurrentState > 0 && CurrentState < 5)
						){
							transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
						}
						CurrentState= 0;
					}else{ CurrentState=1;	}
				}else if(isHavePistol){ //For any weapon
					// Ready shooter with the default distanceStartShoot of 25: fires under 16.67
					// (two thirds), stands aiming under 25, and chases beyond that. A
					// Building-layer hit on a ray from the bullet blocks the shot, and the ray is
					// only cast when farther than 3.
					if(isReadyShoot){
						if(distance<distanceStartShoot*2f/3f){
							isWallBeforeBullet=false;
							if(distance>3f){
								if(Physics.Raycast(bullet.transform.position, bullet.transform.forward, out hitInfo, distanceStartShoot)){ 
									if(hitInfo.collider.gameObject.layer==LayerMask.NameToLayer("Building"))
									{
										isWallBeforeBullet=true;
									}
								}
							}
							if(!isWallBeforeBullet){
								nav.Stop();
								if(mainPlayerCurrentPosition!=mainPlayerLastPosition 
								   && mainPlayerCurrentPosition!=0)
								{	
									transform.LookAt(new Vector3(destinationPlayer.position.x, 
									                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
									                             destinationPlayer.position.z ));
								}
								StartCoroutine("SetShoot");;
							}else if(_IsRunAway)
							{
								CurrentState=2;
							}else{ CurrentState=1;	}
						}else if(distance<distanceStartShoot){
							CurrentState=3;
							if(mainPlayerCurrentPosition!=mainPlayerLastPosition 
							   && mainPlayerCurrentPosition!=0)
							{
								transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
							}
						}else{ CurrentState=2;	}
						
					}else if(needRun && distance<distanceStartRunAway && pointsForEscape!=null){
						nav.destination = destinationPlayer.position;
						pistol.SetActive(true);
						
						_IsRunAway=true;
						isReadyShoot=true;
						CurrentState=2;
						
					}else if(distance<3.5f){
						if(
							(!PlayerScript._IsJabStrikeShootNow 
							&& mainPlayerCurrentPosition!=mainPlayerLastPosition 
							&& mainPlayerCurrentPosition!=0) 
							|| (CurrentState>0 && CurrentState<5)
						){
							transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
						}
						CurrentState= 0;
					}else{ CurrentState=1;	}
				} else if(isHaveKnife){
					// Knife holder: strikes under 1.5, stands ready under 2, and otherwise runs at
					// the player.
					if(isReadyKnife){
						if(distance<1.5f){
							
							nav.Stop();
							if(mainPlayerCurrentPosition!=mainPlayerLastPosition 
							   && mainPlayerCurrentPosition!=0)
							{	
								transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
							}
							StartCoroutine("SetKnifeStrike");;
							
						}else if(distance<2f){
							CurrentState=3;
							if(mainPlayerCurrentPosition!=mainPlayerLastPosition 
							   && mainPlayerCurrentPosition!=0)
							{
								transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
							}
						}else{ CurrentState=2;	}
						
					}else if(needRun && distance<distanceStartRunAway && pointsForEscape!=null){
						nav.destination = destinationPlayer.position;
						knife.SetActive(true);
						
						_IsRunAway=true;
						isReadyKnife=true;
						CurrentState=2;
						
					}else if(distance<3.5f){
						if( 
							!PlayerScript._IsJabStrikeShootNow 
							&& mainPlayerCurrentPosition!=mainPlayerLastPosition 
							&& mainPlayerCurrentPosition!=0
							|| (CurrentState > 0 && CurrentState < 5)
						){
							transform.LookAt(new Vector3(destinationPlayer.position.x, 
							                             destinationPlayer.position.y+(transform.position.y-destinationPlayer.position.y),
							                             destinationPlayer.position.z ));
						}
						CurrentState= 0;
					}else{ CurrentState=1;	}
				}
				
				//If need to switch between hight and low poly
				if(lowPolyMesh!=null){
					// Hysteresis order matters: past 26 the first pass only swaps to low poly, and
					// a later pass past 27 hides both meshes. Coming back under 27 shows low poly
					// again.
					if(distance<distanceStartHighMesh){
						if(isNowLowPoly || !highPolyMesh.activeSelf){
							highPolyMesh.SetActive(true);
							lowPolyMesh.SetActive(false);
							isNowLowPoly=false;
						}
					}else if(!isNowLowPoly){
						lowPolyMesh.SetActive(true);
						highPolyMesh.SetActive(false);
						isNowLowPoly=true;
					}else if(distance<distanceStartVisibleMesh){
						if(isVisibleLowPoly==false){
							lowPolyMesh.SetActive(true);
							highPolyMesh.SetActive(false);
							isNowLowPoly=true;
							isVisibleLowPoly=true;
						}
					}else if(isVisibleLowPoly==true){
						lowPolyMesh.SetActive(false);
						highPolyMesh.SetActive(false);
						isNowLowPoly=true;
						isVisibleLowPoly=false;
					}
				}
				
				
				//Check is person was aim by main player
				if(PlayerScript._WeaponState>1 && PlayerScript._IsJabStrikeShootNow 
				   && PlayerScript.AimCoordinate.position3d==lastAimCoordinate.position3d && PlayerScript.AimCoordinate.distance>0){
					PlayerScript._IsJabStrikeShootNow=false;
					currentHealth=-300;
					
					if(!isPoliceMan){ TakeDead(); }
					StartCoroutine("SetDead");
					if(PlayerScript._CurrentStar<3){PlayerScript._CurrentStar=3;
					
						destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
					}
				}
				
				//Check Animation
				SetCurrentAnimation();
				mainPlayerLastPosition = mainPlayerCurrentPosition;
				//Reset static variable of run after reset of strike 
				
				if(!needRun && _IsRunAway && !isReadyShoot && !isReadyKnife){
					_IsRunAway=false;hashCollider=0;CurrentState=0; 
				}
				//Little optimization if for some reason enter in trigger or lastTimeWayPointCheck has not worked
				if(CurrentState==1 && lastTimeWayPointEnter+1.5f<Time.time 
                    && Vector3.Distance(transform.position, points[currentPoint].position)<0.5f
                ){
					lastTimeWayPointEnter=Time.time;
					this.gameObject.SetActive(false);
					this.gameObject.SetActive(true);
				}
				
			}else if(CurrentState==7){
				distance = Vector3.Distance(transform.position, destinationPlayer.position);
				
				// A shot body (health below −200) revives only when the player is more than 100
				// away. Other bodies revive past 50 or 20 s after SetDead began.
				if(currentHealth<-200){ if(distance>100){  StartCoroutine("RestartFromDeadToLife");  }
				}else if(distance>50 || timeDead+20<Time.time){ StartCoroutine("RestartFromDeadToLife"); }
			}
		}
	}
	
	//Points in way, step and finish
	void OnTriggerEnter(Collider other){
		
		//Check is it way point
		if(!isReadyKnife && !isReadyShoot  && other.gameObject.tag.Contains("WayPoint")){
			// Waypoints are ignored while a weapon is ready, so armed chasers do not advance their
			// route.
			if(lineList[currentLine]){
				//Only if is regular way point, it has a component WayPointCarCcript and it path of the way of this car
				WayPointCarScript wpcs = other.gameObject.GetComponent<WayPointCarScript>();
				// A waypoint counts only if its parent is the current line, it is not an escape
				// point, and its name contains the name of the current target point.
				if(wpcs && 
					wpcs.gameObject.transform.parent.gameObject.Equals(lineList[currentLine]) //It is from this road
					&& !wpcs._IsEscapePoint //It is not the escape point
                    && other.name.Contains(points[currentPoint].name) //another is the waypoint name contains
				)
				{
					//mainOperation when find point and move to the next
					lastTimeWayPointEnter=Time.time;
					
					if(isFronGo){
						currentPoint++;
					}else{
						currentPoint--;
						if(currentPoint<0){
							isFronGo=true;
							currentPoint=0;
						}
					}
					
					
					//Road is finished
					if(currentPoint>=points.GetLength(0))
					{
						currentPoint = 0;
						//Road have other road on area
						int finishLineCount=lineList[currentLine].GetComponent<RoadLineScript>().finishRoadLineList.Count;
						if(finishLineCount>0)
						{
							if(currentNextLine!=null)
							{
								currentLine=0;
								lineList[currentLine]=currentNextLine.gameObject;
							}else{
								lineList[currentLine]=(lineList[currentLine].GetComponent<RoadLineScript>().finishRoadLineList[Random.Range(0,finishLineCount)]).gameObject;
							}
							points = lineList[currentLine].GetComponent<RoadLineScript>().pointList;
						}
					}
					// Reaching any regular waypoint ends fleeing.
					if(_IsRunAway){
						_IsRunAway=false;
					}
					
					
				}
				
				if(
                    wpcs && wpcs._IsEscapePoint && _IsRunAway
                ){
					// Reaching an escape point while fleeing ends the flight and stores that
					// collider's hash.
					hashCollider=other.GetHashCode();
					_IsRunAway=false;
					
				}
			}
		}else if(other.gameObject.tag=="Player" && currentHealth>0)
		{
			// A player strike lands only through the player's SphereCollider, recognised by its
			// ToString text. The shared flag is cleared so one strike damages only one person.
			if(CurrentState<6 && PlayerScript._IsJabStrikeShootNow && other.ToString().Contains("SphereCollider")){
				PlayerScript._IsJabStrikeShootNow=false;
				
				//If it is police man
				if(isPoliceMan){ SwitchToPoliceWithPistol();}
				
				
				// Damage is 35 × (weapon state + 1) × the hand multiplier. With weapon 0,
				// multiplier 1 and health 100, hits leave 65, then 30, then −5, and the third hit
				// kills.
				currentHealth -= 35*(PlayerScript._WeaponState+1)*PlayerScript._HandStrikePowerMulty;
				if(PlayerScript._WeaponState==1 && PlayerScript._CurrentStar<2){PlayerScript._CurrentStar=2;
					PlayerScript._Star2LastTimeSet=Time.time;
					destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
				}
				other.transform.LookAt(transform);
				strikeAudio.Play();
				if(currentHealth>0){ StartCoroutine("TakeDamageFromJab"); }
					else 
				{
					TakeDead();
					StartCoroutine("SetDead");
				}
				
			}else if(PlayerScript.isRun && !PlayerScript._IsJabStrikeShootNow 
			         && other.ToString().Contains("BoxCollider")){
				if(CurrentState<3){
					
					transform.LookAt(other.transform);
					transform.Rotate( 0, 90, 0 );
					GetComponent<Rigidbody>().AddForce(transform.forward*9000, ForceMode.Impulse);
					StartCoroutine( TakeStumble(false, null) );
					
				}else if(CurrentState<6){
					transform.LookAt(other.transform);
					transform.Rotate( 0, 90, 0 );
					GetComponent<Rigidbody>().AddForce(transform.forward*5000, ForceMode.Impulse);
				}
			}
		}else if(!isNowLowPoly){
			
			//If player is finding aim point for shoot
			if(PlayerScript._IsFindingAimForShoot || PlayerScript._IsJabStrikeShootNow){
				//It is a bullet from aim
				if(!isDead && other.gameObject.tag=="BulletPlayer" 
				   && PlayerScript._IsFindingAimForShoot //Only for aim
				   && this.GetComponentInChildren<Renderer>().isVisible)
				{
					// Uses the distance stored by the last decision pass.
					lastAimCoordinate = new AimDistance(transform.position, distance, false, false);
					PlayerScript.AimCoordinateList.Add(lastAimCoordinate);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Holds state 8 for 0.5 s, then returns to 3 unless something else changed the state
	/// meanwhile. Armed persons then draw and ready their weapon and are marked as running.
	/// </summary>
	public IEnumerator TakeDamageFromJab() {
		CurrentState = 8;
		nav.Stop();
		if(!isNowLowPoly &&  !isDead){
			anim.speed=1.5f;
			if(PlayerScript._IsHeadStrike){
				anim.SetTrigger("TakeJab");
			}else{
				anim.SetTrigger("TakeBody");
			}
		}
		if(!isDead && !isPoliceMan)
		{
			painAudio.Play();
		}
		
		yield return new WaitForSeconds(0.5f);
		if(CurrentState==8){CurrentState = 3;}
		
		if(isHavePistol && !isReadyShoot){
			isReadyShoot=true;
			pistol.SetActive(true);
			_IsRunAway=true;
		}
		
		if(isHaveKnife && !isReadyKnife){
			isReadyKnife=true;
			knife.SetActive(true);
			_IsRunAway=true;
		}
		
	}
	
	/// <summary>
	/// Puts the person into state 6 at once, takes it off the aim list, and makes the body
	/// kinematic with its collider off so it takes no more hits or shoves. Sets the shared needRun
	/// so nearby persons react, records the crime position and time, and shows pickups.
	/// </summary>
	public void TakeDead(){
		CurrentState = 6;
		isDead=true;
		SetCurrentAnimation();
		RemoveFromAim();
		nav.Stop();
		painAudio.Play();
		if(bloodParticleSystem!=null && PlayerScript._IsHeadStrike){
			bloodParticleSystem.Play();
		}
		GetComponent<Rigidbody>().isKinematic=true;
		this.bodyBoxCollider.enabled=false;
		//If player has no star
		if(PlayerScript._CurrentStar<1)
		{
			PlayerScript._CurrentStar=1;
			
			destinationPlayer.gameObject.GetComponent<PlayerScript>().SetStars();
		}
		needRun=true;
		
		//Set crime position for escape
		PlayerScript.lastPositionCrime = transform.position;
		PlayerScript.lastTimeCrime = Time.time;
		
		//Visible magazine of bullet if it here
		if(bulletMag!=null && bulletsMagCount>0){
			bulletMag.SetActive(true);
		}
		
		//Visible pistch it here
		if(pistolForTake!=null
            && isHavePistol
        ){
			pistolForTake.SetActive(true);
			pistol.SetActive(false);
		}
		
		//Visible pistch it here
		if(batForTake!=null){
			batForTake.SetActive(true);
		}
		
	}
	
	/// <summary>
	/// After 1 s the death counts toward the two-star rule. Police wait another second and switch
	/// to PoliceWalkScript, while others enter state 7, where Update schedules revival.
	/// </summary>
	public IEnumerator SetDead(){
		
		timeDead=Time.time;
		
		//Dead of strick
		yield return new WaitForSeconds(1f);
		
		_CountStrikedByHandMan++;
		
		// For example, the third counted death with the star level at 2 or below sets it to 2 and
		// resets the counter.
		if(_CountStrikedByHandMan>=3 && PlayerScript._CurrentStar<=2)
		{
			PlayerScript._CurrentStar=2;
			_CountStrikedByHandMan=0;
			PlayerScript._Star2LastTimeSet=Time.time;
		}
		
		if(isPoliceMan){
			
			yield return new WaitForSeconds(1f);
			SwitchToPoliceWithPistol();
			
		}else{
			CurrentState = 7;
		}
		
	}
	
	/// <summary>
	/// State 777 keeps Update out of both the decision pass and the revival check during the 1 s
	/// stand-up. Health, physics, collider and aim registration are restored before isDead clears.
	/// </summary>
	public IEnumerator  RestartFromDeadToLife() {
		
		
		CurrentState=777;
		currentHealth=startHealth;
		if(bloodParticleSystem!=null){
			bloodParticleSystem.Stop();
		}
		GetComponent<Rigidbody>().isKinematic=false;
		this.bodyBoxCollider.enabled=true;
		AddToAim();
		
		
		if(!isNowLowPoly){
			anim.SetTrigger("StandUp");
		}
		
		yield return new WaitForSeconds(1f);

		isDead=false;
		if(moneyPack!=null){
			moneyPack.SetActive(false);
			moneyPack=null;
		}
		//If it is prefab with pistol
		if(pistolForTake!=null
            && isHavePistol
            && pistolForTake.activeSelf
        ){
			pistolForTake.SetActive(false);
			pistol.SetActive(true);
		}
		
		//If it is prefab with knife
		if(knife!=null
            && isHaveKnife
            && knife.activeSelf
        ){
			knife.SetActive(false);
		}
		
		isReadyShoot=false;
		isReadyKnife=false;
		
		
		
		CurrentState=1;
		hashCollider=0;
		
	}
	
	/// <summary>
	/// Damage always applies, but the impulse and knockdown happen only below state 6, so a dying
	/// or dead person only loses health.
	/// </summary>
	public void AccidentByCar(int damage, Vector3 directImpulse){
		currentHealth -= damage;
		if(CurrentState<6){
			GetComponent<Rigidbody>().AddForce(directImpulse, ForceMode.Impulse);
			StartCoroutine(RestartAfterAccidentByCar());
		}
	}
	
	/// <summary>
	/// Stuns for 4 s with the body collider off. Afterwards, health below 0 kills with at least two
	/// stars, while health exactly 0 just returns to state 3.
	/// </summary>
	public IEnumerator RestartAfterAccidentByCar() {
		CurrentState = 8;
		nav.Stop();
		GetComponent<BoxCollider>().enabled=false;
		pain2Audio.Play();
		if(!isNowLowPoly){
			anim.SetTrigger("Slip");
		}
		yield return new WaitForSeconds(3.5f);
		if(!isNowLowPoly){
			anim.SetTrigger("Idle");
		}
		yield return new  WaitForSeconds(0.5f);
		
		GetComponent<BoxCollider>().enabled=true;
		if(currentHealth<0){
			if(PlayerScript._CurrentStar<=2){PlayerScript._CurrentStar=2;
				PlayerScript._Star2LastTimeSet=Time.time;}
			TakeDead();
			StartCoroutine("SetDead");
		}else if(CurrentState == 8){
			CurrentState = 3;
		}
		
	}
	
	/// <summary>
	/// A living policeman hands control to PoliceWalkScript. Then every living object tagged Enemy
	/// that has this script does the same, so one strike switches them all.
	/// </summary>
	public void SwitchToPoliceWithPistol()
	{
		if(isPoliceMan){
			if(!isDead){
				this.GetComponent<PoliceWalkScript>().enabled=true;
				this.GetComponent<WalkinPersonScript>().enabled=false;
			}
			
			GameObject[] enemies=GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemy in enemies){
				if(enemy.GetComponent<WalkinPersonScript>() 
				   && !enemy.GetComponent<WalkinPersonScript>().isDead)
				{
					if( enemy.GetComponent<PoliceWalkScript>() ){
						enemy.GetComponent<PoliceWalkScript>().enabled=true;
					}
					
					if(enemy.GetComponent<WalkinPersonScript>()){
						enemy.GetComponent<WalkinPersonScript>().enabled=false;
					}
				}
			}
				
			
		}
	}
	
	/// <summary>
	/// When TrafficController.IsBehindPoint is true for the line's last point and the player, the
	/// route switches to the first start line and flees to its first point. Otherwise it flees to
	/// the current line's last point, with currentPoint set to match.
	/// </summary>
	Transform GetPointForEscape(Vector3 playerPosition){
		RoadLineScript pathWayLine =  lineList[currentLine].GetComponent<RoadLineScript>();
		if(TrafficController.IsBehindPoint(pathWayLine.pointList[pathWayLine.pointList.GetLength(0)-1], destinationPlayer))
		{
			
			lineList[currentLine]=pathWayLine.startRoadLineList[0].gameObject;
			points=pathWayLine.startRoadLineList[0].pointList;
			currentPoint=0;
			return pathWayLine.startRoadLineList[0].pointList[0];
		}
		currentPoint = pathWayLine.pointList.GetLength(0)-1;
		return pathWayLine.pointList[pathWayLine.pointList.GetLength(0)-1];
	}
	
	/// <summary>
	/// Triggers fire only when the animator is not already in the matching state, so calls every
	/// 0.08 s do not restart clips. Low-poly persons skip animation, but the agent is still driven.
	/// </summary>
	void SetCurrentAnimation(){
		if(anim==null){return;}
		if(CurrentState==7 && !isNowLowPoly){
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("dyi_lay")){
				anim.SetTrigger("Dead_Lay");
			}
		}else if(CurrentState==6 && !isNowLowPoly){
			if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Dead")){
				anim.SetTrigger("Dead");
			}
		}else if(CurrentState==3){
			if(!isReadyShoot && !isReadyKnife ){
				if(!isNowLowPoly){
					if(!anim.GetCurrentAnimatorStateInfo(0).IsName("ReadyFight")){
						anim.SetTrigger("ReadyFight");
					
						// The insult sound plays together with the ReadyFight trigger, once per
						// entry into that state.
						insultAudio.Play();
					}
				}
			}else if(isReadyShoot){
				if(!isNowLowPoly){
					if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot")){
						// Uses AudioSource 5, which Start assigns only to pistol persons.
						notMoveAudio.Play();
						anim.SetTrigger("Shoot");
					}
				}
			}else if(isReadyKnife ){
				if(!isNowLowPoly){
					if(!anim.GetCurrentAnimatorStateInfo(0).IsName("idle_knife")){
						anim.SetTrigger("KnifeIdle");
					}
				}
			}
			nav.Stop();
		}else if(CurrentState==2){
			if(!isNowLowPoly){
				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Run")){
					anim.SetTrigger("Run");
				}
			}
			// Armed runners chase the player, while unarmed runners keep the escape destination
			// set in Update.
			if(isHavePistol || isHaveKnife){
				nav.destination = destinationPlayer.position;
			}
			
			nav.enabled = true;
			nav.speed=walkSpeed*3f;
			nav.Resume();
			
		}else if(CurrentState==1){
			if(!isNowLowPoly){
				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Walk")){
					anim.SetTrigger("Walk");
				}
			}
			nav.enabled = true;
			nav.speed=walkSpeed;
			// An out-of-range index wraps to point 0 before setting the destination.
			if(currentPoint<points.GetLength(0))
			{
				nav.destination = points[currentPoint].position;
			}else{
				currentPoint=0;
				nav.destination = points[currentPoint].position;
			}
			
			nav.Resume();
		}else if(CurrentState==0){
			if(!isNowLowPoly){
				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Idle")){
					anim.SetTrigger("Idle");
				}
			}
			nav.Stop();
			
			// Only female persons insult while idling, at most once every 10 s.
			if(!isNowLowPoly && !PlayerScript._IsDead && !isMale && insultAudio !=  null)
			{
				if(lastTimeInsult+10<Time.time && !insultAudio.isPlaying)
				{
					insultAudio.Play();
					lastTimeInsult=Time.time;
				}
			}
		}


	}
	
	public IEnumerator SetJab(){
		
		//Јєслд еще не устанволенд страйк удаче
			if( CurrentState < 5 ){
				CurrentState = 5;

                // Random 0–5 picks "Jab" for 0 or "Jab1" to "Jab5". Values 0 and 1 are head
                // strikes, and 1 also sets _WeaponStrike to 10. For example, 3 gives "Jab3" as a
                // body strike.
                int randJab = Random.Range(0, 6);
                string jabStr="Jab";
                if( randJab > 0 )
                {
                    jabStr+=randJab.ToString();
                }

                _WeaponStrike = 0;
				if(randJab < 2 && randJab!=5){
					_IsHeadStrike=true;
					if(randJab==1){
						_WeaponStrike=10;
					}
				}else{
					_IsHeadStrike=false;
				}

				yield return new  WaitForSeconds(0.1f);
				// Each phase checks the state is below 6, so dying mid-swing cancels the hit. The
				// wind-up is 0.4 s, the strike collider is open 0.25 s, and recovery is 0.75 s.
				if(CurrentState < 6){
					if(!isNowLowPoly){
						anim.speed=1.7f;
						anim.SetTrigger(jabStr);
						transform.LookAt(destinationPlayer);
						
					}
					yield return new  WaitForSeconds(0.3f);
				}
				
				if(CurrentState < 6){
					jabSphereCollider.enabled=true;
					yield return new  WaitForSeconds(0.25f);
					jabSphereCollider.enabled=false;
					yield return new WaitForSeconds(0.75f);
				}
				
				if(CurrentState == 5){CurrentState = 3; }
				anim.speed=1f;
			}
			
	}
	
	public IEnumerator SetKnifeStrike(){
		
		//Если еще не устанволено страйк удаче
			if( CurrentState < 5 ){
				CurrentState = 5;
				yield return new WaitForSeconds(0.1f);
				// Knife strikes use the same timing as jabs, plus an extra 0.25 s before the ready
				// state returns.
				_WeaponStrike=30;
				
				if(CurrentState < 6){
					if(!isNowLowPoly){
						anim.speed=1.4f;
						anim.SetTrigger("KnifeAttack");
						transform.LookAt(destinationPlayer);
					}
					yield return new  WaitForSeconds(0.3f);
				}
				if(CurrentState < 6){
					jabSphereCollider.enabled=true;
					yield return new  WaitForSeconds(0.25f);
					jabSphereCollider.enabled=false;
					yield return new WaitForSeconds(0.75f);
				}
				if(CurrentState == 5){
					yield return new WaitForSeconds(0.25f);
					if(CurrentState == 5){
						CurrentState = 3;
					}
				}
				anim.speed=1f;
			}
			
	}
	
	public IEnumerator StartScreemHelp(){
		yield return new WaitForSeconds(0.5f);
		helpAudio.Play();
	}
	public IEnumerator SetShoot(){
		
		if( CurrentState < 5 ){
			CurrentState = 5;
			anim.SetTrigger("Shoot");
			
			yield return new WaitForSeconds(0.2f);
			// The same bullet object is reused: it is pushed forward with force distanceStartShoot
			// × 1.5 (37.5 at 25). After 0.25 s it is stopped, reset to bulletPosition and hidden,
			// and then 1.4 s of cooldown follows.
			Rigidbody rBody = bullet.GetComponent<Rigidbody>();
			bullet.SetActive(true);
			rBody.isKinematic=false;
			rBody.AddForce(bullet.transform.forward*distanceStartShoot*1.5f);
			shootAudio.Play();
			yield return new  WaitForSeconds(0.25f);
			rBody.isKinematic=true;
			rBody.velocity = Vector3.zero;
			bullet.transform.position=bulletPosition.transform.position;
			bullet.transform.rotation=bulletPosition.transform.rotation;
			
			bullet.SetActive(false);
			yield return new WaitForSeconds(1.4f);
			if(CurrentState==5){
				CurrentState = 3;
			}
		}
	}
	
	public IEnumerator TakeStumble(bool isFighter, Transform fighterTransform){
		
		// Three modes: a self stumble (the state-8 knock back that readies weapons), a delayed
		// turn toward another fighter, or a 0.25 s tenfold drag increase when no transform is
		// given.
		if(!isFighter){ //Strick it self
				CurrentState=8;
				nav.Stop();
				if(!isNowLowPoly){
					
					anim.speed=1f;
					anim.SetTrigger("Stumble");
				}
				if(!isNowLowPoly && !PlayerScript._IsDead && insultAudio!=null)
				{
					if(lastTimeInsult+10<Time.time && !insultAudio.isPlaying)
					{
						insultAudio.Play();
						lastTimeInsult=Time.time;
					}
				}
				yield return new WaitForSeconds(0.45f);
				anim.SetTrigger("Idle");
				
				transform.rotation = new Quaternion(0,transform.rotation.y, transform.rotation.z, transform.rotation.w);
				if(CurrentState==8){
					CurrentState = 3;
				}
				if(isHavePistol && !isReadyShoot){
					isReadyShoot=true;
					pistol.SetActive(true);
					_IsRunAway=true;
				}
				
				if(isHaveKnife && !isReadyKnife){
					isReadyKnife=true;
					knife.SetActive(true);
					_IsRunAway=true;
				}
		}else if(fighterTransform!=null) //Strike one by other
		{
			yield return new WaitForSeconds(0.25f);
			transform.LookAt(fighterTransform);
		}else if(fighterTransform==null) //In the car
		{
			this.GetComponent<Rigidbody>().drag*=10f;
			yield return new WaitForSeconds(0.25f);
			this.GetComponent<Rigidbody>().drag/=10f;
		}
	}
	
	public bool IsVisibleCarInCamera()
	{
		// True only when the low-poly renderer exists and is visible to a camera; the high-poly
		// mesh is not checked.
		if(lowMeshRenderer && lowMeshRenderer.isVisible)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Places a reused person on a line: resets health and picks the first point within 27 of the
	/// player, starting one point before it. For example, if point 3 is first in range, it stands
	/// at point 2 facing point 3. If no point is in range, currentPoint keeps its old value, and an
	/// out-of-range value uses the last point.
	/// </summary>
	public void SetCarOnRoadLine(RoadLineScript roadLineScript, RoadLineScript nextRoadLineScript){
		if(roadLineScript){
			currentHealth=startHealth;
			// The agent is disabled while the transform is moved, then re-enabled before the
			// object is activated.
			nav.enabled=false;
			
			lineList[currentLine]=roadLineScript.gameObject;
			currentNextLine=nextRoadLineScript;
			points=roadLineScript.pointList;
			
			for(int i=0; i<points.GetLength(0); i++)
			{
				float dist = Vector3.Distance(points[i].position, destinationPlayer.position);
				
				if(dist<=distanceStartVisibleMesh)
				{
					if(i > 0)
					{
						currentPoint=i-1;
					}else{
						currentPoint=0;
					}
					
					break;
				}
			}
			
			if(currentPoint<points.GetLength(0))
			{
				transform.position = points[currentPoint].position;
			}else{
				transform.position = points[points.GetLength(0)-1].position;
				
			}
			
			nav.enabled=true;
			this.gameObject.SetActive(true);
			if(currentPoint+1<points.GetLength(0))
			{
				transform.LookAt(points[currentPoint+1]);
			}else{
				transform.LookAt(destinationPlayer);
			}
			if(nav.isActiveAndEnabled ){
				nav.Resume();
			}else
			{
				nav.enabled=true;
				nav.Resume();
			}
			
			
		}
	}

}
