/*
 * Runs one game scene. It switches between the main menu, options, language, shop, map, three
 * service prompts and the playing view by turning canvases, cameras and world objects on and off.
 * It keeps mission progress, money, health, ammunition and weapons in static fields that it shares
 * with PlayerScript. Start chooses a weapon loadout, then LoadGame restores the save and rewinds
 * the mission step to one the game can resume from, and then the main menu opens. Each Talking
 * coroutine freezes play, stages the camera and player, shows localized lines, changes money,
 * items and mission colliders, and ends with SetNextWayPoint, which moves the radar target.
 * SaveGame writes the shared state through SaveLoad on quit and on game over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



using System.IO;

using AppodealAds.Unity.Api;

/// <summary>
/// Holds scene references set in the Inspector, plus static progress fields that other scripts read
/// and write directly. Static values belong to the class rather than to the scene, so they survive
/// a scene reload. For that reason SetGameOver resets them to fresh-game values before DeleteGame
/// reloads scene 0.
/// </summary>
public class GameControllerScript : MonoBehaviour {

    /// <summary>
    /// The player object. The cutscenes and prompts fetch its PlayerScript whenever they need
    /// animation triggers, HUD updates, held props or weapon state. Every menu screen deactivates
    /// it, and SwitchToGameMain turns it back on.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// World root. Every menu and prompt screen deactivates it, which stops its scripts from
    /// updating while play is paused. SwitchToGameMain reactivates it just before the player.
    /// </summary>
    public GameObject city;
    /// <summary>
    /// Inside the blocks guarded by canvasMap, this object is shown on the map screen and in the
    /// playing view and hidden on the other screens.
    /// </summary>
    public GameObject cityMap; // освещение карты
    //меню и интерфейс игры
    public GameObject canvasGame;
    public GameObject canvasMenu;
    public GameObject canvasMessage;
    public GameObject canvasOptions;
    public GameObject canvasOptionsLang;
    public GameObject canvasYesNo;
    public GameObject canvasGameOver;
    /// <summary>
    /// Optional. Every screen switch tests it for null first. When it is missing, the switch skips
    /// the map camera, the location markers, the zombie object and the three service prompt
    /// canvases inside that block, and handles only the canvases common to all scenes.
    /// </summary>
    public GameObject canvasMap;
    /// <summary>
    /// The three service prompts are each opened by their own SwitchToMenu method. Each one reports
    /// back through its own SendYesNoAnswer handler, which always returns to the playing view.
    /// </summary>
    public GameObject canvasHospitalYesNo;
    public GameObject canvasPizzaYesNo;
    public GameObject canvasGasStationYesNo;
    public GameObject canvasShop;

    /// <summary>
    /// Language index shared by every text refresh. The dialogue code reads the Rus arrays for 1,
    /// the Esp arrays for 2 and the Eng arrays for any other value. The static strings in
    /// TalkigsScript are indexed by this value directly. LoadGame restores it, SaveGame stores it
    /// and SetCurrentLang changes it.
    /// </summary>
    public static int _currentLang = 0;

    //----------------------разное
    [HideInInspector]
    public AudioSource _backAction;
    /// <summary>
    /// The four AudioSource fields are filled in Start from this object's own AudioSource
    /// components by index 0 to 3. The order of those components on the GameController object
    /// therefore decides which clip each field plays: the on-foot loop, the two talk clips, or the
    /// car loop.
    /// </summary>
    [HideInInspector]
    public AudioSource _backActionCar;
    [HideInInspector]
    public AudioSource _backTalk;
    [HideInInspector]
    public AudioSource _backTalk1;

    /// <summary>
    /// Mission step counter. The radar aims at the object named WayPtn followed by this value plus
    /// one; for example, step 7 targets WayPtn8. LoadGame rewinds some saved values to the start of
    /// their mission; for example, a saved 3 resumes as 1.
    /// </summary>
    public static int _currentWayPoint = 0;

    /// <summary>
    /// Carries the ArrowDoorScript whose door and image targets SetRadarWayPoint fills, and which
    /// SwitchToMenuMap reads. The cutscenes also move this camera and aim it with LookAt directly.
    /// </summary>
    public GameObject mainCamera;
    public GameObject mapCamera;
    /// <summary>
    /// Marker placed 70 units below the player's position each time the map opens.
    /// </summary>
    public GameObject mapCurrentLocation;
    /// <summary>
    /// Marker placed 70 units below the current target door each time the map opens. It is hidden
    /// again when play resumes.
    /// </summary>
    public GameObject mapAimLocation;
    /// <summary>
    /// Where LoadGame places the player, position and rotation, when it restores a game in
    /// progress, meaning a step above 0.
    /// </summary>
    public Transform startPoint;
    /// <summary>
    /// Assigning this object makes Start treat the scene as the zombie variant, which starts with
    /// every weapon and large ammunition stocks. The menu screens hide it and SwitchToGameMain
    /// shows it, but only inside the blocks guarded by canvasMap.
    /// </summary>
    public GameObject _zomb;

    /// <summary>
    /// _IsZombieGame is set in Start from whether _zomb is assigned. _IsAdsDisabled comes from the
    /// save and suppresses every Appodeal call in this class. IsGameOver is set by SetGameOver and
    /// written into the save as it stands.
    /// </summary>
    public static bool _IsZombieGame = false;
    public static bool _IsAdsDisabled = false;
    public static bool IsGameOver = false;

    /// <summary>
    /// Candidate target doors. SetRadarWayPoint activates the one whose name matches the next step
    /// and deactivates every other entry, so only the current target door is visible.
    /// </summary>
    public GameObject[] _lDoors;

    //------------------------миссии и диалоги
    //миссия 1
    public GameObject missionBiteCollider;

    //дуалог 1 миссия 1 (перед укетом)
    //дуалог 2 миссия 3 (перед пистолетом)

    //миссия 2
    public GameObject missionCarCollider1;
    /// <summary>
    /// The mission colliders and cars are switched on and off by the cutscenes and again by
    /// LoadGame. A resumed step therefore finds the same triggers active as when the step was first
    /// reached during play.
    /// </summary>
    public GameObject missionPistolCollider;
    public GameObject carMission1;

    //миссия 3
    public GameObject missionPistolMarketCollider;

    //миссия 4
    //дуалог 3 миссия 5 (за передачу денег)
    public GameObject missionCarCollider2;
    /// <summary>
    /// Turned on by Talking15 together with missionCarCollider2, and turned off by Talking16.
    /// </summary>
    public GameObject carMission2;

    //миссия 5
    public GameObject missionPistolSuperMarketCollider;

    //миссия 6
    //дуалог 5 миссия 11 (за передачу денег) 

    public GameObject missionHughJones;
    //дуалог 6 миссия 13 (за убийство человека)
    //дуалог 7 миссия 15 (за передачу денег) 


    //------------------------основные функции:
    //конец игры
    public static void SetGameOver(bool needSave)
    {
        // Resets the static progress and player stats to fresh-game values: step 0, no money, full
        // health, no stars, no play time, no hand strikes, bat and pistol removed and weapon state
        // 0. The language and the ads flag are left alone, so both survive the reset and the save
        // that follows.
        _currentWayPoint = 0;
        IsGameOver = true;
        PlayerScript.currentMoney = 0;
        PlayerScript.currentHealth = 100;
        PlayerScript._CurrentStar = 0;
        PlayerScript.additionalTime = 0;
        // Fresh-game ammunition is 8 pistol rounds and 8 rifle rounds.
        PlayerScript.currentBullets = 8;
        PlayerScript.currentBulletsRifle = 8;
        WalkinPersonScript._CountStrikedByHandMan = 0;
        PlayerScript._IsGotBat = false;
        PlayerScript._IsGotPistol = false;
        PlayerScript._WeaponState = 0;
        if (needSave)
        {
            // The method is static, so it finds the controller through the object name
            // GameController in order to write the save. GameObject.Find returns only active
            // objects, so that object must be active in the scene when a save is requested.
            GameObject.Find("GameController").GetComponent<GameControllerScript>().SaveGame(true);
        }
    }

    //начало игры
    // Use this for initialization
    void Start()
    {
        // Whether _zomb is set decides the loadout. The zombie variant starts with bat, pistol,
        // rifle and machine gun and 120, 100 and 150 rounds. The normal game starts with no
        // weapons and 8, 20 and 80 rounds. These are only defaults: LoadGame, called next, may
        // overwrite part of them.
        if (_zomb != null)
        {
            _IsZombieGame = true;
            PlayerScript._IsGotBat = true;
            PlayerScript._IsGotPistol = true;
            PlayerScript._IsGotRifle = true;
            PlayerScript._IsGotMachinGan = true;
            PlayerScript.currentBullets = 120;
            PlayerScript.currentBulletsRifle = 100;
            PlayerScript.currentBulletsMachineGan = 150;
        }
        else
        {
            _IsZombieGame = false;
            PlayerScript._IsGotBat = false;
            PlayerScript._IsGotPistol = false;
            PlayerScript._IsGotRifle = false;
            PlayerScript._IsGotMachinGan = false;
            PlayerScript.currentBullets = 8;
            PlayerScript.currentBulletsRifle = 20;
            PlayerScript.currentBulletsMachineGan = 80;

            //---------------тестирование
            //PlayerScript._IsGotBat = true;
            //PlayerScript._IsGotPistol = true;
            //PlayerScript._IsGotRifle = true;
            //PlayerScript._IsGotMachinGan = true;
            //PlayerScript.currentBullets = 120;
            //PlayerScript.currentBulletsRifle = 100;
            //PlayerScript.currentBulletsMachineGan = 150;

        }

        //------------------------------

        _backAction = GetComponents<AudioSource>()[0];
        // Requires at least four AudioSource components on this same object. Indexing a shorter
        // array would throw before LoadGame runs, and the menu would never open.
        _backTalk = GetComponents<AudioSource>()[1];
        _backTalk1 = GetComponents<AudioSource>()[2];
        _backActionCar = GetComponents<AudioSource>()[3];

        // Must run after the loadout defaults above. For a game in progress it overwrites money,
        // pistol and rifle ammunition, health, stars, play time, bat and pistol with the saved
        // values.
        LoadGame();

        // The scene always opens on the main menu. That screen also stops the background loop and
        // hides the player and the world until SwitchToGameMain is called.
        SwitchToMenuMain();
    }


    //сохраняем кода на устройство
    public void SaveGame(bool _IsFirstStartScene)
    {
        // The save list is cleared first, so the file holds one record named game. LoadGame
        // applies every record in turn, so if there were several, the last one's values would win.
        SaveLoad.savedGames.Clear();
        Character _char = new Character();
        _char.name = "game";
        _char._levelNumber = _currentWayPoint;
        _char._moneyCount = PlayerScript.currentMoney;
        _char._bulletCount = PlayerScript.currentBullets;
        _char._bulletCountRifle = PlayerScript.currentBulletsRifle;
        _char._health = PlayerScript.currentHealth;
        // IsGameOver is written as it stands. SetGameOver sets it to true just before asking for
        // its own save.
        _char._isGameOver = IsGameOver;
        _char._currentStar = PlayerScript._CurrentStar;
        // Stored as total play time: the total from earlier sessions plus the seconds since this
        // launch. Example: additionalTime 120 and Time.time 30 store 150. LoadGame puts 150 back
        // into additionalTime, so the next session counts on from 150.
        _char._additionalTime = PlayerScript.additionalTime + Time.time;
        _char._IsGotBat = PlayerScript._IsGotBat;
        _char._IsGotPistol = PlayerScript._IsGotPistol;
        // Language and the ads flag are saved with the progress so they last across launches.
        // LoadGame restores both even when the saved step is 0.
        _char._currentLang = _currentLang;
        _char._IsAdsDisabled = _IsAdsDisabled;
        SaveLoad.savedGames.Add(_char);

        // This method only fills the record. The writing itself, including where the data goes, is
        // done in SaveLoad.Save.
        SaveLoad.Save();
    }

    //загружаем код с устройства
    public void LoadGame()
    {
        // SaveLoad.Load fills savedGames. If it produces no records, the loop body never runs and
        // every static keeps the default Start gave it.
        SaveLoad.Load();
        foreach (Character _char in SaveLoad.savedGames)
        {
            // Language, step and ads flag are restored from every record, whether the game was in
            // progress or not.
            _currentLang = _char._currentLang;
            //что бы не сбрасывалась игра вызыва код
            _currentWayPoint = _char._levelNumber;
            _IsAdsDisabled = _char._IsAdsDisabled;
            // Player stats and the spawn at startPoint apply only to a game in progress. At step 0
            // the defaults from Start stay in place and the player keeps its scene position.
            if (_currentWayPoint > 0)
            {
                PlayerScript.currentMoney = _char._moneyCount;
                PlayerScript.currentBullets = _char._bulletCount;
                PlayerScript.currentBulletsRifle = _char._bulletCountRifle;
                PlayerScript.additionalTime = _char._additionalTime;
                PlayerScript._CurrentStar = _char._currentStar;
                PlayerScript._IsGotBat = _char._IsGotBat;
                PlayerScript._IsGotPistol = _char._IsGotPistol;
                PlayerScript.currentHealth = _char._health;
                // Places the player at startPoint, rotation included, rather than wherever the
                // player object sits in the scene.
                player.transform.position = startPoint.position;
                player.transform.rotation = startPoint.rotation;
            }

            // Rewinds mid-mission steps to the step where that mission begins. Some branches also
            // turn back on the collider that the matching cutscene had enabled. Example: a saved
            // 12 becomes 11 with missionPistolCollider active, as after Talking7, and a saved 17
            // becomes 15. Steps that match no branch keep their saved value, including 0, 1, 5,
            // 15, 19, 21, 27 and 33.
            if((_currentWayPoint >= 2) && (_currentWayPoint <= 4))
            {
                _currentWayPoint = 1;
            }
            else if (_currentWayPoint == 6)
            {
                // Talking4 sets step 6 and leaves a briefcase in the player's hand. Rewinding to 5
                // lets the briefcase check at the end of the loop restore that prop.
                _currentWayPoint = 5;
            }
            else if ((_currentWayPoint >= 7) && (_currentWayPoint <= 8))
            {
                _currentWayPoint = 7;
                // Mirrors Talking5, which enables missionBiteCollider and sets step 7. Steps 7 and
                // 8 both resume at 7 with that collider on.
                missionBiteCollider.SetActive(true);
            }
            else if ((_currentWayPoint >= 9) && (_currentWayPoint <= 10))
            {
                _currentWayPoint = 9;
                // Mirrors Talking6, which enables the first car mission collider and sets step 9.
                // Steps 9 and 10 resume at 9.
                missionCarCollider1.SetActive(true);
            }
            else if ((_currentWayPoint >= 11) && (_currentWayPoint <= 12))
            {
                _currentWayPoint = 11;
                // Mirrors Talking7, which enables the pistol collider and sets step 11. Steps 11
                // and 12 resume at 11.
                missionPistolCollider.SetActive(true);
            }
            else if ((_currentWayPoint >= 13) && (_currentWayPoint <= 14))
            {
                _currentWayPoint = 13;
                // Mirrors Talking8, which enables the market collider and sets step 13. Steps 13
                // and 14 resume at 13.
                missionPistolMarketCollider.SetActive(true);
            }
            else if ((_currentWayPoint >= 16) && (_currentWayPoint <= 18))
            {
                // Talking9 sets step 15 and Talking10 sets step 16. A save made after the office
                // scene therefore resumes just before it, at 15.
                _currentWayPoint = 15;
            }
            else if(_currentWayPoint == 20)
            {
                // Talking12 sets step 20 and takes the briefcase away. Resuming at 19 brings the
                // briefcase back through the check below, so Talking12's hand-over can happen
                // again.
                _currentWayPoint = 19;
            }
            else if ((_currentWayPoint >= 22) && (_currentWayPoint <= 24))
            {
                // Talking13 sets step 21 and Talking14 sets step 22. Steps 22 to 24 resume at 21.
                _currentWayPoint = 21;
            }
            else if ((_currentWayPoint >= 25) && (_currentWayPoint <= 26))
            {
                _currentWayPoint = 25;
                // Mirrors Talking15, which enables missionCarCollider2 and sets step 25. Steps 25
                // and 26 resume at 25.
                missionCarCollider2.SetActive(true);
            }
            else if ((_currentWayPoint >= 28) && (_currentWayPoint <= 30))
            {
                // Talking16 sets step 27 and Talking17 sets step 28. Steps 28 to 30 resume at 27.
                _currentWayPoint = 27;
            }
            else if ((_currentWayPoint >= 31) && (_currentWayPoint <= 32))
            {
                _currentWayPoint = 31;
                // Mirrors Talking18, which enables the supermarket collider and sets step 31.
                // Steps 31 and 32 resume at 31.
                missionPistolSuperMarketCollider.SetActive(true);
            }
            else if ((_currentWayPoint >= 34) && (_currentWayPoint <= 36))
            {
                // Talking19 sets step 33 and Talking20 sets step 34. Steps 34 to 36 resume at 33.
                _currentWayPoint = 33;
            }

            // Steps 5 and 19 are reached by Talking3 and Talking11, and both end with the
            // briefcase in hand. So the player's prop and the shared flag are restored for those
            // steps, including saves rewound from 6 or 20.
            if((_currentWayPoint == 5) || (_currentWayPoint == 19))
            {
                player.GetComponent<PlayerScript>().briefcase.SetActive(true);

                PlayerScript._IsBriefCaseInHand = true;
            }
        }
    }

    // При выходе
    void OnApplicationQuit()
    {
        // Saves whenever the application quits, including through ExitApp. Time.time at this
        // moment is folded into the stored play time.
        SaveGame(false);
    }

    //-------------Задержка раадара
    public IEnumerator SetRadarWayPoint()
    {
        // A wait of zero seconds still suspends the coroutine until a later frame. That lets a
        // caller such as SwitchToGameMain finish activating the city and player first, which
        // matters because GameObject.Find below returns active objects only.
        yield return new WaitForSeconds(0f);

        //-------------Задержка радара
        GameObject radar = GameObject.Find("TargetRadarPoint");
        GameObject wayP = null;

        string objDoorName = "ArrowFinalDoor";
        string objDoorImageName = "ArrowImage";

        // All three targets are found by name from the next step. Example: with _currentWayPoint
        // at 7 the lookups are WayPtn8, ArrowFinalDoor8 and ArrowImage8. After Talking20 sets step
        // 34, the names end in 35.
        wayP = GameObject.Find("WayPtn" + (_currentWayPoint+1).ToString());
        objDoorName += (_currentWayPoint+1).ToString();
        //-----------------------------

        if(wayP!=null && radar!=null && mainCamera!=null)
        {
            // This block runs only when the waypoint, the radar marker and the main camera all
            // exist. Otherwise the radar position, the doors and the arrow targets keep their
            // previous state.
            radar.transform.position = wayP.transform.position;

            //если активен ищем двери
            objDoorImageName += (_currentWayPoint + 1).ToString();
            // Every door whose name differs from the target name is deactivated, and the one that
            // matches is activated. If no door matches, all of them are hidden and the
            // ArrowDoorScript targets keep their old values, which the map screen then still uses.
            foreach(GameObject door in _lDoors)
            {
                if(door.name != objDoorName)
                {
                    door.SetActive(false);
                }
                else
                {
                    door.SetActive(true);
                    // The door is activated just before it is looked up, so GameObject.Find can
                    // see it. The arrow image must already be active in the scene, or Find returns
                    // null and the GetComponent call fails.
                    mainCamera.GetComponent<ArrowDoorScript>().targetFunalDoor = GameObject.Find(objDoorName).GetComponent<Renderer>();
                    mainCamera.GetComponent<ArrowDoorScript>().targetArrowImage = GameObject.Find(objDoorImageName).GetComponent<Renderer>();
                }
            }
        }
    }
    //------------------Кнопки-------------
    public void ExitApp()
    {
        // Quitting triggers OnApplicationQuit, which writes the save. Application.Quit has no
        // effect while running in the Unity editor.
        Application.Quit();
    }

    public void SwitchToMenuMain()
    {
        // Stops whichever background loop matches the current control mode. The same flag decides
        // which loop SwitchToGameMain restarts.
        if(PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        // Map-related objects are handled only when the scene has a map canvas. The plain canvases
        // above and below are handled in every scene.
        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);
            if(_zomb!=null)
            {
                _zomb.SetActive(false);
            }
            
            mapCurrentLocation.SetActive(false);
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(false);
        }
        canvasYesNo.SetActive(false);

        canvasGame.SetActive(false);
        canvasMenu.SetActive(true);

        // Player and world are deactivated behind the menu, so their scripts stop updating until
        // SwitchToGameMain turns them back on.
        player.SetActive(false);
        city.SetActive(false);
        canvasGameOver.SetActive(false);

        // Refreshes the menu text for the current language each time the menu opens, so a language
        // change shows up on the next visit.
        canvasMenu.GetComponent<LangMainMenuScript>().SetText();
    }

    public void SwitchToGameMain()
    {
        // Clears transient player flags set before the menu opened: the not-moving button, the
        // jab, the damage reaction and the in-car seating state. Play then resumes with none of
        // them in progress.
        PlayerScript.isNotMovingButtonPressed = false;
        PlayerScript.isJabbing = false;
        PlayerScript.isByDamage = false;
        PlayerScript._IsSeatingInCar = false;

        // Resumes the loop that matches the control mode, the counterpart of the Stop calls on the
        // menu and prompt screens.
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        canvasGame.SetActive(true);
        canvasMenu.SetActive(false);

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            // The object in cityMap is shown during play as well as on the map screen, and hidden
            // on the menu screens.
            cityMap.SetActive(true);
            if (_zomb != null)
            {
                _zomb.SetActive(true);
            }
            
            mapCurrentLocation.SetActive(false);
            mapAimLocation.SetActive(false);
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(false);
        }
        canvasYesNo.SetActive(false);
        canvasGameOver.SetActive(false);

        // The city is enabled before the player, so both are active before the HUD refresh calls
        // and before the radar search runs a frame later.
        city.SetActive(true);
        player.SetActive(true);
        // The HUD refresh calls run after player.SetActive(true), so the player's components are
        // active when they update the control layout, animation, health slider and money text.
        player.GetComponent<PlayerScript>().RefreshControlCanvas();
        // Starts the radar update only after the city and player are active. The coroutine also
        // defers its name lookups by a frame.
        StartCoroutine(SetRadarWayPoint());
        player.GetComponent<PlayerScript>().StartStopAnimation();
        player.GetComponent<PlayerScript>().UpdateHealthSlider();
        player.GetComponent<PlayerScript>().UpdateTextMoney(0, false);
    }

    public void SwitchToMenuOptions()
    {
        // Follows the same pattern as the other screens: hide the world and every other canvas,
        // show one canvas, then refresh its text for the current language.
        canvasMenu.SetActive(false);
        player.SetActive(false);
        city.SetActive(false);

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(true);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);
            if (_zomb != null)
            {
                _zomb.SetActive(false);
            }
            
            mapCurrentLocation.SetActive(false);
            mapAimLocation.SetActive(false);
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(false);
        }
        canvasYesNo.SetActive(false);
        canvasGameOver.SetActive(false);

        // Text is set after the options canvas has been activated above.
        canvasOptions.GetComponent<LangOptionsMenuScript>().SetText();
    }

    public void SwitchToMenuMap()
    {
        // Opens the map: the world and player are hidden, and the map camera, markers and map
        // lighting are shown instead of the main camera.
        canvasMenu.SetActive(false);
        player.SetActive(false);
        city.SetActive(false);

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap != null)
        {
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(false);

            // Swaps the main camera for the map camera. SwitchToGameMain and the other screens
            // swap them back.
            canvasMap.SetActive(true);
            mainCamera.SetActive(false);
            mapCamera.SetActive(true);

            cityMap.SetActive(true);
            mapCurrentLocation.SetActive(true);
            mapAimLocation.SetActive(true);

            // Uses the door target that SetRadarWayPoint last gave ArrowDoorScript, so a radar
            // update must have set it before the map opens. Both markers sit 70 units below their
            // source points, and the map camera sits 120 units above the player. Example: a player
            // at height 2 puts its marker at -68 and the camera at 122.
            mapAimLocation.transform.position = mainCamera.GetComponent<ArrowDoorScript>().targetFunalDoor.transform.position + new Vector3(0f, -70f, 0f);
            mapCurrentLocation.transform.position = player.transform.position  + new Vector3(0f, -70f, 0f);
            mapCamera.transform.position = player.transform.position + new Vector3(0f, 120f, 0f);
        }

        canvasYesNo.SetActive(false);
        canvasGameOver.SetActive(false);

        canvasMap.GetComponent<LangMapMenuScript>().SetText();
    }

    public void SwitchToMenuOptionsLang()
    {
        canvasMenu.SetActive(false);
        player.SetActive(false);
        city.SetActive(false);

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap !=null )
        {
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(false);

            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);
            mapCurrentLocation.SetActive(false);
            mapAimLocation.SetActive(false);
        }
        canvasGameOver.SetActive(false);

        // The language canvas is turned on before SetText is called, the same order the other
        // screens use.
        canvasOptionsLang.SetActive(true);
        canvasOptionsLang.GetComponent<LangSelectMenuScript>().SetText();

        canvasYesNo.SetActive(false);
    }

    public void SwitchToMenuShop()
    {
        canvasMenu.SetActive(false);
        player.SetActive(false);
        city.SetActive(false);

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(true);

        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);

            if (_zomb != null)
            {
                _zomb.SetActive(false);
            }
            
            mapCurrentLocation.SetActive(false);
            mapAimLocation.SetActive(false);
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(false);
        }
        canvasYesNo.SetActive(false);
        canvasGameOver.SetActive(false);

        canvasShop.GetComponent<LangShopMenuScript>().SetText();
    }

    public void SwitchToMenuHospitalYesNo()
    {
        // Pauses play the way the main menu does: the background loop stops, and the HUD, menu,
        // player and world are hidden, so only the hospital prompt stays visible.
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);
            mapCurrentLocation.SetActive(false);
            canvasPizzaYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasHospitalYesNo.SetActive(true);
        }
        canvasYesNo.SetActive(false);

        canvasGame.SetActive(false);
        canvasMenu.SetActive(false);

        player.SetActive(false);
        city.SetActive(false);
        canvasGameOver.SetActive(false);

        // The answer comes back through SendYesNoAnswerForHospital, whose branches both return to
        // play.
        canvasHospitalYesNo.GetComponent<LangHospitalYesNoScript>().SetText();
    }

    public void SwitchToMenuPizzaYesNo()
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);
            mapCurrentLocation.SetActive(false);
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(false);
            canvasPizzaYesNo.SetActive(true);
        }
        canvasYesNo.SetActive(false);

        canvasGame.SetActive(false);
        canvasMenu.SetActive(false);

        player.SetActive(false);
        city.SetActive(false);
        canvasGameOver.SetActive(false);

        // The answer comes back through SendYesNoAnswerForPizza, whose branches both return to
        // play.
        canvasPizzaYesNo.GetComponent<LangPizzaYesNoScript>().SetText();
    }

    public void SwitchToMenuGasStationYesNo()
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        canvasOptions.SetActive(false);
        canvasOptionsLang.SetActive(false);
        canvasShop.SetActive(false);

        if (canvasMap != null)
        {
            canvasMap.SetActive(false);
            mainCamera.SetActive(true);
            mapCamera.SetActive(false);
            cityMap.SetActive(false);
            mapCurrentLocation.SetActive(false);
            canvasPizzaYesNo.SetActive(false);
            canvasHospitalYesNo.SetActive(false);
            canvasGasStationYesNo.SetActive(true);
        }
        canvasYesNo.SetActive(false);

        canvasGame.SetActive(false);
        canvasMenu.SetActive(false);

        player.SetActive(false);
        city.SetActive(false);
        canvasGameOver.SetActive(false);

        // The answer comes back through SendYesNoAnswerForGasStation, whose branches both return
        // to play.
        canvasGasStationYesNo.GetComponent<LangGasStationYesNoScript>().SetText();
    }

    public void SetCurrentLang(int currentLang)
    {
        _currentLang = currentLang;

        // Only the language screen is refreshed at once. The other canvases pick up the new
        // language the next time their switch method runs SetText.
        if (canvasOptionsLang.activeSelf)
        {
            canvasOptionsLang.GetComponent<LangSelectMenuScript>().SetText();
        }
    }

    public void SendYesNoAnswerForDeleteGame(int isReplyYes)
    {
        // A value of 1 means yes; any other value just closes the confirmation canvas. Yes runs
        // DeleteGame as a coroutine because it waits before reloading the scene.
        if (isReplyYes == 1)
        {
			StartCoroutine (DeleteGame());
        }
        else
        {
            canvasYesNo.SetActive(false);
        }
    }

    public void SendYesNoAnswerForHospital(int isReplyYes)
    {
        if (isReplyYes == 1)
        {
            // An ad is requested unless ads are disabled: the non-skippable video when one is
            // loaded, otherwise an interstitial.
            if (!_IsAdsDisabled)
            {
                if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
                {
                    Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
                }
                else
                {
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
            }

            // The ad time stamp is written even when ads are disabled. It uses the same
            // accumulated play time that SaveGame stores. Example: additionalTime 100 and
            // Time.time 45.7 record 145.
            PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);
            // Returns to play first. The health change below is then pushed to the slider with its
            // own UpdateHealthSlider call.
            SwitchToGameMain();
            // Any health below 100 becomes exactly 100. Health at or above 100 is left as it is.
            if (PlayerScript.currentHealth < 100)
            {
                PlayerScript.currentHealth = 100;
            }

            player.GetComponent<PlayerScript>().UpdateHealthSlider();
        }
        else
        {
            SwitchToGameMain();
        }
    }

    public void SendYesNoAnswerForPizza(int isReplyYes)
    {
        if (isReplyYes == 1)
        {
            if (!_IsAdsDisabled)
            {
                if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
                {
                    Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
                }
                else
                {
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
            }

            PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);
            SwitchToGameMain();
            // Health at or above 100 skips the heal entirely, so it is neither raised nor lowered.
            if (PlayerScript.currentHealth < 100)
            {
                // Heals 10, capped at 100. Example: 95 becomes 100, and 60 becomes 70.
                PlayerScript.currentHealth = Mathf.Min(PlayerScript.currentHealth + 10, 100);
            }

            player.GetComponent<PlayerScript>().UpdateHealthSlider();
        }
        else
        {
            SwitchToGameMain();
        }
    }

    public void SendYesNoAnswerForGasStation(int isReplyYes)
    {
        if (isReplyYes == 1)
        {
            if (!_IsAdsDisabled)
            {
                if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
                {
                    Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
                }
                else
                {
                    Appodeal.show(Appodeal.INTERSTITIAL);
                }
            }

            PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);
            SwitchToGameMain();
            // Sets _fuelQuantity to 1 on the car referenced by the player's _CarGangedForDrive.
            // This runs after SwitchToGameMain and needs that reference to hold a car with
            // CarPlayerScript.
            player.GetComponent<PlayerScript>()._CarGangedForDrive.GetComponent<CarPlayerScript>()._fuelQuantity = 1f;
        }
        else
        {
            SwitchToGameMain();
        }
    }

    public void DeleteGameButton()
    {
        // Only opens the confirmation. Deletion happens when SendYesNoAnswerForDeleteGame receives
        // a yes.
        canvasYesNo.SetActive(true);
        canvasYesNo.GetComponent<LangYesNoMenuScript>().SetText();
    }

    public IEnumerator DeleteGame()
    {
        // Deletes the save file under the platform's persistent data path. SetGameOver(true) then
        // resets the statics and asks SaveGame to write a fresh record through SaveLoad.
        File.Delete(Application.persistentDataPath + "/savedGamesgta1.gd");
        SetGameOver(true);

        // Waits half a second, then loads scene 0. Static state survives the reload, so the reset
        // above is what the next scene starts from.
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene(0);
    }
    //-------------Обучающие диалоги---------------
    // Диалог 1 МИССИЯ 1----------------------------------------------------------
    public IEnumerator Talking1(Vector3 startPos,
        Quaternion startRot, Transform returnPoint, 
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        // Every cutscene starts this way: stop the background loop for the current control mode,
        // hide the HUD, zero run energy and put the weapon away, so the staged scene starts from a
        // known state.
        if(PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        // Run energy is zeroed on entry and again near the end, just before control returns to the
        // player.
        pS.currentRunEnergy = 0;

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        // Weapon state 0 with SetWeaponState(false) puts away whatever was held before the camera
        // cut.
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);
        yield return new WaitForSeconds(0.1f);

        // The camera moves only if both the camera and the point list exist. This scene looks at
        // cameraPoints[2], so the list needs at least three entries.
        if (mainCamera !=null && cameraPoints !=null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform.position);
        }

        // The player is reset to idle and moved to startPos. Near the end the player turns to face
        // startPos again before walking out.
        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        // _backTalk plays for the whole scene and is stopped during the teardown, before the
        // background loop resumes.
        _backTalk.Play();

        yield return new WaitForSeconds(3.5f);

        // The message canvas is activated before its Text children are fetched, because
        // GetComponentsInChildren skips inactive objects and would otherwise return an empty
        // array. Indexes 0 and 1 give the two text boxes, and the lines alternate between them.
        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        // Holds the per-language line arrays. Each scene reads its own talkN arrays by entry
        // index.
        TalkigsScript talks = GetComponent<TalkigsScript>();

        //------------1
        txtMess1.text = string.Empty;

        // Each line follows one pattern: clear the other box, wait a quarter second, then show
        // entry n from the array picked by _currentLang. 1 picks Rus, 2 picks Esp and any other
        // value picks Eng.
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk1Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk1Esp[0];
        }
        else
        {
            txtMess.text = talks.talk1Eng[0];
        }

        yield return new WaitForSeconds(2.2f);

        // The walk trigger plays for 1.45 s. Then the transform itself is shifted 1.8 units along
        // negative X, and the idle trigger follows.
        pS.animControll.SetTrigger("StrutWalk");

        yield return new WaitForSeconds(1.45f);
        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(1.35f);

        //----2
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk1Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk1Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk1Eng[1];
        }

        yield return new WaitForSeconds(5f);

        pS.animControll.SetTrigger("TalkOne");

        //----3
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk1Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk1Esp[2];
        }
        else
        {
            txtMess.text = talks.talk1Eng[2];
        }

        yield return new WaitForSeconds(2.45f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(2.55f);

        //---- 4
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk1Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk1Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk1Eng[3];
        }

        yield return new WaitForSeconds(5f);
        // Entries 3 and 4 share the second box. Entry 4 replaces entry 3 after 5 seconds with no
        // blank in between.
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk1Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk1Esp[4];
        }
        else
        {
            txtMess1.text = talks.talk1Eng[4];
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(3.5f);

        //5 --------
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk1Rus[5];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk1Esp[5];
        }
        else
        {
            txtMess.text = talks.talk1Eng[5];
        }

        yield return new WaitForSeconds(2.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(2f);

        // Turns the player to face startPos before walking out of the scene.
        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        // The walk-out plays at 1.5 times speed for 1.25 s. The speed is set back to 1 afterwards;
        // if it stayed at 1.5, every later animation of the player would keep running fast.
        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        // Teardown: cityLow is restored, the player moves to returnPoint and house is deactivated,
        // all while the message canvas is hidden.
        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        // The talk clip stops and the loop for the current control mode resumes. The same loop is
        // started again after SetNextWayPoint.
        _backTalk.Stop();
        if(PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);
        // Sets step 1, which moves the radar and updates the mission message. LoadGame keeps 1 as
        // saved.
        SetNextWayPoint(1);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        if(PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }


        // Closing ad: the non-skippable video if loaded, otherwise an interstitial, and none when
        // ads are disabled. The time stamp is recorded either way.
        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 2 МИССИЯ 3----------------------------------------------------------
    public IEnumerator Talking2(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        // A short scene. The camera cuts around the object in house that carries DollarPackScript
        // while one static line is shown, then the gangsters in house start walking.
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        canvasGame.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            // house must contain a DollarPackScript. The camera aims at it from cameraPoints 0, 1,
            // 2 and back to 0, so the list needs at least three points.
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        _backTalk1.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        txtMess1.text = string.Empty;
        txtMess.text = string.Empty;

        // Player audio is stopped here, after the talk clip has started.
        pS.StopAllAudio();

        // TakeMoneyString is indexed by _currentLang directly, with no fallback to English, so it
        // needs an entry for every language value in use.
        yield return new WaitForSeconds(0.25f);
        //1------------
        txtMess.text = TalkigsScript.TakeMoneyString[_currentLang];

        yield return new WaitForSeconds(1.5f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        yield return new WaitForSeconds(2f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[2].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        yield return new WaitForSeconds(2f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        yield return new WaitForSeconds(2f);

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        canvasGame.SetActive(true);
        // Control returns with the player still at startPos and house still active. This scene has
        // no return to returnPoint.
        pS.SwitchCanvasControlCar(false);

        // Sets step 2. LoadGame rewinds a saved 2 to 1.
        SetNextWayPoint(2);

        WalkingGangsterScript[] gangsters = house.GetComponentsInChildren<WalkingGangsterScript>();
        float delayFactor = 0f;
        foreach (WalkingGangsterScript gangster in gangsters)
        {
            // The first gangster starts at once, and every later one after 10 seconds, because
            // delayFactor becomes 1 after the first pass and stays 1. Example: three gangsters
            // start after 0, 10 and 10 seconds. The coroutines are started on this controller, not
            // on the gangsters.
            StartCoroutine(gangster.StartWalkWithDelay(10f * delayFactor));
            delayFactor = 1f;
        }

        yield return new WaitForSeconds(0.85f);
    }
    // Диалог 3 МИССИЯ 5----------------------------------------------------------
    public IEnumerator Talking3(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Deducts 40000 at once, before the first yield.
        PlayerScript.currentMoney -= 40000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        // Puts the NPC at point 1 in its case-holding pose. Its briefcase is shown after the first
        // short wait.
        urbanPoliceS.anim.SetTrigger("IdleCase");
        urbanPoliceS.SetInPoint1();

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        // The NPC's briefcase appears now. It moves to the player during the handshake further on.
        urbanPoliceS.briefCase.SetActive(true);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk2Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk2Esp[0];
        }
        else
        {
            txtMess.text = talks.talk2Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        // The same 1.8-unit shift along negative X that follows the approach walk in most scenes.
        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1.5f);

        pS.animControll.SetTrigger("Idle");
        //----------------2
        yield return new WaitForSeconds(1.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk2Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk2Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk2Eng[1];
        }

        yield return new WaitForSeconds(3.5f);


        txtMess1.text = string.Empty;
        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(0.5f);
        //--------------3
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk2Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk2Esp[2];
        }
        else
        {
            txtMess.text = talks.talk2Eng[2];
        }

        yield return new WaitForSeconds(3.5f);
        txtMess.text = string.Empty;
        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);
        //----------------4
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk2Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk2Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk2Eng[3];
        }

        yield return new WaitForSeconds(4f);
        // Handshake beat: the NPC's Shake trigger fires, the camera cuts to point 1, and after the
        // player's ShakeHand it cuts back to point 0 before the briefcase changes hands.
        urbanPoliceS.anim.SetTrigger("Shake");

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk2Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk2Esp[4];
        }
        else
        {
            txtMess1.text = talks.talk2Eng[4];
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        yield return new WaitForSeconds(0.5f);

        // Briefcase swap: the NPC's prop goes off, the player's prop comes on and the shared flag
        // is set. LoadGame reproduces that state for step 5.
        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.anim.SetTrigger("IdleCase");
        pS.briefcase.SetActive(true);

        PlayerScript._IsBriefCaseInHand = true;

        yield return new WaitForSeconds(0.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(3.5f);
        //5 --------
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk2Rus[5];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk2Esp[5];
        }
        else
        {
            txtMess.text = talks.talk2Eng[5];
        }

        yield return new WaitForSeconds(2.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);


        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 5. LoadGame keeps it and pairs it with the briefcase.
        SetNextWayPoint(5);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 4 МИССИЯ 7--------------------------------------------------------------
    public IEnumerator Talking4(Vector3 startPos,
       Quaternion startRot, Transform returnPoint,
       GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        // These four objects are found by fixed names, and GameObject.Find sees only active
        // objects, so all of them must be active when the scene starts. The incoming case is
        // hidden at once and appears only when the player hands over his own.
        GameObject manBat = GameObject.Find("man_gangsterBatHouse3");
        GameObject manPistol = GameObject.Find("man_gangsterPistolHouse3");
        GameObject caseForIn = GameObject.Find("BriefcaseHouse3_In");
        caseForIn.SetActive(false);
        GameObject caseForOut = GameObject.Find("BriefcaseHouse3_Out");

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(caseForOut.transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);

        _backTalk1.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk3Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk3Esp[0];
        }
        else
        {
            txtMess.text = talks.talk3Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        // In this scene the approach shifts the player 1.8 units along positive Z instead of
        // negative X.
        pS.transform.position = pS.transform.position + new Vector3(0f, 0f, 1.8f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1.5f);

        // Hand-over: the player's briefcase disappears and the placed case appears.
        pS.briefcase.SetActive(false);
        caseForIn.SetActive(true);

        pS.animControll.SetTrigger("Idle");
        //----------------2
        yield return new WaitForSeconds(0.5f);
        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk3Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk3Esp[1];
        }
        else
        {
            txtMess.text = talks.talk3Eng[1];
        }

        yield return new WaitForSeconds(3.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        //--------------3
        manPistol.GetComponent<Animator>().SetTrigger("ShakeHand");
        manPistol.GetComponent<Animator>().speed = 0.85f;

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk3Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk3Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk3Eng[2];
        }

        yield return new WaitForSeconds(3.5f);
        txtMess.text = string.Empty;

        // The player turns to the bat gangster before receiving the other case.
        pS.gameObject.transform.LookAt(manBat.transform);
        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(0.5f);

        // Receives the outgoing case: the scene case is hidden, the player's prop is shown and the
        // shared flag is set.
        caseForOut.SetActive(false);
        pS.briefcase.SetActive(true);
        PlayerScript._IsBriefCaseInHand = true;

        pS.animControll.SetTrigger("Idle");
        txtMess1.text = string.Empty;
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk3Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk3Esp[3];
        }
        else
        {
            txtMess.text = talks.talk3Eng[3];
        }

        yield return new WaitForSeconds(2.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        pS.animControll.speed = 1f;
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);


        _backTalk1.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 6. No ad follows at the end of this scene. LoadGame rewinds 6 to 5 and
        // restores the briefcase.
        SetNextWayPoint(6);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }
    }
    // Диалог 5 МИССИЯ 9----------------------------------------------------------
    public IEnumerator Talking5(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        // Enables the collider for the next mission. LoadGame enables it again for steps 7 and 8.
        missionBiteCollider.SetActive(true);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Pays 15000 at once, before the first yield.
        PlayerScript.currentMoney += 15000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("IdleCase");
        urbanPoliceS.SetInPoint1();

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        yield return new WaitForSeconds(0.1f);

        // The NPC starts without the case and receives the player's case during the handshake.
        urbanPoliceS.briefCase.SetActive(false);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk4Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk4Esp[0];
        }
        else
        {
            txtMess.text = talks.talk4Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(0.5f);

        urbanPoliceS.anim.SetTrigger("Shake");

        yield return new WaitForSeconds(1.5f);

        // The case passes to the NPC and the flag is cleared, which matches step 7, where LoadGame
        // restores no briefcase.
        urbanPoliceS.briefCase.SetActive(true);
        urbanPoliceS.anim.SetTrigger("IdleCase");
        pS.briefcase.SetActive(false);
        PlayerScript._IsBriefCaseInHand = false;

        yield return new WaitForSeconds(0.5f);

        pS.animControll.SetTrigger("Idle");

        //----------------2
        yield return new WaitForSeconds(1.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk4Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk4Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk4Eng[1];
        }

        yield return new WaitForSeconds(5.5f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk4Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk4Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk4Eng[2];
        }

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(4.5f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        //--------------3
        pS.animControll.SetTrigger("ShakeHand");

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk4Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk4Esp[3];
        }
        else
        {
            txtMess.text = talks.talk4Eng[3];
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);


        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);

        pS.animControll.speed = 1f;
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);


        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 7.
        SetNextWayPoint(7);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.85f);

        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 6 МИССИЯ 10----------------------------------------------------------
    public IEnumerator Talking6(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        // Moves from the bite mission to the first car mission: the car collider goes on and the
        // bite collider goes off. LoadGame repeats the car collider for steps 9 and 10.
        missionCarCollider1.SetActive(true);
        missionBiteCollider.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Pays 5000 at once.
        PlayerScript.currentMoney += 5000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        // The NPC is placed at point 0 with its WalkArround trigger. Its case, pistol and bat are
        // all hidden after the first short wait.
        urbanPoliceS.anim.SetTrigger("WalkArround");
        urbanPoliceS.SetInPoint0();

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);
        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk5Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk5Esp[0];
        }
        else
        {
            txtMess.text = talks.talk5Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(1.5f);

        // The briefcase is removed from the player and the shared flag cleared.
        pS.briefcase.SetActive(false);
        PlayerScript._IsBriefCaseInHand = false;

        yield return new WaitForSeconds(0.5f);

        //----------------2
        yield return new WaitForSeconds(1.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk5Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk5Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk5Eng[1];
        }

        yield return new WaitForSeconds(5.5f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk5Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk5Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk5Eng[2];
        }

        yield return new WaitForSeconds(0.5f);

        yield return new WaitForSeconds(4.5f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        //--------------3
        pS.animControll.SetTrigger("ShakeHand");

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk5Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk5Esp[3];
        }
        else
        {
            txtMess.text = talks.talk5Eng[3];
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);

        pS.animControll.speed = 1f;
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);


        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 9.
        SetNextWayPoint(9);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.85f);

        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 7 МИССИЯ 12----------------------------------------------------------
    public IEnumerator Talking7(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        // Ends the first car mission: its collider and car are hidden and the pistol mission
        // collider is enabled, the same state LoadGame sets up for steps 11 and 12.
        missionCarCollider1.SetActive(false);
        carMission1.SetActive(false);
        missionPistolCollider.SetActive(true);

        GameObject carMission = GameObject.Find("CarDrive1Mission8");

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("IdleCase");
        urbanPoliceS.SetInPoint1();

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(true);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);

        // Adds 10 health and sets the slider value to 1 directly, without calling
        // UpdateHealthSlider.
        PlayerScript.currentHealth += 10;
        pS.healthSlider.value = 1f;

        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);

        // The reward depends on the mission car. 10000 is added, then taken back when
        // MissionCarHealth is 0 or less, which also switches the opening line to entry 5. Example:
        // car health 0 gives net 0 money and entry 5; car health 40 gives +10000 and entry 0.
        int openingLineIndex = 0;
        PlayerScript.currentMoney += 10000;

        if (CarPlayerScript.MissionCarHealth <= 0)
        {
            openingLineIndex = 5;
            PlayerScript.currentMoney -= 10000;
        }

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk6Rus[openingLineIndex];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk6Esp[openingLineIndex];
        }
        else
        {
            txtMess.text = talks.talk6Eng[openingLineIndex];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(3f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(1.25f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk6Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk6Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk6Eng[1];
        }

        yield return new WaitForSeconds(5.5f);

        yield return new WaitForSeconds(0.5f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk6Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk6Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk6Eng[2];
        }

        yield return new WaitForSeconds(5f);
        urbanPoliceS.anim.SetTrigger("Shake");

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk6Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk6Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk6Eng[3];
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        yield return new WaitForSeconds(0.5f);

        urbanPoliceS.baseballBat.SetActive(false);
        urbanPoliceS.anim.SetTrigger("IdleCase");
        // Hands over the bat: the prop is shown, the ownership flag that SaveGame stores is set,
        // and weapon state 1 is applied.
        pS.bat.SetActive(true);
        PlayerScript._IsGotBat = true;
        PlayerScript._WeaponState = 1;
        pS.SetWeaponState(false);

        PlayerScript._IsBriefCaseInHand = false;

        yield return new WaitForSeconds(0.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(2f);

        //5 --------
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk6Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk6Esp[4];
        }
        else
        {
            txtMess.text = talks.talk6Eng[4];
        }

        yield return new WaitForSeconds(2.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);
        // Sets step 11.
        SetNextWayPoint(11);

        pS.animControll.SetTrigger("Idle");
        yield return new WaitForSeconds(0.85f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);

        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 8 МИССИЯ 14 ТКМ--------------------------------------------------------------
    public IEnumerator Talking8(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        // The pistol collider is switched off and the market collider on, the same state LoadGame
        // sets up for steps 13 and 14.
        missionPistolCollider.SetActive(false);
        missionPistolMarketCollider.SetActive(true);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Pays 10000 at once, with no condition.
        PlayerScript.currentMoney += 10000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("IdleCase");
        urbanPoliceS.SetInPoint1();

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);
        urbanPoliceS.pistol.SetActive(true);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);

        PlayerScript.currentHealth += 10;
        pS.healthSlider.value = 1f;

        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk7Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk7Esp[0];
        }
        else
        {
            txtMess.text = talks.talk7Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(3f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(1.25f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk7Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk7Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk7Eng[1];
        }

        yield return new WaitForSeconds(2.5f);

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(3f);

        yield return new WaitForSeconds(0.5f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk7Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk7Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk7Eng[2];
        }

        yield return new WaitForSeconds(5f);
        urbanPoliceS.anim.SetTrigger("Shake");

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk7Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk7Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk7Eng[3];
        }

        yield return new WaitForSeconds(1.5f);
        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        yield return new WaitForSeconds(1f);

        urbanPoliceS.anim.SetTrigger("IdleCase");
        urbanPoliceS.pistol.SetActive(false);
        // Gives the pistol: the prop is shown, the ownership flag that SaveGame stores is set, and
        // weapon state 2 is applied.
        pS.pistol.SetActive(true);
        PlayerScript._IsGotPistol = true;
        PlayerScript._WeaponState = 2;
        pS.SetWeaponState(false);

        PlayerScript._IsBriefCaseInHand = false;

        yield return new WaitForSeconds(0.25f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(2f);

        //5 --------
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk7Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk7Esp[4];
        }
        else
        {
            txtMess.text = talks.talk7Eng[4];
        }

        yield return new WaitForSeconds(2.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 13.
        SetNextWayPoint(13);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 9 МИССИЯ 16----------------------------------------------------------
    public IEnumerator Talking9(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasGame.SetActive(false);
        // Switches off the market mission collider. This scene makes no money change.
        missionPistolMarketCollider.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        pS.StopAllAudio();
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(3.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //------------1
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk8Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk8Esp[0];
        }
        else
        {
            txtMess.text = talks.talk8Eng[0];
        }

        yield return new WaitForSeconds(2.2f);

        pS.animControll.SetTrigger("StrutWalk");

        yield return new WaitForSeconds(1.45f);
        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(1.35f);

        //----2
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk8Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk8Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk8Eng[1];
        }

        yield return new WaitForSeconds(5f);

        pS.animControll.SetTrigger("TalkOne");

        //----3
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk8Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk8Esp[2];
        }
        else
        {
            txtMess.text = talks.talk8Eng[2];
        }

        yield return new WaitForSeconds(2.45f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(2.55f);

        //---- 4
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk8Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk8Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk8Eng[3];
        }

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(4.5f);
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk8Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk8Esp[4];
        }
        else
        {
            txtMess.text = talks.talk8Eng[4];
        }

        yield return new WaitForSeconds(2.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(2f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);


        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 15, which LoadGame keeps as saved.
        SetNextWayPoint(15);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 10 МИССИЯ 18----------------------------------------------------------
    public IEnumerator Talking10(Vector3 startPos,
       Quaternion startRot, Transform returnPoint,
       GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        // Follows the short office pattern of Talking2 with Office1String and no gangsters. The
        // player stays at startPos and house stays active afterwards.
        canvasMessage.SetActive(false);
        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        canvasGame.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }
        yield return new WaitForSeconds(0.5f);

        _backTalk1.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        txtMess1.text = string.Empty;
        txtMess.text = string.Empty;

        pS.StopAllAudio();

        yield return new WaitForSeconds(0.25f);
        //1------------
        txtMess.text = TalkigsScript.Office1String[_currentLang];

        yield return new WaitForSeconds(1.5f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        yield return new WaitForSeconds(1f);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        canvasGame.SetActive(true);
        pS.SwitchCanvasControlCar(false);

        // Sets step 16. LoadGame rewinds steps 16 to 18 to 15.
        SetNextWayPoint(16);

        yield return new WaitForSeconds(0.85f);
    }
    // Диалог 11 МИССИЯ 20----------------------------------------------------------
    public IEnumerator Talking11(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Deducts 55000 at once, before the first yield.
        PlayerScript.currentMoney -= 55000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("IdleCase");
        urbanPoliceS.SetInPoint1();

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.pistol.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);
        urbanPoliceS.briefCase.SetActive(true);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);
        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk9Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk9Esp[0];
        }
        else
        {
            txtMess.text = talks.talk9Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1.5f);

        pS.animControll.SetTrigger("Idle");
        //----------------2
        yield return new WaitForSeconds(1.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(1.5f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk9Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk9Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk9Eng[1];
        }

        yield return new WaitForSeconds(3f);
        urbanPoliceS.anim.SetTrigger("Shake");

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        yield return new WaitForSeconds(2f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(urbanPoliceS.transform);
        }

        yield return new WaitForSeconds(0.5f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.anim.SetTrigger("IdleCase");
        // The player receives the briefcase, matching the briefcase that LoadGame restores for
        // step 19.
        pS.briefcase.SetActive(true);

        PlayerScript._IsBriefCaseInHand = true;

        yield return new WaitForSeconds(0.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(3.5f);
        //5 --------
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk9Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk9Esp[2];
        }
        else
        {
            txtMess.text = talks.talk9Eng[2];
        }

        yield return new WaitForSeconds(2.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 19.
        SetNextWayPoint(19);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 12 МИССИЯ 21--------------------------------------------------------------
    public IEnumerator Talking12(Vector3 startPos,
    Quaternion startRot, Transform returnPoint,
    GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        // Finds the placed case by name, so it must be active, and hides it until the player hands
        // over his briefcase. Talking4 uses the same object name.
        GameObject caseForIn = GameObject.Find("BriefcaseHouse3_In");
        caseForIn.SetActive(false);

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[1].transform.position);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);

        _backTalk1.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk10Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk10Esp[0];
        }
        else
        {
            txtMess.text = talks.talk10Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        // The approach shifts along positive Z, as in Talking4.
        pS.transform.position = pS.transform.position + new Vector3(0f, 0f, 1.8f);

        pS.animControll.SetTrigger("ShakeHand");

        yield return new WaitForSeconds(1.5f);
        // The player's briefcase is hidden and the placed case appears in the scene.
        pS.briefcase.SetActive(false);
        caseForIn.SetActive(true);

        pS.animControll.SetTrigger("Idle");
        //----------------2
        yield return new WaitForSeconds(0.5f);
        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(0.25f);

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk10Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk10Esp[1];
        }
        else
        {
            txtMess.text = talks.talk10Eng[1];
        }

        yield return new WaitForSeconds(1.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);

        pS.animControll.speed = 1f;
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);


        _backTalk1.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 20. LoadGame rewinds 20 to 19, which restores the briefcase so the hand-over
        // can happen again.
        SetNextWayPoint(20);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 13 МИССИЯ 22----------------------------------------------------------
    public IEnumerator Talking13(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasGame.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Pays 2000 at once.
        PlayerScript.currentMoney += 2000;

        pS.StopAllAudio();
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        //меняем позы полиции
        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        // The NPC starts at point 0 with its Jab trigger and no props. Later Kick and Jab triggers
        // punctuate the lines.
        urbanPoliceS.anim.SetTrigger("Jab");
        urbanPoliceS.SetInPoint0();
        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(3.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //------------1
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk11Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk11Esp[0];
        }
        else
        {
            txtMess.text = talks.talk11Eng[0];
        }

        yield return new WaitForSeconds(2.2f);

        pS.animControll.SetTrigger("StrutWalk");

        yield return new WaitForSeconds(1.45f);
        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(1.35f);

        //----2
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk11Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk11Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk11Eng[1];
        }

        yield return new WaitForSeconds(2f);
        urbanPoliceS.anim.SetTrigger("Kick");

        yield return new WaitForSeconds(3f);

        pS.animControll.SetTrigger("TalkOne");

        //----3
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk11Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk11Esp[2];
        }
        else
        {
            txtMess.text = talks.talk11Eng[2];
        }

        yield return new WaitForSeconds(2.45f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(2.55f);

        //---- 4
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk11Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk11Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk11Eng[3];
        }

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(2f);

        urbanPoliceS.anim.SetTrigger("Jab");

        yield return new WaitForSeconds(3f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk11Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk11Esp[4];
        }
        else
        {
            txtMess.text = talks.talk11Eng[4];
        }

        yield return new WaitForSeconds(2.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(2f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 21.
        SetNextWayPoint(21);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 14 МИССИЯ 24----------------------------------------------------------
    public IEnumerator Talking14(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        canvasGame.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }
        yield return new WaitForSeconds(0.5f);

        _backTalk1.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        txtMess1.text = string.Empty;
        txtMess.text = string.Empty;

        pS.StopAllAudio();

        // Office2String is indexed by _currentLang directly, like the other static strings, with
        // no fallback.
        yield return new WaitForSeconds(0.25f);
        //1------------
        txtMess.text = TalkigsScript.Office2String[_currentLang];

        yield return new WaitForSeconds(1.5f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        yield return new WaitForSeconds(1f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        canvasGame.SetActive(true);
        pS.SwitchCanvasControlCar(false);

        // Sets step 22. LoadGame rewinds steps 22 to 24 to 21.
        SetNextWayPoint(22);

        yield return new WaitForSeconds(0.85f);
    }
    // Диалог 15 МИССИЯ 24--------------------------------------------------------------
    public IEnumerator Talking15(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Deducts 150000 and sets up the second car mission: the collider and car are enabled, and
        // the NPC stands at point 0 with its TalkPhone trigger.
        PlayerScript.currentMoney -= 150000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("TalkPhone");
        urbanPoliceS.SetInPoint0();
        missionCarCollider2.SetActive(true);
        carMission2.SetActive(true);

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk12Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk12Esp[0];
        }
        else
        {
            txtMess.text = talks.talk12Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(3.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk12Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk12Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk12Eng[1];
        }

        yield return new WaitForSeconds(5f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk12Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk12Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk12Eng[2];
        }

        yield return new WaitForSeconds(4.5f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        //--------------3
        pS.animControll.SetTrigger("TalkOne");

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk12Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk12Esp[3];
        }
        else
        {
            txtMess.text = talks.talk12Eng[3];
        }

        yield return new WaitForSeconds(1.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);

        pS.animControll.speed = 1f;
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 25. LoadGame re-enables missionCarCollider2 for steps 25 and 26.
        SetNextWayPoint(25);

        // Resets the mission car health to 100 after the step changes. Talking16 reads this value
        // to decide the payout.
        CarPlayerScript.MissionCarHealth = 100;

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 16 МИССИЯ 27----------------------------------------------------------
    public IEnumerator Talking16(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasGame.SetActive(false);

        // Closes the second car mission by hiding its collider and its car.
        missionCarCollider2.SetActive(false);
        carMission2.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Pays 3000 at once. The amount is taken back below if the mission car was destroyed.
        PlayerScript.currentMoney += 3000;

        pS.StopAllAudio();
        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("Jab");
        urbanPoliceS.SetInPoint0();
        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(3.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //------------1
        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        // As in Talking7: a MissionCarHealth of 0 or less switches to opening entry 5 and cancels
        // the 3000 paid on entry, for a net of 0.
        int openingLineIndex = 0;

        if(CarPlayerScript.MissionCarHealth <= 0)
        {
            openingLineIndex = 5;
            PlayerScript.currentMoney -= 3000;
        }

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk13Rus[openingLineIndex];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk13Esp[openingLineIndex];
        }
        else
        {
            txtMess.text = talks.talk13Eng[openingLineIndex];
        }

        yield return new WaitForSeconds(2.2f);

        pS.animControll.SetTrigger("StrutWalk");

        yield return new WaitForSeconds(1.45f);
        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(1.35f);

        //----2
        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk13Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk13Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk13Eng[1];
        }

        yield return new WaitForSeconds(2f);
        urbanPoliceS.anim.SetTrigger("Kick");

        yield return new WaitForSeconds(3f);

        pS.animControll.SetTrigger("TalkOne");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk13Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk13Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk13Eng[2];
        }
        //----3
        yield return new WaitForSeconds(2.45f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(2.55f);

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk13Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk13Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk13Eng[3];
        }

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(2f);

        urbanPoliceS.anim.SetTrigger("Jab");

        yield return new WaitForSeconds(3f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk13Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk13Esp[4];
        }
        else
        {
            txtMess.text = talks.talk13Eng[4];
        }

        yield return new WaitForSeconds(2.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(2f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);
        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        pS.animControll.speed = 1f;

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 27.
        SetNextWayPoint(27);

        yield return new WaitForSeconds(0.85f);

        pS.animControll.SetTrigger("Idle");

        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 17 МИССИЯ 29--------------------------------------------------------------
    public IEnumerator Talking17(Vector3 startPos,
       Quaternion startRot, Transform returnPoint,
       GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        // Another office scene using Office1String. Step 28 follows, and the player stays at
        // startPos.
        canvasMessage.SetActive(false);
        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        canvasGame.SetActive(false);
        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }
        yield return new WaitForSeconds(0.5f);

        _backTalk1.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        txtMess1.text = string.Empty;
        txtMess.text = string.Empty;

        pS.StopAllAudio();

        yield return new WaitForSeconds(0.25f);
        //1------------
        txtMess.text = TalkigsScript.Office1String[_currentLang];

        yield return new WaitForSeconds(1.5f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        yield return new WaitForSeconds(1f);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        yield return new WaitForSeconds(1f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(house.GetComponentInChildren<DollarPackScript>().transform);
        }

        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        canvasGame.SetActive(true);
        pS.SwitchCanvasControlCar(false);

        // Sets step 28. LoadGame rewinds steps 28 to 30 to 27.
        SetNextWayPoint(28);

        yield return new WaitForSeconds(0.85f);
    }
    // Диалог 18 МИССИЯ 31--------------------------------------------------------------
    public IEnumerator Talking18(Vector3 startPos,
       Quaternion startRot, Transform returnPoint,
       GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);

        // Opens the supermarket mission collider. LoadGame also enables it for steps 31 and 32.
        missionPistolSuperMarketCollider.SetActive(true);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Deducts 200000 at once, before the first yield.
        PlayerScript.currentMoney -= 200000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("TalkPhone");
        urbanPoliceS.SetInPoint0();

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //---------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk14Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk14Esp[0];
        }
        else
        {
            txtMess.text = talks.talk14Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(3.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk14Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk14Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk14Eng[1];
        }

        yield return new WaitForSeconds(5f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk14Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk14Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk14Eng[2];
        }

        yield return new WaitForSeconds(4.5f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        //--------------3
        pS.animControll.SetTrigger("TalkOne");

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk14Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk14Esp[3];
        }
        else
        {
            txtMess.text = talks.talk14Eng[3];
        }

        yield return new WaitForSeconds(1.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);

        pS.animControll.speed = 1f;
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 31.
        SetNextWayPoint(31);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 19 МИССИЯ 33--------------------------------------------------------------
    public IEnumerator Talking19(Vector3 startPos,
       Quaternion startRot, Transform returnPoint,
       GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);
        // This collider is enabled here and disabled again below before the first wait, so it ends
        // this scene inactive.
        missionPistolSuperMarketCollider.SetActive(true);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;
        // Pays 10000 at once.
        PlayerScript.currentMoney += 10000;

        UrbanPoliceScript urbanPoliceS = house.GetComponentInChildren<UrbanPoliceScript>();
        urbanPoliceS.anim.SetTrigger("Jab");
        urbanPoliceS.SetInPoint0();

        missionPistolSuperMarketCollider.SetActive(false);

        PlayerScript._WeaponState = 0;
        pS.SetWeaponState(false);

        canvasGame.SetActive(false);

        pS.StopAllAudio();
        yield return new WaitForSeconds(0.1f);

        urbanPoliceS.briefCase.SetActive(false);
        urbanPoliceS.pistol.SetActive(false);
        urbanPoliceS.baseballBat.SetActive(false);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        yield return new WaitForSeconds(0.5f);

        _backTalk.Play();

        yield return new WaitForSeconds(2.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        TalkigsScript talks = GetComponent<TalkigsScript>();

        //------------1
        txtMess1.text = string.Empty;

        pS.animControll.SetTrigger("StrutWalk");
        yield return new WaitForSeconds(0.25f);
        if (_currentLang == 1)
        {
            txtMess.text = talks.talk15Rus[0];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk15Esp[0];
        }
        else
        {
            txtMess.text = talks.talk15Eng[0];
        }

        yield return new WaitForSeconds(1.45f);

        pS.transform.position = pS.transform.position + new Vector3(-1.8f, 0f, 0f);

        pS.animControll.SetTrigger("TalkTwo");

        yield return new WaitForSeconds(3.5f);

        txtMess.text = string.Empty;

        yield return new WaitForSeconds(0.25f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk15Rus[1];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk15Esp[1];
        }
        else
        {
            txtMess1.text = talks.talk15Eng[1];
        }

        yield return new WaitForSeconds(1f);

        urbanPoliceS.anim.SetTrigger("Kick");

        yield return new WaitForSeconds(2f);

        pS.animControll.SetTrigger("TalkOne");

        yield return new WaitForSeconds(2f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk15Rus[2];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk15Esp[2];
        }
        else
        {
            txtMess1.text = talks.talk15Eng[2];
        }

        yield return new WaitForSeconds(5f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk15Rus[3];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk15Esp[3];
        }
        else
        {
            txtMess1.text = talks.talk15Eng[3];
        }

        yield return new WaitForSeconds(4f);

        urbanPoliceS.anim.SetTrigger("Jab");

        yield return new WaitForSeconds(2f);

        if (_currentLang == 1)
        {
            txtMess1.text = talks.talk15Rus[4];
        }
        else if (_currentLang == 2)
        {
            txtMess1.text = talks.talk15Esp[4];
        }
        else
        {
            txtMess1.text = talks.talk15Eng[4];
        }

        yield return new WaitForSeconds(4f);

        urbanPoliceS.anim.SetTrigger("Kick");

        yield return new WaitForSeconds(2f);

        txtMess1.text = string.Empty;

        yield return new WaitForSeconds(0.5f);
        //--------------3
        pS.animControll.SetTrigger("TalkOne");

        if (_currentLang == 1)
        {
            txtMess.text = talks.talk15Rus[5];
        }
        else if (_currentLang == 2)
        {
            txtMess.text = talks.talk15Esp[5];
        }
        else
        {
            txtMess.text = talks.talk15Eng[5];
        }

        yield return new WaitForSeconds(1.5f);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.5f);

        pS.gameObject.transform.LookAt(startPos);

        yield return new WaitForSeconds(0.4f);

        pS.animControll.SetTrigger("StrutWalk");
        pS.animControll.speed = 1.5f;

        yield return new WaitForSeconds(1.25f);

        pS.animControll.speed = 1f;
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        cityLow.SetActive(true);
        player.transform.position = returnPoint.position;
        player.transform.rotation = returnPoint.rotation;

        pS.animControll.SetTrigger("Idle");
        house.SetActive(false);

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;

        canvasGame.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        pS.SwitchCanvasControlCar(false);

        _backTalk.Stop();
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Play();
        }
        else
        {
            _backAction.Play();
        }

        pS.currentRunEnergy = 0;

        yield return new WaitForSeconds(0.25f);

        // Sets step 33.
        SetNextWayPoint(33);

        pS.animControll.SetTrigger("Idle");

        yield return new WaitForSeconds(0.15f);

        if (!_IsAdsDisabled)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }

        PlayerScript.lastAppodealShow = (int)(Time.time + PlayerScript.additionalTime);


        yield return new WaitForSeconds(2.5f);
    }
    // Диалог 20 МИССИЯ 35--------------------------------------------------------------
    public IEnumerator Talking20(Vector3 startPos,
        Quaternion startRot, Transform returnPoint,
        GameObject house, GameObject cityLow, Transform[] cameraPoints)
    {
        if (PlayerScript._IsCarControll)
        {
            _backActionCar.Stop();
        }
        else
        {
            _backAction.Stop();
        }

        canvasMessage.SetActive(false);

        PlayerScript pS = player.GetComponent<PlayerScript>();
        pS.currentRunEnergy = 0;

        canvasGame.SetActive(false);
        // A scene object is shown for this scene only and hidden again before control returns.
        missionHughJones.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        pS.animControll.SetTrigger("Idle");

        pS.gameObject.transform.position = startPos;
        pS.gameObject.transform.rotation = startRot;

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }
        yield return new WaitForSeconds(0.5f);

        _backTalk1.Play();

        yield return new WaitForSeconds(1.5f);

        canvasMessage.SetActive(true);
        Text txtMess = canvasMessage.GetComponentsInChildren<Text>()[0]; //Text_1
        Text txtMess1 = canvasMessage.GetComponentsInChildren<Text>()[1]; //Text_2

        txtMess1.text = string.Empty;
        txtMess.text = string.Empty;

        pS.StopAllAudio();

        // PoliceBuildinfString is indexed by _currentLang directly. The camera cuts use points 0
        // to 3, so the list needs four entries.
        yield return new WaitForSeconds(0.25f);
        //1------------
        txtMess.text = TalkigsScript.PoliceBuildinfString[_currentLang];

        yield return new WaitForSeconds(2f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[1].transform.position;
            mainCamera.transform.LookAt(cameraPoints[3].transform);
        }

        yield return new WaitForSeconds(3f);

        if (mainCamera != null && cameraPoints != null)
        {
            mainCamera.transform.position = cameraPoints[0].transform.position;
            mainCamera.transform.LookAt(cameraPoints[2].transform);
        }

        txtMess.text = string.Empty;
        txtMess1.text = string.Empty;
        canvasMessage.SetActive(false);
        yield return new WaitForSeconds(0.25f);

        canvasGame.SetActive(true);
        pS.SwitchCanvasControlCar(false);
        missionHughJones.SetActive(false);

        // Sets step 34. LoadGame rewinds steps 34 to 36 to 33.
        SetNextWayPoint(34);

        yield return new WaitForSeconds(0.85f);
    }
    //---------------------- изменяем точку радара
    public void SetNextWayPoint(int pointValue)
    {
        // The single entry point for advancing the mission. It stores the step, retargets the
        // radar and doors on a later frame, and has PlayerScript update its mission message.
        // Nothing is saved here; the step reaches the save on quit or game over.
        _currentWayPoint = pointValue;
        StartCoroutine(SetRadarWayPoint());

        player.GetComponent<PlayerScript>().SetMessageForMission();
    }
}
