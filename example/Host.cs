// The host side of the start program: loads scene 0, carries out one command line and prints the
// screen as text. The tests drive the game through the same class.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a text-driven session of scene 0. Start registers the scene builder with EngineHost, loads
/// the scene and advances one frame, so the scene's objects exist before any command arrives.
/// Execute splits a line into words and dispatches on the first word; most commands then run one
/// frame or a span of game time so that the effect shows. Objects are resolved by name through
/// Find. Show reads the active canvases, the static player and controller fields, and every active
/// car, person and officer into one text block.
/// </summary>
public static class Host
{
	public static void Start()
	{
		EngineHost.RegisterScene(0, SceneZero.Build);
		EngineHost.LoadScene(0);
		EngineHost.Frame();
	}

	/// <summary>An object of the scene by name, an active one first.</summary>
	public static GameObject Find(string name)
	{
		// OrderBy is stable, so among objects of equal activity the one earliest in
		// EngineHost.Objects wins. With no object of that name the result is null.
		return EngineHost.Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	public static string Execute(string line)
	{
		// Null separators split on any whitespace, and RemoveEmptyEntries makes a blank or
		// all-space line yield zero words.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Both blank lines and lines starting with '#' produce no output and run no frame.
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return string.Empty;
		}
		switch (words[0])
		{
			case "send":
				GameObject target = Find(words[1]);
				if (target == null)
				{
					return "no object " + words[1] + "\n";
				}
				// Only the fourth word becomes the message argument; any later words are ignored.
				if (words.Length > 3)
				{
					target.SendMessage(words[2], Argument(words[3]));
				}
				else
				{
					target.SendMessage(words[2]);
				}
				// This single frame lets Update-driven reactions to the message show before the
				// next command.
				EngineHost.Frame();
				break;
			case "stick":
			case "release":
				// An object that is missing and an object without an ETCJoystick both give the
				// same "no joystick" reply.
				ETCJoystick stick = Find(words[1]) != null ? Find(words[1]).GetComponent<ETCJoystick>() : null;
				if (stick == null)
				{
					return "no joystick " + words[1] + "\n";
				}
				if (words[0] == "stick")
				{
					// No frame runs here: the held axes take effect on the next wait or send.
					stick.Hold(Number(words[2]), Number(words[3]));
				}
				else
				{
					stick.Release();
				}
				break;
			case "wait":
				// Parsing uses the invariant culture, so "0.5" means half a second under any
				// system locale.
				EngineHost.Run(Number(words[1]));
				break;
			case "talk":
				StartTalking(int.Parse(words[1]));
				break;
			case "helicopter":
				PlayerScript player = Find("MainPlayer").GetComponent<PlayerScript>();
				player.StartCoroutine(player.TakeBulletFromHelicopter(Find("Helicopter").transform));
				EngineHost.Frame();
				break;
			case "pause":
				EngineHost.Pause(bool.Parse(words[1]));
				break;
			case "show":
				return Show();
			case "quit":
				Application.Quit();
				break;
			default:
				return "unknown command " + words[0] + "\n";
		}
		return string.Empty;
	}

	/// <summary>
	/// bool.TryParse accepts "true" or "false" in any letter case; every other word must parse as
	/// an int, or int.Parse throws FormatException.
	/// </summary>
	static object Argument(string word)
	{
		if (bool.TryParse(word, out bool b))
		{
			return b;
		}
		return int.Parse(word, CultureInfo.InvariantCulture);
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Starts TalkingN as a mission script does: the house is shown, then the dialogue gets the start
	/// pose, the return point, the house, the low city and the camera points.
	/// </summary>
	public static void StartTalking(int n)
	{
		// The house is activated before the dialogue starts, matching the order the summary
		// describes.
		GameObject house = Find("MissionHouse");
		house.SetActive(true);
		Transform start = Find("TalkStartPoint").transform;
		Transform[] cameraPoints = Enumerable.Range(1, 4).Select(i => Find("TalkCameraPoint" + i).transform).ToArray();
		GameControllerScript game = Find("GameController").GetComponent<GameControllerScript>();
		// The method is looked up by name at run time, so "talk 3" calls Talking3. The argument
		// array must match that method's parameter order and types exactly.
		IEnumerator talk = (IEnumerator)typeof(GameControllerScript).GetMethod("Talking" + n).Invoke(game, new object[] {
			start.position, start.rotation, Find("TalkReturnPoint").transform, house, Find("CityLow"), cameraPoints });
		game.StartCoroutine(talk);
		// One frame runs the coroutine up to its first yield.
		EngineHost.Frame();
	}

