/*
 * Stand-ins for UnityEngine's immediate-mode GUI: GUI, GUILayout, GUIStyle, GUIContent,
 * GUILayoutOption, GUITexture, GUIText and Gizmos (not the real library). Nothing is drawn or laid
 * out. The host presses a button by its label with GUI.Press(label): in the next OnGUI pass the
 * first Button, RepeatButton, Toggle or SelectionGrid entry with that label reports the press
 * (once); the engine calls GUI.EndPass() after the OnGUI pass, which forgets an unused press.
 */
using System;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; }
	}

	public class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		static string s_Pressed;

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static bool enabled = true;

		/// Host hook: the control with this label is pressed in the next OnGUI pass.
		public static void Press(string label) { s_Pressed = label; }

		/// Called by the engine after each OnGUI pass.
		internal static void EndPass() { s_Pressed = null; }

		/// True once for the pressed label.
		internal static bool Take(string label)
		{
			if (s_Pressed == null || s_Pressed != label || !enabled)
				return false;
			s_Pressed = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Take(text); }
		public static bool RepeatButton(Rect position, string text) { return Take(text); }
		public static bool Toggle(Rect position, bool value, string text) { return Take(text) ? !value : value; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Space(float pixels) { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Take(text); }
		public static bool RepeatButton(string text, params GUILayoutOption[] options) { return GUI.Take(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Take(text) ? !value : value; }
		/// The index of the pressed entry, else the current selection.
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++)
				if (GUI.Take(texts[i]))
					return i;
			return selected;
		}
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	/// A screen-space picture; pixelInset and the transform place it (not drawn here).
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	/// A screen-space text (not drawn here).
	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	/// Editor drawing aids: all no-ops.
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
