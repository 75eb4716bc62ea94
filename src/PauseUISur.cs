/*
 * Fills and drives the survival pause panel: enable writes the current and best wave through
 * initinfo and then shows the panel, and the button handlers resume through GameUIController, end
 * the run and open the survival results, or switch to options.
 */
using UnityEngine;

public class PauseUISur : MonoBehaviour {
	private GameObject pauseobj;
	
	public UIEventListener continuebtn;
	public UIEventListener quitbtn;
	public UIEventListener settingbtn;
	
	public UILabel wavelabel;
	public UILabel bestlabel;
	
	void Start () {
		continuebtn.onClick = OnClickcontinueBtn;
		quitbtn.onClick = OnClickquitBtn;
		settingbtn.onClick = OnClicksetBtn;
		
		continuebtn.GetComponentInChildren<UILabel>().text = "继续";
		quitbtn.GetComponentInChildren<UILabel>().text = "退出";
		settingbtn.GetComponentInChildren<UILabel>().text = "设置";
		
		Debug.Log("!! PauseUISur Start ======");
	}
	
	public void initinfo(){
		// curwave counts from zero here, so the first wave shows as 1.
		wavelabel.text = string.Empty + (TasksController.instance.curwave + 1);
		// The best wave is stored per challenge mode, so the current GlobalInf.chanllenge_mode
		// picks which record is read.
		bestlabel.text = string.Empty + GamePlayerprefs.instance.readsurbestwave(GlobalInf.chanllenge_mode);
	}
	
	public void OnClickcontinueBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		GameUIController.instance.disable_pause_sur();
	}
	
	public void OnClickquitBtn(GameObject btn){
		PlaneMoveController.instance.isdied = true;
		TasksController.instance.is_gameover = true;
		GlobalInf.gameover = true;
		
		MonoInstance<AudioController>.instance.stopgamemusic();
		
		Time.timeScale = 1;
		disable();
		GameUIController.instance.enable_result_sur();
	}
	
	public void OnClicksetBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		disable();
		GameUIController.instance.enable_optionui();
	}
	
	public void enable(){
		if(pauseobj == null){
			pauseobj = gameObject;
		}
		initinfo();
		NGUITools.SetActive(pauseobj,true);
	}
	
	public void disable(){
		NGUITools.SetActive(pauseobj,false);
	}
}
