/* Stand-in for UnityEngine.Application, AsyncOperation and RuntimePlatform (not the real engine).
   Scenes are built by code the host registers (Engine.RegisterScene); loads happen at the end of the frame. */
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return Engine.LevelCount; } }
		public static string persistentDataPath { get { return Environment.CurrentDirectory; } }

		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoad(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(Engine.SceneIndex(name)); }

		public static void Quit() { Engine.QuitRequested = true; }

		public static void OpenURL(string url) { Console.WriteLine("[Application] open " + url); }
	}

	/// A pending scene load: done (progress 1) at the end of the frame that loads the scene.
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		internal int level;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0.9f; } }
		public bool allowSceneActivation { get; set; } = true;
		internal override bool KeepWaiting { get { return !done; } }
	}
}
