// The commands a person types in place of touches and keys: click, press, release, drag, key, type, wait, waitfor, screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Commands
{
	const float FrameTime = 1f / 30f;

	public bool Quit;
	string m_WaitFor;

	// Runs one command line; returns the seconds to wait before the next.
	public float Run(string line)
	{
		line = line.Trim();
		m_WaitFor = null;
		if (line.Length == 0 || line.StartsWith("#"))
			return 0;
		string verb = line.Split(' ')[0];
		string rest = line.Substring(verb.Length).Trim();
		switch (verb) {
		case "click":
			Send(rest, "OnClick", null);
			break;
		case "press":
			Send(rest, "OnPress", true);
			break;
		case "release":
			Send(rest, "OnPress", false);
			break;
		case "drag":
			Drag(rest);
			break;
		case "key":
			Key(rest);
			break;
		case "type":
			Type(rest);
			break;
		case "wait":
			return float.Parse(rest, CultureInfo.InvariantCulture);
		case "waitfor":
			// waitfor PATH SECONDS: waits until an object is active at PATH, at most SECONDS.
			m_WaitFor = TakePath(ref rest);
			return float.Parse(rest, CultureInfo.InvariantCulture);
		case "screen":
			Console.Write(Screen());
			break;
		case "quit":
			Quit = true;
			break;
		default:
			if (!BattleCommands.Run(verb, rest))
				Console.WriteLine("? unknown command: " + line);
			break;
		}
		return 0;
	}

	// True once what waitfor waits for is there.
	public bool WaitOver()
	{
		return m_WaitFor != null && FindActive(m_WaitFor) != null;
	}

	void Send(string path, string message, object arg)
	{
		GameObject go = Find(TakePath(ref path));
		if (go == null)
			return;
		Console.WriteLine("> " + message + " " + PathOf(go));
		if (arg == null)
			go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}

	// drag PATH DX DY: a touch pressed on the object, moved DX, DY screen pixels and lifted, one frame each.
	void Drag(string rest)
	{
		GameObject go = Find(TakePath(ref rest));
		if (go == null)
			return;
		string[] d = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		Vector2 delta = new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
		Console.WriteLine("> drag " + PathOf(go) + " " + rest);
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		EngineHost.Step(FrameTime);
		go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		EngineHost.Step(FrameTime);
		go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	// key NAME: a tap of that key (a KeyCode name, e.g. Escape, the back key), seen by the next frame.
	void Key(string rest)
	{
		KeyCode key;
		if (!Enum.TryParse(rest, out key)) {
			Console.WriteLine("? no key " + rest);
			return;
		}
		Console.WriteLine("> key " + key);
		Input.TapKey(key);
	}

	void Type(string rest)
	{
		GameObject go = Find(TakePath(ref rest));
		if (go == null)
			return;
		UIInput input = go.GetComponent<UIInput>();
		if (input == null) {
			Console.WriteLine("? no input at " + PathOf(go));
			return;
		}
		Console.WriteLine("> type " + PathOf(go) + " \"" + rest + "\"");
		input.value = rest;
		input.Submit();
	}

	// A path is the first word, or a quoted text where names hold spaces.
	static string TakePath(ref string rest)
	{
		string path;
		if (rest.StartsWith("\"")) {
			int end = rest.IndexOf('"', 1);
			path = end < 0 ? rest.Substring(1) : rest.Substring(1, end - 1);
			rest = end < 0 ? "" : rest.Substring(end + 1).Trim();
		} else {
			int sp = rest.IndexOf(' ');
			path = sp < 0 ? rest : rest.Substring(0, sp);
			rest = sp < 0 ? "" : rest.Substring(sp + 1);
		}
		return path;
	}

	// The active object at that full path, else the first active one whose path ends with it.
	public static GameObject Find(string path)
	{
		GameObject found = FindActive(path);
		if (found == null)
			Console.WriteLine("? nothing active at " + path);
		return found;
	}

	static GameObject FindActive(string path)
	{
		GameObject found = null;
		foreach (GameObject root in EngineHost.RootObjects)
			Walk(root.transform, t => {
				string p = PathOf(t.gameObject);
				if (found == null && t.gameObject.activeInHierarchy && (p == path || p.EndsWith("/" + path)))
					found = t.gameObject;
			});
		return found;
	}

	static void Walk(Transform t, Action<Transform> visit)
	{
		visit(t);
		for (int i = 0; i < t.childCount; i++)
			Walk(t.GetChild(i), visit);
	}

	public static string PathOf(GameObject go)
	{
		string p = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			p = t.name + "/" + p;
		return p;
	}

	// The active objects that show something: labels, sprites, textures, inputs and buttons.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder("--- screen ---\n");
		foreach (GameObject root in EngineHost.RootObjects)
			Walk(root.transform, t => {
				GameObject go = t.gameObject;
				if (!go.activeInHierarchy)
					return;
				List<string> parts = new List<string>();
				UIInput input = go.GetComponent<UIInput>();
				if (input != null)
					parts.Add("input=\"" + input.value + "\"");
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && (input == null || label != input.label))
					parts.Add("label=\"" + label.text + "\"");
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
					parts.Add("sprite=" + sprite.spriteName);
				UITexture tex = go.GetComponent<UITexture>();
				if (tex != null && tex.mainTexture != null)
					parts.Add("texture=" + tex.mainTexture.name);
				if (IsButton(go))
					parts.Add("[button]");
				if (parts.Count > 0)
					sb.Append(PathOf(go)).Append("  ").Append(string.Join(" ", parts)).Append('\n');
			});
		return sb.Append("---\n").ToString();
	}

	static bool IsButton(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
			if (c != null && c.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
				return true;
		return false;
	}
}
