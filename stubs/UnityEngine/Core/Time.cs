/* Stand-in for UnityEngine.Time, Input and KeyCode (not the real engine). Time moves in frames of a fixed
   length set by the host (Engine.FrameLength), so runs repeat; Input is state that the host sets. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double frameTime;
		internal static bool inFixed;
		static float scale = 1f;

		/// <summary>
		/// Here time stays the frame's time even during fixed steps, whereas Unity returns the
		/// fixed-step time when this is read inside FixedUpdate.
		/// </summary>
		public static float time { get { return (float)frameTime; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : Engine.FrameLength * scale; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			frameTime = 0f;
			scale = 1f;
			frameCount = 0;
			fixedDeltaTime = 0.02f;
			inFixed = false;
		}
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		/// Host: press (down=true) or release a key; GetKeyDown/GetKeyUp are true during the next frame.
		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown && held.Add(key)) down.Add(key);
			if (!isDown && held.Remove(key)) up.Add(key);
		}

		public static void SetMouseButton(int button, bool isDown) { SetKey(KeyCode.Mouse0 + button, isDown); }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
}