	/// <summary>
	/// The screen as text: each active canvas with its active texts, sliders and bars, then the
	/// player's state and the cars and people out.
	/// </summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "== time {0:0.00}", Time.time));
		foreach (Canvas canvas in EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Canvas>()).Where(c => c != null))
		{
			s.AppendLine("[" + canvas.name + "]");
			// GetComponentsInChildren without includeInactive skips texts under inactive children.
			// Empty texts are dropped too, so unfilled labels never print.
			foreach (Text text in canvas.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text.Length > 0))
			{
				s.AppendLine("  " + text.name + ": " + text.text);
			}
			foreach (Slider slider in canvas.GetComponentsInChildren<Slider>())
			{
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1:0.00}", slider.name, slider.value));
			}
			// Images start with a fill of 1, so plain icons are skipped and only partly filled
			// bars appear. For example, a stamina bar at 0.75 prints "Stamina: 0.75".
			foreach (Image image in canvas.GetComponentsInChildren<Image>().Where(i => i.enabled && i.fillAmount < 1f))
			{
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0}: {1:0.00}", image.name, image.fillAmount));
			}
		}
		GameObject player = Find("MainPlayer");
		s.AppendLine(string.Format(CultureInfo.InvariantCulture,
			"player {0} at {1}: health {2}, money {3}, ammo {4}/{5}/{6}, weapon {7}, stars {8}, way point {9}, in car {10}",
			player.activeInHierarchy ? "on" : "off", Position(player.transform), PlayerScript.currentHealth, PlayerScript.currentMoney,
			PlayerScript.currentBullets, PlayerScript.currentBulletsRifle, PlayerScript.currentBulletsMachineGan, PlayerScript._WeaponState,
			PlayerScript._CurrentStar, GameControllerScript._currentWayPoint, PlayerScript._IsCarControll));
		foreach (CarScript car in EngineHost.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<CarScript>()).Where(c => c != null))
		{
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "car {0} at {1}: health {2}, lane {3}, point {4}{5}",
				car.name, Position(car.transform), car.currentCarHealth, car.currentRoadLine != null ? car.currentRoadLine.name : "-",
				car.currentPoint, car._IsReadyForGanged ? ", ready" : ""));
		}
		// A pedestrian that also carries an enabled PoliceWalkScript is tagged ", police" on its
		// line.
		foreach (GameObject o in EngineHost.Objects.Where(o => o.activeInHierarchy && o.GetComponent<WalkinPersonScript>() != null))
		{
			WalkinPersonScript person = o.GetComponent<WalkinPersonScript>();
			PoliceWalkScript police = o.GetComponent<PoliceWalkScript>();
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "person {0} at {1}: health {2}, state {3}{4}",
				o.name, Position(o.transform), person.currentHealth, person.CurrentState,
				police != null && police.enabled ? ", police" + (police.isDead ? " dead" : "") : ""));
		}
		// Objects that have a WalkinPersonScript are excluded here, so a police pedestrian is
		// listed once, as a person, and never again as an officer.
		foreach (PoliceWalkScript officer in EngineHost.Objects.Where(o => o.activeInHierarchy && o.GetComponent<WalkinPersonScript>() == null)
			.Select(o => o.GetComponent<PoliceWalkScript>()).Where(p => p != null))
		{
			s.AppendLine("officer " + officer.name + " at " + Position(officer.transform) + (officer.isDead ? ": dead" : ""));
		}
		return s.ToString();
	}

	static string Position(Transform t)
	{
		// Only the ground-plane coordinates are printed, with one decimal: a player at (30, 0, 50)
		// prints as "(30.0, 50.0)".
		return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", t.position.x, t.position.z);
	}
}
