// Mission way point and mission dialogues, through scene 0 as the start program builds it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests
{

	static Vector3 Pos(string name)
	{
		return Scene.Find(name).transform.position;
	}

	static string Text(string name)
	{
		return Scene.Find(name).GetComponent<Text>().text;
	}

	/// <summary>The game on its HUD in that language, one second in.</summary>
	static void StartGame(int lang)
	{
		// Each mission case starts from the main HUD with the language set and one second elapsed.
		Scene.Start();
		Scene.Run("send GameController SwitchToGameMain", "send GameController SetCurrentLang " + lang, "wait 1");
	}

	/// <summary>`talk n`, then the lines the message canvas shows in order and the camera spots, for 45 s.</summary>
	static List<string> Talk(int n, List<Vector3> cameraSpots = null)
	{
		// Both message boxes and the camera are captured before the dialogue starts, because the
		// closure below reads them on every step.
		GameObject canvas = Scene.Find("CanvasMessage");
		Text[] texts = { Scene.Find("Text_1").GetComponent<Text>(), Scene.Find("Text_2").GetComponent<Text>() };
		Transform camera = Scene.Find("MainCamera").transform;
		string[] last = { "", "" };
		List<string> shown = new List<string>();
		Scene.Run("talk " + n);
		// On each step a box's text is recorded when the canvas is active, the text is non-empty,
		// and it differs from that box's previous value, so a line shown for many frames counts
		// once. The closure always returns false, so the full 45 s run and the camera is sampled
		// throughout.
		Scene.RunUntil(() =>
		{
			for (int i = 0; i < texts.Length; i++)
			{
				if (canvas.activeSelf && texts[i].text.Length > 0 && texts[i].text != last[i])
				{
					shown.Add(texts[i].text);
				}
				last[i] = texts[i].text;
			}
			cameraSpots?.Add(camera.position);
			return false;
		}, 45f);
		return shown;
	}

	/// <summary>The first lines of TalkigsScript's talkN array in that language, or its static message.</summary>
	static string[] Lines(string fieldName, int lang, int count)
	{
		// Language 0, 1 and 2 pick the Eng, Rus and Esp suffix. Without such an instance array,
		// the static field of that bare name is read as one string per language, and only the
		// chosen one is returned.
		System.Reflection.FieldInfo field = typeof(TalkigsScript).GetField(fieldName + new[] { "Eng", "Rus", "Esp" }[lang]);
		if (field != null)
		{
			return ((string[])field.GetValue(Scene.Find("GameController").GetComponent<TalkigsScript>())).Take(count).ToArray();
		}
		return new[] { ((string[])typeof(TalkigsScript).GetField(fieldName).GetValue(null))[lang] };
	}

	// ---- mission way point

	[Fact]
	public void NextWayPointMovesTargetDoorArrowTextRadarAndMapMarkers()
	{
		StartGame(0);
		// Way point 5 aims everything at the sixth: WayPtn6, door 6 as the only active door, that
		// door's arrow renderers, and "Mission 6".
		Scene.Run("send GameController SetNextWayPoint 5", "wait 0.2");

		Assert.Equal(Pos("WayPtn6"), Pos("TargetRadarPoint"));
		Assert.Equal(new[] { "ArrowFinalDoor6" }, Scene.Game._lDoors.Where(d => d.activeSelf).Select(d => d.name));
		ArrowDoorScript arrow = Scene.Find("MainCamera").GetComponent<ArrowDoorScript>();
		Assert.Same(Scene.Find("ArrowFinalDoor6").GetComponent<Renderer>(), arrow.targetFunalDoor);
		Assert.Same(Scene.Find("ArrowImage6").GetComponent<Renderer>(), arrow.targetArrowImage);
		Assert.Equal("Mission 6", Text("Mission"));
		// The second child of Radar is the target blip. Its direction from the radar must match
		// the flat direction from player to target to within 0.01 once both are normalised, which
		// is why y is zeroed.
		Vector3 toBlip = Scene.Find("Radar").transform.GetChild(1).position - Pos("Radar");
		Vector3 toTarget = Pos("TargetRadarPoint") - Pos("MainPlayer");
		toTarget.y = 0;
		Assert.True(Vector3.Distance(toBlip.normalized, toTarget.normalized) < 0.01f);

		Scene.Run("send GameController SwitchToMenuMap");
		// The map markers sit 70 units below the target door and below the player.
		Assert.Equal(Pos("ArrowFinalDoor6") + new Vector3(0, -70, 0), Pos("MapAimLocation"));
		Assert.Equal(Pos("MainPlayer") + new Vector3(0, -70, 0), Pos("MapCurrentLocation"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AWayPointWithoutItsWayPtnKeepsTheMarkersAndStillWritesTheText()
	{
		StartGame(2);
		// Way point 36 has no matching WayPtn, so the radar target and the door stay on 6 from
		// before, yet the mission text still updates to Spanish mission 15.
		Scene.Run("send GameController SetNextWayPoint 5", "send GameController SetNextWayPoint 36", "wait 0.2");

		Assert.Equal(36, GameControllerScript._currentWayPoint);
		Assert.Equal(Pos("WayPtn6"), Pos("TargetRadarPoint"));
		Assert.Equal(new[] { "ArrowFinalDoor6" }, Scene.Game._lDoors.Where(d => d.activeSelf).Select(d => d.name));
		Assert.Equal("Misión 15", Text("Mission"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void ACarNearThePlayerOnFootGetsABlipOnTheCarRadar()
	{
		StartGame(0);
		CarScript car = null;
		// This waits up to 15 s for an active car that can be ganged, then puts the player six
		// units to its +x side. Within 2 s the blip appears on the player's -x side, toward the
		// car.
		Assert.True(Scene.RunUntil(() => (car = EngineHost.Objects.Where(o => o.activeInHierarchy)
			.Select(o => o.GetComponent<CarScript>()).FirstOrDefault(c => c != null && c._CanBeGanged)) != null, 15f));
		Transform player = Scene.Find("MainPlayer").transform;
		player.position = car.transform.position + new Vector3(6, 0, 0);

		Assert.True(Scene.RunUntil(() => player.Cast<Transform>().Any(c => c.name == "RadarBlip" && c.gameObject.activeSelf), 2f));
		Transform blip = player.Cast<Transform>().First(c => c.name == "RadarBlip");
		Assert.True(blip.position.x < player.position.x);
	}

	/// <summary>
	/// Way points map to mission numbers out of order, for example 4 to 2, 1 to 3 and 28 to 4,
	/// while 37 clears the text. The expected text is read from the static MissionNString array at
	/// the language index.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1)]
	[InlineData(4, 1, 2)]
	[InlineData(1, 2, 3)]
	[InlineData(28, 0, 4)]
	[InlineData(35, 1, 5)]
	[InlineData(19, 2, 6)]
	[InlineData(7, 0, 7)]
	[InlineData(25, 1, 8)]
	[InlineData(11, 2, 9)]
	[InlineData(13, 0, 10)]
	[InlineData(27, 1, 11)]
	[InlineData(31, 2, 12)]
	[InlineData(33, 0, 13)]
	[InlineData(34, 1, 14)]
	[InlineData(36, 2, 15)]
	[InlineData(37, 0, 0)]
	public void EachWayPointWritesItsMissionTextInTheCurrentLanguage(int wayPoint, int lang, int mission)
	{
		StartGame(lang);
		Scene.Run("send GameController SetNextWayPoint " + wayPoint);

		string expected = mission == 0 ? "" : ((string[])typeof(TalkigsScript).GetField("Mission" + mission + "String").GetValue(null))[lang];
		Assert.Equal(expected, Text("Mission"));
	}

	// ---- mission dialogues

	[Fact]
	public void ALongDialogueShowsItsLinesThenReturnsToTheCityAtItsWayPoint()
	{
		StartGame(1);
		// The city is turned off and Play blanked so that restoring them at the end of the
		// dialogue can be seen.
		Scene.Find("CityLow").SetActive(false);
		Scene.Find("Play").GetComponent<Text>().text = "";

		List<string> lines = Talk(1);

		// The dialogue shows the first six Russian talk1 lines. It ends at way point 1 with the
		// target at WayPtn2 and the text for mission 3, the player at TalkReturnPoint, and the
		// house hidden.
		Assert.Equal(Lines("talk1", 1, 6), lines);
		Assert.Equal(1, GameControllerScript._currentWayPoint);
		Assert.Equal(0, PlayerScript.currentMoney);
		Assert.Equal(Pos("WayPtn2"), Pos("TargetRadarPoint"));
		Assert.Equal("Миссия 3", Text("Mission"));
		Assert.Equal(Pos("TalkReturnPoint"), Pos("MainPlayer"));
		Assert.False(Scene.Find("MissionHouse").activeSelf);
		Assert.True(Scene.Find("CityLow").activeSelf);
		Assert.Equal("Играть", Text("Play"));
		Assert.True(Scene.Find("CanvasGame").activeSelf);
		Assert.False(Scene.Find("CanvasMessage").activeSelf);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void AShortDialogueShowsItsMessageMovesTheCameraAndLeavesThePlayerInTheHouse()
	{
		StartGame(2);
		List<Vector3> cameraSpots = new List<Vector3>();
		Vector3 gangster = Pos("Gangster");

		// The dialogue shows a single line while the camera passes through both talk points. The
		// player stays at TalkStartPoint with the house still active, and the Gangster has moved.
		List<string> lines = Talk(2, cameraSpots);

		Assert.Equal(new[] { "Coger el dinero" }, lines);
		Assert.Contains(Pos("TalkCameraPoint2"), cameraSpots);
		Assert.Contains(Pos("TalkCameraPoint3"), cameraSpots);
		Assert.Equal(2, GameControllerScript._currentWayPoint);
		Assert.Equal("Misión 4", Text("Mission"));
		Assert.Equal(0, PlayerScript.currentMoney);
		Assert.Equal(Pos("TalkStartPoint"), Pos("MainPlayer"));
		Assert.True(Scene.Find("MissionHouse").activeSelf);
		Assert.NotEqual(gangster, Pos("Gangster"));
		Assert.True(Scene.Find("CanvasGame").activeSelf);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>Each dialogue: its lines, money, house, ad, mission collider and the way point it ends at.</summary>
	[Theory]
	[InlineData(1, 0, "talk1", 6, 1, 0, true, true, null)]
	[InlineData(2, 1, "TakeMoneyString", 1, 2, 0, false, false, null)]
	[InlineData(3, 2, "talk2", 6, 5, -40000, true, true, null)]
	[InlineData(4, 1, "talk3", 4, 6, 0, true, false, null)]
	[InlineData(5, 0, "talk4", 4, 7, 15000, true, true, "MissionBiteCollider")]
	[InlineData(6, 1, "talk5", 4, 9, 5000, true, true, "MissionCarCollider1")]
	[InlineData(7, 2, "talk6", 5, 11, 10000, true, true, "MissionPistolCollider")]
	[InlineData(8, 0, "talk7", 5, 13, 10000, true, true, "MissionPistolMarketCollider")]
	[InlineData(9, 2, "talk8", 5, 15, 0, true, true, null)]
	[InlineData(10, 2, "Office1String", 1, 16, 0, false, false, null)]
	[InlineData(11, 0, "talk9", 3, 19, -55000, true, true, null)]
	[InlineData(12, 0, "talk10", 2, 20, 0, true, true, null)]
	[InlineData(13, 1, "talk11", 5, 21, 2000, true, true, null)]
	[InlineData(14, 0, "Office2String", 1, 22, 0, false, false, null)]
	[InlineData(15, 2, "talk12", 4, 25, -150000, true, true, "CarMission2")]
	[InlineData(16, 0, "talk13", 5, 27, 3000, true, true, null)]
	[InlineData(17, 1, "Office1String", 1, 28, 0, false, false, null)]
	[InlineData(18, 1, "talk14", 4, 31, -200000, true, true, "MissionPistolSuperMarketCollider")]
	[InlineData(19, 2, "talk15", 6, 33, 10000, true, true, null)]
	[InlineData(20, 0, "PoliceBuildinfString", 1, 34, 0, false, false, null)]
	public void EachDialogueEndsAtItsWayPoint(int n, int lang, string fieldName, int count, int wayPoint, int money, bool hidesHouse,
		bool ad, string collider)
	{
		StartGame(lang);
		// Play is blanked so that rows whose dialogue shows an ad can be told apart by the label
		// being relabelled.
		Scene.Find("Play").GetComponent<Text>().text = "";

		List<string> lines = Talk(n);

		Assert.Equal(Lines(fieldName, lang, count), lines);
		Assert.Equal(wayPoint, GameControllerScript._currentWayPoint);
		// The radar target is always the WayPtn one past the final way point. For example, talk12
		// ends at 25 with WayPtn26, a loss of 150000 and CarMission2 active.
		Assert.Equal(Pos("WayPtn" + (wayPoint + 1)), Pos("TargetRadarPoint"));
		Assert.Equal(money, PlayerScript.currentMoney);
		Assert.Equal(!hidesHouse, Scene.Find("MissionHouse").activeSelf);
		Assert.Equal(ad, Text("Play").Length > 0);
		if (collider != null)
		{
			Assert.True(Scene.Find(collider).activeSelf);
		}
		Assert.False(Scene.Find("MissionHughJones").activeSelf);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Theory]
	[InlineData(7, "talk6")]
	[InlineData(16, "talk13")]
	public void AWreckedMissionCarTakesThePayBackAndChangesTheFirstLine(int n, string fieldName)
	{
		StartGame(0);
		// A mission car health of 0 swaps the dialogue's first line for the sixth entry of its
		// array. Lines two to five stay as they are, and the money stays at 0 instead of the pay
		// these dialogues give otherwise.
		CarPlayerScript.MissionCarHealth = 0;

		List<string> lines = Talk(n);

		Assert.Equal(Lines(fieldName, 0, 6)[5], lines[0]);
		Assert.Equal(Lines(fieldName, 0, 5).Skip(1), lines.Skip(1));
		Assert.Equal(0, PlayerScript.currentMoney);
	}

	[Theory]
	[InlineData(3, "Briefcase")]
	[InlineData(7, "Bat")]
	[InlineData(8, "Pistol")]
	public void ADialogueHandsItsItemToThePlayer(int n, string item)
	{
		StartGame(0);
		// Bat and pistol start unowned, so only the dialogue can grant them.
		PlayerScript._IsGotBat = false;
		PlayerScript._IsGotPistol = false;
		PlayerScript player = Scene.Player;
		Transform figure = Scene.Find("UrbanPolice").transform;

		Talk(n);

		Assert.True(item == "Briefcase" ? PlayerScript._IsBriefCaseInHand : item == "Bat" ? PlayerScript._IsGotBat : PlayerScript._IsGotPistol);
		Assert.True((item == "Briefcase" ? player.briefcase : item == "Bat" ? player.bat : player.pistol).activeSelf);
		// The UrbanPolice figure ends up at StandPoint1 after each of these dialogues.
		Assert.Equal(Pos("StandPoint1"), figure.position);
	}
}
