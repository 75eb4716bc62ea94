/*
 * A reward window with three tabs: index 0 for the box, 1 for achievements and 2 for daily.
 * show_select_item switches the tab highlight and its content object, then each click handler
 * enables the matching panel. enable sets curshowitem to -1 before init_ui_info, so the first
 * selection is never skipped as already shown. Hint sprites mark tabs whose panel reports pending
 * content and are cleared when that tab opens.
 */
using System.Diagnostics;
using UnityEngine;

public class RewardUI : MonoBehaviour {

	private GameObject		uiobj;
	public UIEventListener  boxbtn;
	public UIEventListener	achievementbtn;
	public UIEventListener	dailybtn;

	public UISprite[]		selectflag;
	public GameObject[]		itemobj;
	public UIEventListener	closebtn;

	public AchievementUI	achiui;
	public DailyUI			dailyui;
	public BoxUI			boxui;

	public UISprite achihint;
	public UISprite dailyhint;

	/// <summary>
	/// Index of the visible tab, or -1 right after enable; each click handler returns early when
	/// its tab is already shown.
	/// </summary>
	private int curshowitem;

	void Start(){

		UnityEngine.Debug.Log("!! RewardUI Start =========");
		boxbtn.onClick = OnClickboxBtn;
		achievementbtn.onClick = OnClickachiBtn;
		dailybtn.onClick = OnClickdailyBtn;
		closebtn.onClick = OnClickcloseBtn;

		boxbtn.GetComponentInChildren<UILabel>().text = "宝箱";
		dailybtn.GetComponentInChildren<UILabel>().text = "任务";


	}

	/// <summary>
	/// Any value other than 1 opens the box tab.
	/// </summary>
	public void init_ui_info(int showitem=1){

		if(showitem == 1){
			if(achihint.enabled){
				achihint.enabled = false;
			}
			show_select_item(1);
			achiui.enable();
		}else{
			show_select_item(0);
			boxui.enable();
		}
	}

	/// <summary>
	/// This only turns hints on, never off. It returns true if either panel reported something.
	/// </summary>
	public bool GetHintinfo(){
		bool ishint = false;
		if(achiui.hintenable()){
			achihint.enabled = true;
			ishint = true;
		}
		if(dailyui.hintenable()){
			dailyhint.enabled = true;
			ishint = true;
		}

		return ishint;
	}

	public void OnClickboxBtn(GameObject btn){

		if(curshowitem == 0){
			return ; 
		}

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		show_select_item(0);
		boxui.enable();
	}

	public void OnClickachiBtn(GameObject btn){

		if(curshowitem == 1){
			return ;
		}

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);			

		if(achihint.enabled){
			achihint.enabled = false;
		}
		show_select_item(1);
		achiui.enable();

	}

	public void OnClickdailyBtn(GameObject btn){

		if(curshowitem == 2){
			return ;
		}

		// A server time of zero or below blocks the tab with a toast, except -1, which lets it
		// open.
		if(Platform.GetServerTime() <= 0 && Platform.GetServerTime() != -1){
			Platform.ToastLong("Network failure, please check the network!");
			return ;
		}

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);			

		if(dailyhint.enabled){
			dailyhint.enabled = false;
		}
		show_select_item(2);
		dailyui.enable();

	}

	public void show_select_item(int indexnum){
		curshowitem = indexnum;

		// itemobj must hold at least as many entries as selectflag, paired by index.
		for(int i=0;i<selectflag.Length;i++){
			if(i == indexnum){
				selectflag[i].enabled = true;
				NGUITools.SetActive(itemobj[i], true);
			}else{
				selectflag[i].enabled = false;
				NGUITools.SetActive(itemobj[i], false);
			}

		}

	}

	public void OnClickcloseBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		MenuBackController.instance.BackFun();
	}


	public void enable(int shownum){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		curshowitem = -1;
		init_ui_info(shownum);

	}

	public void disable (){
		NGUITools.SetActive(uiobj, false);
	}
}
