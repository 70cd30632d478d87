// The start program: does the host's part of the engine. It builds scene 0 (SceneZero), runs the
// frame loop and reads one command a line from standard input:
//   send <object> <method> [int|bool]   a button press: SendMessage to the named object
//   stick <joystick> <x> <y>            hold a joystick;  release <joystick>  lets it go
//   wait <seconds>                      run frames for that much game time
//   talk <n>                            start dialogue TalkingN as a mission script would
//   helicopter                          a helicopter shot at the player (TakeBulletFromHelicopter)
//   pause <bool>                        OnApplicationPause to every script
//   show                                the screen as text;  quit  Application.Quit
// Option --zombie builds the zombie variant of the scene.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		SceneZero.Zombie = Array.IndexOf(args, "--zombie") >= 0;
		Host.Start();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string output = Host.Execute(line);
			if (output.Length > 0)
			{
				Console.Write(output);
			}
		}
		return 0;
	}
}
