// The game's hint popup: a short message for a hitinfoid, closing itself.
using UnityEngine;

public class hitinfoUI : MonoBehaviour {

	public UILabel infolabel;
	public Animation scaleanima;

	private GameObject objui;
	/// <summary>
	/// Seconds before the popup hides itself.
	/// </summary>
	private float showtime = 1.5f;

	public void enable(hitinfoid curid,string str){
		if(objui == null){ objui = this.gameObject; }
		// Cancels an earlier pending hide, so a new hint stays up for the full time.
		CancelInvoke("disable");
		NGUITools.SetActive(objui, true);

		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();

		// An id not listed here keeps the previous text. str is used only by the rank and
		// garageweapon hints.
		switch(curid){
			case hitinfoid.battlelock:
				infolabel.text = "请先解锁前面的岛屿";
				break;
			case hitinfoid.levellock:
				infolabel.text = "请先通过前面的关卡";
				break;
			case hitinfoid.rank:
				infolabel.text = "需要军衔: " + str;
				break;
			case hitinfoid.garageweapon:
				infolabel.text = str + ": 在升级界面升级和装备";
				break;
			case hitinfoid.challengelevel:
				infolabel.text = "通过更多关卡后开启";
				break;
			case hitinfoid.challengetimes:
				infolabel.text = "挑战次数已用完,请稍后再来";
				break;
			case hitinfoid.boxnull:
				infolabel.text = "没有宝箱,请先购买";
				break;
			case hitinfoid.ship_click:
				infolabel.text = "这是我们的舰队!";
				break;
		}
		Debug.Log("!! hitinfoUI " + infolabel.text);
		Invoke("disable", showtime);
	}

	public void disable(){
		NGUITools.SetActive(objui, false);
	}
}
