/*
 * The host program: starts the game as the Unity player would (scene 0, or --scene N) and plays the
 * commands typed on standard input, one a line, until `quit` or the end of input; then the game gets
 * OnApplicationQuit and PlayerPrefs are saved. Options: --scene N, --seed N, --platform NAME.
 */
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int scene = 0;
		int seed = 0;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--scene":
					scene = int.Parse(args[i + 1]);
					break;
				case "--seed":
					seed = int.Parse(args[i + 1]);
					break;
				case "--platform":
					Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true);
					break;
				default:
					Console.Error.WriteLine("usage: host [--scene N] [--seed N] [--platform NAME] < commands");
					return 2;
			}
		}
		Engine.FrameLength = 1f / 60f;
		UnityEngine.Random.InitState(seed);
		HostGame.Register();
		HostGame.Start(scene);

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string result = HostGame.Run(line);
			if (result.Length > 0)
			{
				Console.WriteLine(result);
			}
		}
		Engine.Quit();
		return 0;
	}
}
