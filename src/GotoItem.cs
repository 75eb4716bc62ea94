// One "where this piece drops" row of GetPieceUI: a level, a challenge or the boxes.
using UnityEngine;

public class GotoItem : MonoBehaviour {

	public UILabel namelabel;
	public UISprite lockflag;
	public UIEventListener gotobtn;

	private gotoinfo curinfo;

	void Start () {
		gotobtn.onClick = OnClickgotoBtn;
	}

	/// <summary>
	/// curlv from -5 to -1 marks the boxes or a challenge mode; 0 and up is a level index shown as
	/// island-level, e.g. 13 gives 关卡 3-2.
	/// </summary>
	public void enable(gotoinfo info){
		curinfo = info;
		switch(info.curlv){
			case -5:
				namelabel.text = "宝箱";
				break;
			case -4:
				namelabel.text = "挑战: 团队";
				break;
			case -3:
				namelabel.text = "挑战: 生存";
				break;
			case -2:
				namelabel.text = "挑战: 所有的";
				break;
			case -1:
				namelabel.text = "挑战: 保护基地";
				break;
			default:
				namelabel.text = "关卡 " + (info.curlv / 6 + 1) + "-" + (info.curlv % 6 + 1);
				break;
		}
		lockflag.enabled = info.islock;
		namelabel.color = info.islock ? Color.gray : Color.white;
	}

	public void OnClickgotoBtn(GameObject btn){
		// A locked row plays the error sound and shows the level-lock hint for levels, or the
		// challenge hint for every negative code, the boxes included; an open row passes curlv to
		// AutoFexdui.
		if(curinfo.islock){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			if(curinfo.curlv >= 0){
				MenuUIController.instance.enable_hitinfoui(hitinfoid.levellock, null);
			}else{
				MenuUIController.instance.enable_hitinfoui(hitinfoid.challengelevel, null);
			}
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
			MenuUIController.instance.AutoFexdui(curinfo.curlv);
		}
	}
}
