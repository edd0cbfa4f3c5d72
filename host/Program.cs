// The engine's part: loads Home, then takes one command a line on standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Registers the scene builders and loads Home before the first command. The loop ends on quit,
	/// at end of input, or when the engine requests a quit. A failing command, such as one with too
	/// few words or a number that does not parse, prints its message after "! " and the loop goes
	/// on.
	/// </summary>
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load("Home");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			try
			{
				Console.WriteLine(Run(line));
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
		}
	}

	/// <summary>
	/// Holds the value of Engine.Loads at the last load whose first frame was run. While it differs
	/// from Engine.Loads, a loaded scene has not yet been stepped.
	/// </summary>
	static int framedLoads;

	/// <summary>Carries out one command and says what it did. A scene just loaded runs its first
	/// frame before any command but set, which may still change it as the inspector would.</summary>
	public static string Run(string line)
	{
		// Splits on spaces and drops empty entries, so repeated spaces do no harm; a blank line
		// returns an empty string.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// set is exempt so it can change fields before a new scene's first frame. The next other
		// command runs that frame once and records the load.
		if (w[0] != "set" && framedLoads != Engine.Loads)
		{
			framedLoads = Engine.Loads;
			Engine.Step();
		}
		switch (w[0])
		{
			case "tap":
				// Words after the method name are joined back with single spaces into one
				// argument, so "tap A M x y" passes "x y". One frame then runs so the tap takes
				// effect.
				Tap(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
				Engine.Step();
				return "> tapped " + w[1] + "." + w[2];
			case "wait":
				Engine.Run(Number(w[1]));
				return "> waited " + w[1] + " s";
			case "press":
				Input.Press(w[1]);
				return "> " + w[1] + " held";
			case "release":
				Input.Release(w[1]);
				return "> " + w[1] + " released";
			case "axis":
				Input.SetAxis(w[1], Number(w[2]));
				return "> " + w[1] + " = " + w[2];
			case "touch":
				if (w[1] == "none") Input.ClearTouches();
				else
				{
					// Each touch takes three words: x, y and phase, so "touch 10 20 began" makes
					// one touch. The division by 3 drops a trailing partial group, and the phase
					// name is matched ignoring case.
					Touch[] touches = new Touch[(w.Length - 1) / 3];
					for (int i = 0; i < touches.Length; i++)
					{
						touches[i] = new Touch { position = new Vector2(Number(w[3 * i + 1]), Number(w[3 * i + 2])), phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[3 * i + 3], true) };
					}
					Input.SetTouches(touches);
				}
				return "> touch " + string.Join(" ", w, 1, w.Length - 1);
			case "set":
				Set(w[1], w[2], w[3]);
				return "> " + w[1] + "." + w[2] + " = " + w[3];
			case "show":
				return Show(w.Length > 1 ? w[1] : null);
			case "prefs":
				List<string> prefs = new List<string>();
				foreach (KeyValuePair<string, object> p in PlayerPrefs.All)
				{
					prefs.Add(p.Key + " = " + p.Value);
				}
				return string.Join(Environment.NewLine, prefs);
			default:
				return "! unknown command: " + w[0];
		}
	}

	/// <summary>
	/// Invariant culture reads a decimal point the same way whatever the machine's locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The active object of that name, else an inactive one.</summary>
	public static GameObject Find(string name, bool activeOnly)
	{
		GameObject inactive = null;
		// Searches every GameObject, inactive ones included, and returns at once on the first
		// active match. With no active match it returns the last inactive one it met, or throws
		// when activeOnly is set.
		foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			if (go.name != name) continue;
			if (go.activeInHierarchy) return go;
			inactive = go;
		}
		if (inactive == null || activeOnly) throw new Exception("no " + (activeOnly ? "active " : "") + "object named " + name);
		return inactive;
	}

	/// <summary>A button press: the public method on a component of the active object.</summary>
	public static void Tap(string objectName, string methodName, string arg)
	{
		GameObject go = Find(objectName, true);
		// The first component with a public instance method of that name is used; later components
		// are not tried.
		foreach (Component c in go.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type t = ps[0].ParameterType;
				// For a Dropdown parameter, the tapped object's own Dropdown gets the argument as
				// its integer value and is then passed in, so "tap X M 2" selects entry 2.
				if (t == typeof(Dropdown))
				{
					Dropdown d = go.GetComponent<Dropdown>();
					d.value = int.Parse(arg);
					values[0] = d;
				}
				else
				{
					// Any other single parameter gets the argument as text, or converted with
					// invariant culture; a method with no parameters gets an empty array.
					values[0] = t == typeof(string) ? arg : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
				}
			}
			m.Invoke(c, values);
			return;
		}
		throw new Exception(objectName + " has no public method " + methodName);
	}

	/// <summary>Sets a public field as the inspector would.</summary>
	public static void Set(string objectName, string fieldName, string value)
	{
		// Inactive objects are accepted here, unlike in tap, so fields on hidden panels can be set
		// too.
		GameObject go = Find(objectName, false);
		foreach (Component c in go.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
			if (f == null) continue;
			// Strings are stored as given. Other field types go through Convert.ChangeType, and a
			// value that cannot convert throws, which Main reports.
			f.SetValue(c, f.FieldType == typeof(string) ? value : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		throw new Exception(objectName + " has no public field " + fieldName);
	}

	/// <summary>The active objects under one object, or the whole scene, with what they show.</summary>
	public static string Show(string objectName)
	{
		List<string> lines = new List<string> { "Scene: " + Engine.CurrentScene };
		if (objectName != null) Describe(Find(objectName, true).transform, 0, lines);
		else
		{
			foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			{
				// Without a name, only active root objects start a description, and Describe then
				// walks their active children.
				if (go.transform.parent == null && go.activeInHierarchy) Describe(go.transform, 0, lines);
			}
		}
		return string.Join(Environment.NewLine, lines);
	}

	static void Describe(Transform t, int depth, List<string> lines)
	{
		string line = new string(' ', depth * 2) + t.name;
		// The else-if chain gives each component at most one tag, the first test it passes. An
		// Image with a sprite shows the sprite's name; one without a sprite shows [grey] only when
		// its red channel is below 0.5.
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Text) line += " \"" + ((Text)c).text + "\"";
			else if (c is Image && ((Image)c).sprite != null) line += " [image " + ((Image)c).sprite.name + "]";
			else if (c is Image && ((Image)c).color.r < 0.5f) line += " [grey]";
			else if (c is Button) line += ((Button)c).interactable ? " [button]" : " [button, greyed]";
			else if (c is Slider) line += " [slider " + ((Slider)c).value + "]";
			else if (c is Dropdown) line += " [dropdown " + ((Dropdown)c).value + "]";
			else if (c is AudioSource) line += ((AudioSource)c).enabled ? " [sound on]" : " [sound off]";
			else if (c is Camera && !((Camera)c).enabled) line += " [camera off]";
			else if (c is Collider && !((Collider)c).isTrigger) line += " at " + t.position;
			else if (c is Animation && ((Animation)c).playing != null) line += " (" + ((Animation)c).playing + ")";
			else if (c is RectTransform && t.name.EndsWith("(Clone)")) line += " in slot " + ((RectTransform)c).anchoredPosition;
		}
		lines.Add(line);
		for (int i = 0; i < t.childCount; i++)
		{
			// The check is activeSelf because the parent is already being shown. An inactive child
			// and everything under it are left out.
			if (t.GetChild(i).gameObject.activeSelf) Describe(t.GetChild(i), depth + 1, lines);
		}
	}
}
