/*
 * What every test shares: one PlayerPrefs file of its own for the test run, no parallel runs (the
 * engine stand-in and the game's singletons are static), and a fresh start for each test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSupport
{
	[ModuleInitializer]
	internal static void UseOwnPrefsFile()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE",
			Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
	}

	/// <summary>
	/// No objects, no stored preferences, full lives, a fixed seed.
	/// </summary>
	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		SettingsAppliedValues.LoadValueFromPersistance();
		// As at a new start of the program: the level is read again from PlayerPrefs when next asked for.
		typeof(LevelManager).GetField("currentLevel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(LevelManager.Instance, null);
		LivesController.Instance.LoadFromPersistance();
		// The music starts in a menu, as the program does.
		typeof(MainFMODLoader).GetField("inMenu", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		// The menus of earlier tests subscribed to these static events and never unsubscribe.
		foreach (string name in new string[] { "FBInviteEvent", "FBCancelInviteEvent" })
		{
			typeof(FBManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		UnityEngine.Random.InitState(1);
	}

	static bool registered;

	/// <summary>
	/// A fresh start, then the host's scenes and prefabs, then the scene opened as the player opens it.
	/// Commands go through HostGame.Run as if typed.
	/// </summary>
	public static void StartHost(int scene)
	{
		Fresh();
		if (!registered)
		{
			HostGame.Register();
			registered = true;
		}
		HostGame.Start(scene);
	}

	/// <summary>
	/// Runs the commands and returns everything printed meanwhile (the game's log and `show`).
	/// </summary>
	public static string Play(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
			{
				Console.WriteLine(HostGame.Run(command));
			}
		});
	}

	/// <summary>
	/// Everything printed while run runs.
	/// </summary>
	public static string Capture(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
