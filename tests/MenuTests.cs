using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Menu(params object[] save)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		object[] all = new object[save.Length + 6];
		all[0] = "menufirst"; all[1] = 0; all[2] = "saleid"; all[3] = 1; all[4] = "popsaleflag"; all[5] = 0;
		save.CopyTo(all, 6);
		Drive.Fresh(all);
		Application.LoadLevel(0);
		Engine.Run(1f);
	}
	static string St { get { return MenuBackController.instance.curstate + " [" + string.Join(",", MenuBackController.instance.prestate) + "]"; } }

	[Fact]
	public void Dump()
	{
		using (StreamWriter w = new StreamWriter("/tmp/scratch/back.txt")) {
			Menu("coin", 12345, "diamond", 500, "curlevel", 7);
			foreach (string[] path in new[] {
				new[]{"tap battlebtn"}, new[]{"tap battlebtn","tap btn2"}, new[]{"tap battlebtn","tap btn1"}, new[]{"tap battlebtn","tap btn1","tap level1/levelbtn"},
				new[]{"tap storebtn"}, new[]{"tap storebtn","tap upgradebtn"}, new[]{"tap storebtn","wait 1","tap item1"}, new[]{"tap uplineui/moneybtn"}, new[]{"tap uplineui/energybtn"},
				new[]{"tap challengebtn"}, new[]{"tap rewardbtn"}, new[]{"tap boxbtn"}, new[]{"tap settingbtn"}, new[]{"tap dailybtn"}, new[]{"tap junxianbtn"},
				new[]{"tap settingbtn","tap credits"}, new[]{"tap storebtn","tap piecebtn"},
			}) {
				w.WriteLine("=== " + string.Join(" | ", path));
				w.WriteLine(Drive.Run(path));
				w.WriteLine("open: " + St);
				for (int i = 0; i < 4 && MenuBackController.instance.curstate != MenuUIState.mainui; i++) {
					w.WriteLine(Drive.Run("back", "wait 1"));
					w.WriteLine("back: " + St);
				}
				string s = Drive.Show();
				foreach (string l in s.Split('\n')) if (!l.Contains("uplineui") && !l.Contains("mainui/")) w.WriteLine("  visible " + l);
				w.WriteLine(string.Join("\n", Engine.Errors)); Engine.Errors.Clear();
			}
			Drive.Run("back");
			w.WriteLine("quit: " + Engine.QuitRequested);
		}
	}
}
