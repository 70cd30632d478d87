// Test helper: builds scene 0 through the start program's builder in a fresh save folder, with the
// static fields of the game and the package stand-ins back at their first values (the engine keeps them
// across scene loads, and the tests share one process).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	static Dictionary<FieldInfo, object> firstValues;

	static IEnumerable<FieldInfo> StaticFields()
	{
		IEnumerable<Type> types = typeof(PlayerScript).Assembly.GetTypes().Concat(typeof(ETCJoystick).Assembly.GetTypes()
			.Where(t => t.Namespace != null && !t.Namespace.StartsWith("UnityEngine")));
		return types.Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<"));
	}

	static object Copy(object value)
	{
		return value is IList list && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), list) : value;
	}

	/// <summary>Scene 0 as the start program builds it, after its first frame.</summary>
	public static void Start(bool zombie = false, string dataPath = null)
	{
		if (firstValues == null)
		{
			foreach (Type type in StaticFields().Select(f => f.DeclaringType).Distinct())
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			}
			firstValues = StaticFields().ToDictionary(f => f, f => Copy(f.GetValue(null)));
		}
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> field in firstValues)
		{
			field.Key.SetValue(null, Copy(field.Value));
		}
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath ?? NewDataPath());
		SceneZero.Zombie = zombie;
		Host.Start();
	}

	/// <summary>Every weapon with the rounds of the zombie game, as the missions and pickups hand them out.</summary>
	public static void Arm()
	{
		PlayerScript._IsGotBat = PlayerScript._IsGotPistol = PlayerScript._IsGotRifle = PlayerScript._IsGotMachinGan = true;
		PlayerScript.currentBullets = 120;
		PlayerScript.currentBulletsRifle = 100;
		PlayerScript.currentBulletsMachineGan = 150;
	}

	public static string NewDataPath()
	{
		string path = Path.Combine(Path.GetTempPath(), "citygame-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	public static string Run(params string[] commands)
	{
		return string.Concat(commands.Select(Host.Execute));
	}

	public static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	public static PlayerScript Player
	{
		get { return Find("MainPlayer").GetComponent<PlayerScript>(); }
	}

	public static GameControllerScript Game
	{
		get { return Find("GameController").GetComponent<GameControllerScript>(); }
	}

	/// <summary>Runs frames until the condition holds, at most that many seconds of game time.</summary>
	public static bool RunUntil(Func<bool> condition, float seconds)
	{
		float end = Time.time + seconds;
		while (!condition() && Time.time < end)
		{
			EngineHost.Frame();
		}
		return condition();
	}
}
