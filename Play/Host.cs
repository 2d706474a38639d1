// The console host: it plays the engine's part for the game. It registers the scenes and the level
// definitions, loads the menu, then reads one command a line and hands it to the engine stand-in.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Start()
	{
		// Sets invariant culture on this and every new thread, so float.Parse in Run reads "wait
		// 0.5" the same on any machine and numbers print with a dot.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		World.LoadScene("menuScene");
		World.Step(World.FrameLength);
	}

	public static void Main()
	{
		Start();
		// The loop stops when Application.Quit has set World.quit, when input ends, or on a line
		// that is "quit" apart from surrounding blanks.
		string line;
		while (!World.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
	}

	public static void Run(string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so "  send  hud
		// Pause " gives three words.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Only ArgumentException and FormatException are printed, among them those that Active and
		// Show throw and bad numbers or key names; any other exception leaves Run and ends Main.
		try
		{
			// A known command with the wrong word count fails its when-guard and reaches default,
			// so "wait" alone prints unknown command.
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": return;
				case "send" when w.Length == 3 || w.Length == 4: Send(w[1], w[2], w.Length == 4 ? w[3] : null); return;
				case "enter" when w.Length == 3: World.BeginContact(Active(w[1]), Active(w[2])); return;
				case "exit" when w.Length == 3:
					if (!World.EndContact(Active(w[1]), Active(w[2]))) Console.WriteLine(w[1] + " and " + w[2] + " are not in contact");
					return;
				case "wait" when w.Length == 2: World.Step(float.Parse(w[1])); return;
				case "key" when w.Length == 2: World.Press(Enum.Parse<KeyCode>(w[1])); return;
				case "axis" when w.Length == 3: World.SetAxis(w[1], float.Parse(w[2])); return;
				case "show" when w.Length == 1: ShowAll(); return;
				case "show" when w.Length == 2: Show(w[1]); return;
				default: Console.WriteLine("unknown command: " + line.Trim()); return;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException)
		{
			Console.WriteLine(e.Message);
		}
	}

	static GameObject Active(string name)
	{
		return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
	}

	// A button that is not interactable takes no click, and an object with colliders no collision while none is
	// enabled.
	static void Send(string name, string method, string arg)
	{
		GameObject target = Active(name);
		Button button = target.GetComponent<Button>();
		Collider[] colliders = target.GetComponents<Collider>();
		// The checks run in order: a non-interactable button wins first. The collider test applies
		// only to OnCollision messages and only when the object has at least one collider. Last, a
		// result of 0 from World.SendMessage is reported as no receiver.
		if (button != null && !button.interactable) Console.WriteLine(name + " is not interactable");
		else if (method.StartsWith("OnCollision") && colliders.Length > 0 && !colliders.Any(c => c.enabled)) Console.WriteLine(name + " has no enabled collider");
		else if (World.SendMessage(target, method, arg) == 0) Console.WriteLine("no component of " + name + " has " + method);
	}

	static void ShowAll()
	{
		// Starts from the parentless objects; ShowActive drops an inactive root together with its
		// whole subtree.
		foreach (GameObject root in World.Objects.Where(g => g.transform.parent == null)) ShowActive(root.transform, "");
	}

	static void ShowActive(Transform t, string indent)
	{
		// activeSelf is enough here because the recursion never enters an inactive parent, so each
		// printed object is active in the hierarchy.
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text>();
		Console.WriteLine(indent + t.name + (text != null ? " \"" + text.text + "\"" : ""));
		for (int i = 0; i < t.childCount; i++) ShowActive(t.GetChild(i), indent + "  ");
	}

	static void Show(string name)
	{
		// Unlike Active, this searches World.Objects with inactive objects included, and it takes
		// the first of several objects with the same name, such as the two BuyBtn objects.
		GameObject go = World.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);
		Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", tag " + go.tag + ", position " + go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
		{
			string state = c is Behaviour b ? (b.enabled ? " (enabled)" : " (disabled)") : "";
			// Type.GetFields() lists public fields, static ones included, and each value goes
			// through Format.
			Console.WriteLine("  " + c.GetType().Name + state + ": " + string.Join(", ", c.GetType().GetFields().Select(f => f.Name + " = " + Format(f.GetValue(c)))));
		}
	}

	static string Format(object value)
	{
		// Strings are matched before IEnumerable, which string also is, so they print quoted
		// rather than as a list of characters.
		if (value is string s) return "\"" + s + "\"";
		// Engine objects print by name and are tested with their own truth conversion instead of a
		// null check.
		if (value is UnityEngine.Object o) return o ? o.name : "null";
		// Collections print recursively, so an enemies array prints as "[enemy0, enemy1]".
		if (value is IEnumerable items) return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
