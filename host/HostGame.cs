/*
 * HostGame: the host's part of the Unity player. Register() gives the engine stand-in a builder for
 * every scene (0 home, 1 level menu, 2..11 the races) and the prefabs src/ loads; Start(scene) loads
 * the first scene; Run(command) plays one typed command (frames, input, show) on the frame loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class HostGame
{
	static GameObject pressed;

	public static void Register()
	{
		Engine.RegisterScene(0, "Home", HomeScene.Build);
		Engine.RegisterScene(1, "LevelMenu", LevelMenuScene.Build);
		for (int i = 2; i <= 11; i++)
		{
			Engine.RegisterScene(i, "Level" + (i - 1), RaceScene.Build);
		}
		MenuPrefabs.RegisterPrefabs();
		RacePrefabs.RegisterPrefabs();
	}

	/// <summary>
	/// Loads the scene and runs its first frame (Start, the first Update), as the player opens it.
	/// </summary>
	public static void Start(int scene)
	{
		Engine.LoadScene(scene);
		Engine.Step();
	}

	/// <summary>
	/// Runs one command; returns what `show` prints, or a complaint, else "".
	/// </summary>
	public static string Run(string command)
	{
		string line = command.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return "";
		}
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string verb = words[0].ToLowerInvariant();
		string rest = line.Substring(words[0].Length).Trim();
		try
		{
			switch (verb)
			{
				case "frames":
					Engine.RunFrames((int)Number(rest));
					return "";
				case "wait":
					Engine.RunSeconds(Number(rest));
					return "";
				case "click":
					return Click(rest);
				case "press":
					return Press(words);
				case "move":
					// A finger drags across frames: the pointer glides there over ten frames.
					Vector3 from = Input.mousePosition;
					Vector3 to = new Vector3(Number(Word(words, 1)), Number(Word(words, 2)), 0f);
					for (int i = 1; i <= 10; i++)
					{
						Input.SetMousePosition(Vector3.Lerp(from, to, i / 10f));
						Engine.Step();
					}
					return "";
				case "release":
					Input.SetMouseButton(0, false);
					if (pressed != null)
					{
						pressed.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
					}
					pressed = null;
					Engine.Step();
					return "";
				case "key":
					KeyCode key;
					string state = Word(words, 2).ToLowerInvariant();
					if (!Enum.TryParse(Word(words, 1), true, out key) || (state != "down" && state != "up"))
					{
						throw new BadCommand();
					}
					Input.SetKey(key, state == "down");
					Engine.Step();
					return "";
				case "slide":
					return Slide(words);
				case "type":
					return Type(Word(words, 1), rest.Substring(words[1].Length).Trim());
				case "gui":
					GUI.Press(rest);
					Frame();
					return "";
				case "show":
					return Show();
				case "quit":
					Engine.QuitRequested = true;
					return "";
				default:
					return "unknown command " + words[0] + " (frames, wait, click, press, move, release, key, slide, type, gui, show, quit)";
			}
		}
		catch (BadCommand)
		{
			return "bad command: " + line;
		}
		catch (Exception e)
		{
			// The game's own exceptions are logged and play goes on, as in the Unity player.
			Console.WriteLine(e.ToString());
			return "";
		}
	}

	class BadCommand : Exception
	{
	}

	static string Word(string[] words, int i)
	{
		if (i >= words.Length)
		{
			throw new BadCommand();
		}
		return words[i];
	}

	static float Number(string text)
	{
		float value;
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			throw new BadCommand();
		}
		return value;
	}

	/// <summary>
	/// The first active scene object with that name, or with that path ("Parent/Child").
	/// </summary>
	public static GameObject FindActive(string name)
	{
		string[] path = name.Split('/');
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy || go.name != path[path.Length - 1])
			{
				continue;
			}
			Transform t = go.transform.parent;
			int i = path.Length - 2;
			while (i >= 0 && t != null && t.name == path[i])
			{
				t = t.parent;
				i--;
			}
			if (i < 0)
			{
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// One frame; when it loads a scene, the new scene's first frame (Start, the first Update) too,
	/// as the player sees it open.
	/// </summary>
	static void Frame()
	{
		Camera before = Camera.main;
		Engine.Step();
		if (Camera.main != before)
		{
			Engine.Step();
		}
	}

	static string Click(string name)
	{
		GameObject go = FindActive(name);
		if (go == null)
		{
			return "no active object " + name;
		}
		bool clicked = UIButton.Click(go);
		Frame();
		return clicked ? "" : name + " is disabled";
	}

	/// <summary>
	/// Left button down at a screen pixel; OnMouseDown goes to the 2D collider under it.
	/// </summary>
	static string Press(string[] words)
	{
		Vector3 screen = new Vector3(Number(Word(words, 1)), Number(Word(words, 2)), 0f);
		Input.SetMousePosition(screen);
		Input.SetMouseButton(0, true);
		pressed = null;
		Camera cam = Camera.main;
		if (cam != null)
		{
			Vector3 world = cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, -cam.transform.position.z));
			foreach (GameObject go in Engine.SceneObjects())
			{
				Collider2D col = go.activeInHierarchy ? go.GetComponent<Collider2D>() : null;
				if (col != null && col.enabled && col.OverlapPoint(new Vector2(world.x, world.y)))
				{
					pressed = go;
					go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
		}
		Engine.Step();
		return "";
	}

	static string Slide(string[] words)
	{
		GameObject go = FindActive(Word(words, 1));
		UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
		if (slider == null)
		{
			return "no active slider " + words[1];
		}
		slider.value = Number(Word(words, 2));
		Engine.Step();
		return "";
	}

	/// <summary>
	/// The player typing into an input field: the field's label takes the text.
	/// </summary>
	static string Type(string name, string text)
	{
		GameObject go = FindActive(name);
		UILabel label = go != null ? go.GetComponent<UILabel>() : null;
		if (label == null)
		{
			return "no active label " + name;
		}
		label.text = text;
		Engine.Step();
		return "";
	}

	/// <summary>
	/// What the screen shows: scene, labels, buttons (with the sprite when it is not the button's
	/// own), and the player, lives, level, rank and sugars.
	/// </summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("scene: " + Application.loadedLevel + " " + Application.loadedLevelName + "\n");
		List<UILabel> labels = new List<UILabel>();
		List<string> buttons = new List<string>();
		List<string> disabled = new List<string>();
		Dictionary<string, int> names = new Dictionary<string, int>();
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy)
			{
				continue;
			}
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
			{
				labels.Add(label);
				names[go.name] = names.ContainsKey(go.name) ? names[go.name] + 1 : 1;
			}
			UIButton button = go.GetComponent<UIButton>();
			if (button != null)
			{
				UISprite sprite = go.GetComponent<UISprite>();
				string entry = go.name;
				if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) && sprite.spriteName != go.name)
				{
					entry += " (" + sprite.spriteName + ")";
				}
				(button.isEnabled ? buttons : disabled).Add(entry);
			}
		}
		foreach (UILabel label in labels)
		{
			// A name shared by several labels (a caption on each grid button) gets its parent's name.
			string name = label.name;
			if (names[name] > 1 && label.transform.parent != null)
			{
				name = label.transform.parent.name + "/" + name;
			}
			sb.Append(name + ": " + (label.text ?? "").Replace("\n", " ") + "\n");
		}
		sb.Append("buttons: " + string.Join(", ", buttons) + "\n");
		if (disabled.Count > 0)
		{
			sb.Append("disabled: " + string.Join(", ", disabled) + "\n");
		}
		Level level = LevelManager.Instance.CurrentLevel;
		GameObject player = GameObject.FindWithTag(GameConstants.PLAYER_OBJ_TAG);
		if (player != null)
		{
			Vector3 p = player.transform.position;
			Rigidbody2D body = player.GetComponent<Rigidbody2D>();
			float speed = body != null ? body.velocity.magnitude : 0f;
			float energy = level.Energy != null ? level.Energy.GetEnergyValue() : 0f;
			sb.Append(string.Format(CultureInfo.InvariantCulture, "player: x={0:0.00} y={1:0.00} speed={2:0.00} energy={3:0.0}\n", p.x, p.y, speed, energy));
		}
		sb.Append("lives: " + LivesController.Instance.LivesNumber + "\n");
		sb.Append("level: " + level.LevelNumber + "\n");
		if (RaceManager.Instance != null)
		{
			sb.Append("rank: " + RaceManager.Instance.PlayerCurrentPosition + "\n");
		}
		int levelSugars = level.Sugars != null ? level.Sugars.Count : 0;
		sb.Append("sugars: " + levelSugars + " (bank " + PlayerPrefs.GetInt("TotalSugars") + ")");
		return sb.ToString();
	}
}
