// Typed commands, one a line, as a player's finger and eyes would give them:
//   walk X Y                 the finger down for one frame on the screen point that shows world point X,Y, then up
//   wait SECONDS             frames run for that long
//   press OBJECT METHOD [ARG] what a UI button bound to that handler does (see Press); OBJECT#N is the N-th row of that name
//   type OBJECT TEXT         the text typed into the input field OBJECT
//   show                     every active Text as "name: text"
//   quit
// Blank lines and lines starting with # are skipped.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Runs one command; false on quit.</summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0])
		{
			case "walk":
				if (w.Length < 3) break;
				Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(Number(w[1]), Number(w[2]), 0f));
				EngineHost.SetMouse(true, screen);
				EngineHost.Frame();
				EngineHost.SetMouse(false, screen);
				return true;
			case "wait":
				if (w.Length < 2) break;
				EngineHost.RunSeconds(Number(w[1]));
				return true;
			case "press":
				if (w.Length < 3) break;
				Press(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, output);
				return true;
			case "type":
				if (w.Length < 2) break;
				InputField field = GameObject.Find(w[1])?.GetComponent<InputField>();
				if (field == null) output.WriteLine("error: no active input field " + w[1]);
				else field.text = string.Join(" ", w.Skip(2));
				return true;
			case "show":
				foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
					output.WriteLine(t.name + ": " + t.text.Replace("\n", "\\n"));
				return true;
			case "quit":
				return false;
		}
		output.WriteLine("error: can't read '" + line.Trim() + "'");
		return true;
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>A tap on the active object of that name: a Toggle flips first, then the public method of that name
	/// runs on one of the object's components, else on its nearest ancestor that has it. A button that is not
	/// interactable does nothing.</summary>
	static void Press(string objectName, string method, string arg, TextWriter output)
	{
		// NAME#N is the N-th (from 0) active object of that name, for rows made from one prefab
		string[] part = objectName.Split('#');
		GameObject go = part.Length < 2 ? GameObject.Find(objectName) : UnityEngine.Object.FindObjectsOfType<Transform>()
			.Select(t => t.gameObject).Where(g => g.name == part[0]).ElementAtOrDefault(int.Parse(part[1]));
		if (go == null)
		{
			output.WriteLine("error: no active object " + objectName);
			return;
		}
		Selectable button = go.GetComponent<Selectable>();
		if (button != null && !button.interactable)
		{
			output.WriteLine("error: " + objectName + " can't be pressed now");
			return;
		}
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null) toggle.isOn = !toggle.isOn;
		bool isInt = int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number);
		Type[] want = arg == null ? Type.EmptyTypes : new[] { isInt ? typeof(int) : typeof(string) };
		for (Transform t = go.transform; t != null; t = t.parent)
			foreach (MonoBehaviour c in t.gameObject.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == t.gameObject))
			{
				// an int argument when the text reads as one; a string parameter takes the text as it is
				MethodInfo m = c.GetType().GetMethod(method, want) ?? (isInt ? c.GetType().GetMethod(method, new[] { typeof(string) }) : null);
				if (m == null) continue;
				object[] args = arg == null ? new object[0] : m.GetParameters()[0].ParameterType == typeof(int) ? new object[] { number } : new object[] { arg };
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
				return;
			}
		output.WriteLine("error: no method " + method + " on " + objectName + " or above it");
	}
}
