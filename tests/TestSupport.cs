/*
 * What every test shares: one PlayerPrefs file of its own for the test run, no parallel runs (the
 * engine stand-in and the game's singletons are static), and a fresh start for each test.
 */
using System;
using System.IO;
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
		LivesController.Instance.LoadFromPersistance();
		UnityEngine.Random.InitState(1);
	}
}
