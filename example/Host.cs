/*
 * Drives the game from text commands. Start resets the engine, fills the scene table and loads the
 * menu, and each later line given to Do becomes a click, key change, frame wait, field write or
 * object listing. Scenes registers every button through Button into one shared table, and Click
 * looks each button up there by name. Set and Show reach the live scene through GameObject.Find
 * and Engine.Objects, so they see only objects that are in the scene.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The commands a player types: click, hold, release, press, wait, set, show. "#" starts a comment.
public static class Host {
	/// <summary>
	/// Filled by Scenes through Button. Only Start empties it, so Click must skip entries whose
	/// object is no longer active in the hierarchy.
	/// </summary>
	static readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();

	// Fills the scene table (0 the menu, 1 to 4 the stages, 5 the loading screen) and loads scene 0.
	public static void Start() {
		Engine.Reset();
		// This must come before Load(0), because building the menu registers its buttons here;
		// clearing afterwards would leave nothing to click.
		buttons.Clear();
		Engine.scenes[0] = Scenes.Menu;
		for (int i = 1; i <= 4; i++) {
			// Each pass gets its own copy; otherwise the lambdas would share i and all call
			// Stage(5), its value after the loop.
			int stage = i;
			Engine.scenes[stage] = () => Scenes.Stage(stage);
		}
		Engine.scenes[5] = Scenes.Loading;
		Engine.Load(0);
	}

	// What the button's OnClick does.
	public static void Button(GameObject button, Action onClick) {
		buttons[button] = onClick;
	}

	public static void Do(string line) {
		// Everything from the first # on is dropped, so "wait 5 # settle" runs as "wait 5", and a
		// comment-only line yields no words and returns early.
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Console.WriteLine("> " + string.Join(" ", w));
		// Missing words, unparsable numbers or key names, and lookups that find nothing all throw,
		// and each becomes one "bad command" line.
		try {
			switch (w[0]) {
			case "click": Click(w[1]); break;
			case "hold": foreach (string key in w.Skip(1)) Input.Hold(Key(key)); break;
			case "release": foreach (string key in w.Skip(1)) Input.Release(Key(key)); break;
			case "press": KeyCode k = Key(w[1]); Input.Hold(k); Engine.Frame(); Input.Release(k); break;
			case "wait": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
			// Words after the field name are rejoined with single spaces, so a string value may
			// contain spaces.
			case "set": Set(w[1], w[2], w[3], string.Join(" ", w.Skip(4))); break;
			case "show": Show(w.Length > 1 ? w[1] : ""); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		} catch (Exception) {
			Console.WriteLine("bad command: " + string.Join(" ", w));
		}
	}

	static KeyCode Key(string name) {
		return (KeyCode)Enum.Parse(typeof(KeyCode), name);
	}

	static void Click(string name) {
		foreach (KeyValuePair<GameObject, Action> button in buttons)
			if (button.Key.name == name && button.Key.activeInHierarchy) {
				Engine.Frame(button.Value);
				return;
			}
		Console.WriteLine("no button " + name + " to click");
	}

	// What Unity's inspector does to a public field.
	static void Set(string objectName, string componentName, string fieldName, string value) {
		Type type = typeof(PlayerControl).Assembly.GetType(componentName)
			?? typeof(GameObject).Assembly.GetType("UnityEngine." + componentName)
			?? typeof(GameObject).Assembly.GetType("UnityEngine.UI." + componentName);
		object component = typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(GameObject.Find(objectName), null);
		FieldInfo field = type.GetField(fieldName);
		// Enums are parsed by member name. Other types go through Convert with the invariant
		// culture, so "0.5" means one half under any locale.
		field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value)
			: Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
	}

	// Stands in for the renderer: each active object, or those whose name starts with prefix.
	static void Show(string prefix) {
		foreach (GameObject g in Engine.Objects) {
			if (!g.activeInHierarchy || !g.name.StartsWith(prefix)) continue;
			Vector3 p = g.transform.position;
			// Player1 at (-10, 0.8) prints as "Player1 [Player1] (-10.00, 0.80)".
			string line = string.Format(CultureInfo.InvariantCulture, "{0} [{1}] ({2:0.00}, {3:0.00})", g.name, g.tag, p.x, p.y);
			Text text = g.GetComponent<Text>();
			if (text != null) line += " text=\"" + text.text + "\"";
			Image image = g.GetComponent<Image>();
			if (image != null) line += string.Format(CultureInfo.InvariantCulture, " fill={0:0.00} sprite={1}", image.fillAmount, image.sprite == null ? "none" : image.sprite.name);
			Console.WriteLine(line);
		}
	}
}
