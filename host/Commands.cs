// The host's typed commands (README): tap, back, wait, show, prefs, kill, die, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Commands
{
	// Frames run after a tap or a back, so that what it started shows.
	const int SettleFrames = 3;

	// A fresh game: the engine and the game's statics reset, the scenes registered, scene 0 started.
	public static void Start()
	{
		Reset();
		Application.LoadLevel(0);
		Engine.Run(1f);
	}

	// As a new process: nothing loaded, no save, the game's statics as they start.
	public static void Reset()
	{
		Engine.Reset();
		Statics.Reset();
		Scenes.Register();
	}

	// Runs one command line; false when the host should stop.
	public static bool Run(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		float seconds;
		switch (w[0]) {
		case "":
			return true;
		case "quit":
			return false;
		case "tap":
			Tap(arg, output);
			return true;
		case "back":
			Input.SetKeyUp(KeyCode.Escape);
			Frames(SettleFrames);
			return true;
		case "wait":
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) break;
			Engine.Run(seconds);
			return true;
		case "show":
			foreach (GameObject root in Engine.Roots()) Show(root.transform, root.name, output);
			return true;
		case "prefs":
			foreach (string p in PlayerPrefs.All()) output.WriteLine(p);
			return true;
		case "kill":
			AI_TYPE type;
			if (!Enum.TryParse(arg, true, out type) || !Enum.IsDefined(typeof(AI_TYPE), type)) {
				output.WriteLine("no such AI_TYPE: " + arg + " (" + string.Join(", ", Enum.GetNames(typeof(AI_TYPE))) + ")");
				return true;
			}
			try { Battle.Kill(type); } catch (Exception e) { Error(e, line.Trim()); }
			Frames(SettleFrames);
			return true;
		case "die":
			try { Battle.Die(); } catch (Exception e) { Error(e, "die"); }
			Frames(SettleFrames);
			return true;
		}
		output.WriteLine("not a command: " + line.Trim() + " (tap NAME, back, wait S, show, prefs, kill TYPE, die, quit)");
		return true;
	}

	// As the engine reports an exception in a script: logged, and the game goes on.
	static void Error(Exception e, string where)
	{
		string msg = e.GetType().Name + ": " + e.Message + " (in " + where + ")\n" + e.StackTrace;
		Engine.Errors.Add(msg);
		Debug.Output.WriteLine(msg);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	// tap: the active object's onPress(true), onPress(false), then onClick, as a touch would call them.
	static void Tap(string name, TextWriter output)
	{
		GameObject go = Find(name);
		if (go == null) { output.WriteLine("no active object " + name); return; }
		if (Hidden(go.transform)) { output.WriteLine(name + " is hidden (alpha 0)"); return; }
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l == null || (l.onClick == null && l.onPress == null)) { output.WriteLine(name + " does nothing on a tap"); return; }
		try {
			UICamera.currentTouch = new UICamera.MouseOrTouch();	// NGUI's touch while it sends the events
			if (l.onPress != null) l.onPress(go, true);
			if (l.onPress != null) l.onPress(go, false);
			if (l.onClick != null) l.onClick(go);
		} catch (Exception e) {
			Error(e, "tap " + name);
		}
		Frames(SettleFrames);
	}

	// The active object whose path ends with name (a name or a/b/c path); a visible button first.
	public static GameObject Find(string name)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject root in Engine.Roots()) Collect(root.transform, root.name, "/" + name.Trim('/'), found);
		foreach (GameObject go in found)
			if (go.GetComponent<UIEventListener>() != null && !Hidden(go.transform)) return go;
		foreach (GameObject go in found)
			if (go.GetComponent<UIEventListener>() != null) return go;
		return found.Count > 0 ? found[0] : null;
	}

	static void Collect(Transform t, string path, string end, List<GameObject> found)
	{
		if (!t.gameObject.activeSelf) return;
		if (("/" + path).EndsWith(end, StringComparison.Ordinal)) found.Add(t.gameObject);
		foreach (Transform c in t) Collect(c, path + "/" + c.name, end, found);
	}

	// NGUI takes no touch on a widget faded out, with its containers.
	static bool Hidden(Transform t)
	{
		for (; t != null; t = t.parent) {
			foreach (UIWidget w in t.GetComponents<UIWidget>()) if (w.alpha <= 0) return true;
			UIPanel p = t.GetComponent<UIPanel>();
			if (p != null && p.alpha <= 0) return true;
		}
		return false;
	}

	// show: every active label's text and sprite's name that can be seen (enabled, not faded to 0), path first.
	static void Show(Transform t, string path, TextWriter output)
	{
		if (!t.gameObject.activeSelf) return;
		UIPanel panel = t.GetComponent<UIPanel>();
		if (panel != null && panel.alpha <= 0) return;
		foreach (UIWidget w in t.GetComponents<UIWidget>()) {
			if (w.alpha <= 0) return;
			if (!w.enabled) continue;
			if (w is UILabel && ((UILabel)w).text != "") output.WriteLine(path + ": " + ((UILabel)w).text.Replace("\n", "\\n"));
			if (w is UISprite && ((UISprite)w).spriteName != "") output.WriteLine(path + ": [" + ((UISprite)w).spriteName + "]");
		}
		foreach (Transform c in t) Show(c, path + "/" + c.name, output);
	}
}
