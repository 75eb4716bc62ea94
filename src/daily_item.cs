// One daily task row of DailyUI: progress from MenuPlayerprefs.daytask_item
// against MenuDataController.DayData, -1 once claimed; claiming pays the reward.
using UnityEngine;

public class daily_item : MonoBehaviour {
	public int daily_index;
	public UILabel infolabel;
	public UISprite scrollsp;
	public UILabel scrolllabel;
	public UISprite rewardflag;
	public UILabel rewardlabel;
	public UIEventListener claimbtn;
	public UISprite claimsp;
	public UIWidget finishwi;

	private DailyData curitemdata;
	/// <summary>
	/// Progress count for this task, or -1 once the reward is claimed.
	/// </summary>
	private int curnum;
	private bool isfinish;

	void Start () {
		claimbtn.onClick = OnClickclaimBtn;
	}

	public bool enable(int index){
		daily_index = index;
		curnum = MenuPlayerprefs.instance.daytask_item[daily_index];
		curitemdata = MenuDataController.instance.DayData[daily_index];
		//0: 登录游戏，打开就算完成
		if(daily_index == 0 && curnum == 0){
			curnum = 1;
		}
		showinfo();
		// Tells the caller whether this row can be claimed.
		return isfinish;
	}

	public void showinfo(){
		infolabel.text = curitemdata.description;
		switch(curitemdata.rewardtype){
			case 0:
				rewardflag.spriteName = "GY_zuanShi_01";
				break;
			case 1:
				rewardflag.spriteName = "CZ_jinBi_02";
				break;
		}
		rewardlabel.text = string.Empty + curitemdata.rewardnum;

		// A claimed row shows a full bar, the finished mark and a grey button, and isfinish stays
		// false, so the claim button rejects.
		if(curnum == -1){
			isfinish = false;
			finishwi.alpha = 1f;
			scrollsp.fillAmount = 1f;
			scrolllabel.text = shownum(curitemdata.num) + "/" + shownum(curitemdata.num);
			claimsp.spriteName = "JS_anNiuHui";
			return;
		}
		finishwi.alpha = 0f;
		// Progress is clamped for display: a curnum of 7 against a target of 5 shows 5/5 with a
		// full bar. A target of 0 fills the bar.
		int num = Mathf.Min(curnum, curitemdata.num);
		scrollsp.fillAmount = curitemdata.num > 0 ? (float)num / curitemdata.num : 1f;
		scrolllabel.text = shownum(num) + "/" + shownum(curitemdata.num);
		isfinish = curnum >= curitemdata.num;
		claimsp.spriteName = isfinish ? "JS_anNiu" : "JS_anNiuHui";
	}

	//6: 游戏时间按秒记录，按分钟显示
	int shownum(int num){
		// Task 6 counts seconds but shows minutes, so 150 s shows as 2.
		return daily_index == 6 ? num / 60 : num;
	}

	public void OnClickclaimBtn(GameObject btn){
		if(!isfinish){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			return;
		}
		isfinish = false;
		// The row is marked as claimed in memory and in PlayerPrefs before the reward is paid, so
		// a second click finds isfinish false.
		curnum = -1;
		MenuPlayerprefs.instance.daytask_item[daily_index] = -1;
		PlayerPrefs.SetInt("daytask" + daily_index, -1);
		switch(curitemdata.rewardtype){
			case 0:
				MenuPlayerprefs.instance.AddDiamod(curitemdata.rewardnum, true);
				MenuUIController.instance.enable_effectui(rewardflag.transform.position, 1);
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
				break;
			case 1:
				MenuPlayerprefs.instance.AddMoney(curitemdata.rewardnum, true);
				MenuUIController.instance.enable_effectui(rewardflag.transform.position, 0);
				MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney);
				break;
		}
		showinfo();
	}
}
