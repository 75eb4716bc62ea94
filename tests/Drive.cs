// Drives the game as the host's commands do (the engine is static: tests run one at a time).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Drive
{
	// Runs host commands, returns what they printed.
	public static string Run(params string[] lines)
	{
		StringWriter w = new StringWriter();
		foreach (string l in lines) Commands.Run(l, w);
		return w.ToString();
	}

	// `show` as a list of "path: text" lines.
	public static string Show()
	{
		return Run("show");
	}

	// A new game process with the given save (key, value pairs), Debug.Log silenced.
	public static void Fresh(params object[] save)
	{
		Commands.Reset();
		Debug.Output = TextWriter.Null;
		// The save comes as key, value pairs. An int goes through SetInt, anything else through
		// SetString as its ToString(). An odd count throws on the missing value.
		for (int i = 0; i < save.Length; i += 2) {
			if (save[i + 1] is int) PlayerPrefs.SetInt((string)save[i], (int)save[i + 1]);
			else PlayerPrefs.SetString((string)save[i], save[i + 1].ToString());
		}
	}

	// The main screen on this save (guide done, no sale pop-up unless the save asks for one); later pairs win.
	public static void Menu(params object[] save)
	{
		// Number labels are checked with "," grouping, as in "1,234", whatever the host culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// These defaults come first, so a caller's pair for the same key is written later and
		// wins.
		List<object> all = new List<object> { "menufirst", 0, "saleid", 1, "popsaleflag", 0 };
		all.AddRange(save);
		Fresh(all.ToArray());
		Application.LoadLevel(0);
		Engine.Run(1f);
	}

	public static MenuUIState State { get { return MenuBackController.instance.curstate; } }

	// The game quit and started again: a new process (statics, engine) on the same save, scene 0 up.
	public static void Restart()
	{
		List<object> save = new List<object>();
		// Each entry is "key=...". A key that reads null as a string is taken back as an int.
		foreach (string p in PlayerPrefs.All()) {
			string k = p.Substring(0, p.IndexOf('='));
			string s = PlayerPrefs.GetString(k, null);
			save.Add(k);
			save.Add(s != null ? (object)s : PlayerPrefs.GetInt(k));
		}
		Fresh(save.ToArray());
		Application.LoadLevel(0);
		Engine.Run(1f);
	}
}
