/*
 * Keeps the list of saved games and writes it to, or reads it from, savedGamesgta1.gd in the
 * persistent data folder (as JSON; BinaryFormatter is gone from this runtime).
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class SaveLoad {

	public static List<Character> savedGames = new List<Character>();

	static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	static string FilePath () {
		return Application.persistentDataPath + "/savedGamesgta1.gd";
	}

	public static void Save () {
		File.WriteAllText (FilePath (), JsonSerializer.Serialize (savedGames, options));
	}

	// Without a file the list stays as it is.
	public static void Load () {
		if (File.Exists (FilePath ())) {
			savedGames = JsonSerializer.Deserialize<List<Character>> (File.ReadAllText (FilePath ()), options);
		}
	}
}
