/*
 * Drives one row of the achievement list. enable loads the row's claimed-tier count, progress
 * counter and tier data, and showinfo draws the stars, description, progress bar, reward and claim
 * state from them. Each achievement has three tiers, and starinfo selects the current tier's
 * target, reward type and amount. OnClickclaimBtn pays the current tier's reward, stores the
 * claim, advances starinfo and redraws through showinfo, which plays the completion tween when the
 * last tier was just claimed.
 */
using UnityEngine;

public class Achi_item : MonoBehaviour {
	public int achi_index;
	public UISprite[] stars;
	public UILabel infolabel;
	public UISprite scrollsp;
	public UILabel scrolllabel;
	
	public UIWidget notfinishwi;
	public UISprite rewardflag;
	public UILabel rewardlabel;
	public UISprite claimsp;
	
	public UIWidget finishwi;
	public UIEventListener claimbtn;
	public UISprite finishsp;
	public TweenScale completeanima;
	
	/// <summary>
	/// Tiers already claimed, 0 to 3; it indexes num, rewardtype and rewardnum for the current
	/// tier.
	/// </summary>
	private int starinfo;	
	private int achiitemnum;
	private AchievementData curitemdata;
	/// <summary>
	/// Set by a claim so that the following showinfo can tell a fresh completion from a row that
	/// was already complete.
	/// </summary>
	private bool isclick;
	private bool isfinish;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("!! Achi_item Start ========");
		claimbtn.onClick = OnClickclaimBtn;
		claimbtn.GetComponentInChildren<UILabel>().text = "完成";
	}
	
	/// <summary>
	/// Returns true when the current tier's target is met, which AchievementUI uses to find the
	/// first claimable row.
	/// </summary>
	public bool enable(int ind){
		achi_index = ind;
		starinfo = MenuPlayerprefs.instance.ds_star_achi[achi_index];
		achiitemnum = MenuPlayerprefs.instance.ds_item_achi[achi_index];
		curitemdata = MenuDataController.instance.AchiData[achi_index];
		isclick = false;
		isfinish = false;
		showinfo();	
		return isfinish;
	}
	
	public void showinfo(){
		for (int i = 0;i < 3;i++){
			// Star i is lit for each claimed tier, so starinfo 2 lights stars 0 and 1.
			if (starinfo > i){
				stars[i].enabled = true;
			} else {
				stars[i].enabled = false;
			}
		}
		
		// When all three tiers are claimed, the row shows the last tier's text and a full bar and
		// switches to the finished widget.
		if (starinfo >= 3){
			infolabel.text = GetDescinfo(2);
			scrollsp.fillAmount = 1f;
			scrolllabel.text = curitemdata.num[2]+"/" + curitemdata.num[2];
			finishwi.alpha = 1f;
			if (isclick){
				completeanima.PlayForward();
			}
			notfinishwi.alpha = 0f;
			finishsp.enabled = false;
			isclick = false;
			return;
		} 

		infolabel.text = GetDescinfo(starinfo);
		// Bar fraction of the current tier: 7 against a target of 10 gives 0.7. The counter is not
		// reset between tiers, so the next tier compares the same total to its own target.
		scrollsp.fillAmount = (float)achiitemnum/curitemdata.num[starinfo];
		scrolllabel.text = achiitemnum + "/" + curitemdata.num[starinfo];
		finishwi.alpha = 0f;
		notfinishwi.alpha = 1f;
		
		// A claim pays diamonds for type 0 and money for type 1, so the flag sprite follows the
		// same codes.
		switch(curitemdata.rewardtype[starinfo]){
			case 0:
				rewardflag.spriteName = "GY_zuanShi_01";
				break;
			case 1:
				rewardflag.spriteName = "CZ_jinBi_02";
				break;
		}
		rewardlabel.text = string.Empty + curitemdata.rewardnum[starinfo];

		if (curitemdata.num[starinfo] <= achiitemnum){
			claimsp.spriteName = "JS_anNiu";
			finishsp.enabled = true;
			// isfinish is set only here, so enable and the claim handler clear it before calling
			// showinfo.
			isfinish = true;
		} else {
			claimsp.spriteName = "JS_anNiuHui";
			finishsp.enabled = false;
		}
		
		isclick = false;
	}
	
	/// <summary>
	/// Builds this row's tier text with the given tier's target inserted; indices outside 0 to 17
	/// give an empty string.
	/// </summary>
	public string GetDescinfo(int numind){
		switch(achi_index){
			case 0:
				return "完成关卡 "+curitemdata.num[numind]+"-6";
			case 1:
				return "完成关卡 "+curitemdata.num[numind]+"-6";
			case 2:
				return "拥有 "+curitemdata.num[numind]+" 架飞机";
			case 3:
				return "解锁 "+curitemdata.num[numind]+" 机枪";
			case 4:
				return "解锁 "+curitemdata.num[numind]+" 远程导弹";
			case 5:
				return "解锁 "+curitemdata.num[numind]+" 多目标导弹";
			case 6:
				return "打掉 "+curitemdata.num[numind]+" 敌机";
			case 7:
				return "打掉 "+curitemdata.num[numind]+" 战舰";
			case 8:
				return "摧毁 "+curitemdata.num[numind]+" 建筑";
			case 9:
				return "被敌人杀死 "+curitemdata.num[numind]+" 次";
			case 10:
				return "玩挑战模式 "+curitemdata.num[numind]+" 次";
			case 11:
				return "进行 "+ curitemdata.num[numind] +" 生存模式(简单)";
			case 12:
				return "进行 "+ curitemdata.num[numind] +" 生存模式(正常)";
			case 13:
				return "进行 "+ curitemdata.num[numind] +" 生存模式(困难)";
			case 14:
				return "在团队死亡比赛中杀死 "+ curitemdata.num[numind] +" 架敌机";
			case 15:
				return "连续击落 "+curitemdata.num[numind]+" 架飞机";
			case 16:
				return "防守基地 "+curitemdata.num[numind]+" 次";
			case 17:
				return "安全着陆 "+curitemdata.num[numind]+" 次。";
		}
		return string.Empty;
	}
	
	public void OnClickclaimBtn(GameObject btn){
		if (curitemdata.num[starinfo] <= achiitemnum){
			MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney);
			MenuPlayerprefs.instance.savestarachi(achi_index);
			switch(curitemdata.rewardtype[starinfo]){
				case 0:
					MenuPlayerprefs.instance.AddDiamod(curitemdata.rewardnum[starinfo],true);
					MenuUIController.instance.enable_effectui(rewardflag.transform.position,1);
					MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
					break;
				case 1:
					MenuPlayerprefs.instance.AddMoney(curitemdata.rewardnum[starinfo],true);
					MenuUIController.instance.enable_effectui(rewardflag.transform.position,0);
					MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney);
					break;
			}
			
			// Advanced locally after savestarachi stores the claim, so the redraw moves to the
			// next tier without rereading saved data.
			starinfo++;
			isclick = true;
			isfinish = false;
			showinfo();
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
		}
	}
}
