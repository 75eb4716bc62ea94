// Job 1: the way back to the menu goes through scene 1 (MidLoading): the loading screen with a tip and its percent,
// then the screen that MenuUIController.beginshow asks for.
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuStartTests
{
	static string Load(BeginShow show, params object[] save)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Drive.Fresh(save);
		MenuUIController.beginshow = show;
		MidLoading.loadlevel = (int)LOADLEVEL.HOME;
		Application.LoadLevel(1);
		Engine.Run(1f);
		return Drive.Show();
	}

	[Fact]
	public void Dump()
	{
		using (StreamWriter w = new StreamWriter("/tmp/scratch/start.txt")) {
			foreach (BeginShow b in System.Enum.GetValues(typeof(BeginShow))) {
				w.WriteLine("=== " + b);
				w.WriteLine(Load(b, "menufirst", 0, "saleid", 1, "nextlevel", 7, "curlevel", 7, "biglevel1", 1000000, "energy", 2));
				w.WriteLine("--- after 3");
				Drive.Run("wait 3");
				w.WriteLine(Drive.Show());
				w.WriteLine(MenuBackController.instance.curstate + " " + string.Join(",", MenuBackController.instance.prestate));
				w.WriteLine(string.Join("\n", Engine.Errors));
			}
		}
	}
}
