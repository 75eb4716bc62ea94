/*
 * Wires the battle screen's pause button and shows the control icon that matches the saved control
 * type. Pausing is refused outside the normal UI state or after game over. Otherwise it plays a
 * click, freezes game time with timeScale 0, and opens the pause screen for level mode or for the
 * current challenge id.
 */
using UnityEngine;

//战斗主界面控制
public class UIController : MonoBehaviour {
	public static UIController instance;

	//暂停按钮
	public GameObject pausebtn;

	//右下角的操控图标: 按钮控制 / 重力控制
	public GameObject ctrlbtnobj;
	public GameObject ctrlgraobj;

	void Awake () {
		instance = this;
	}

	void Start () {
		UIEventListener.Get(pausebtn).onClick = pausegame;
		setcontrollUI();
	}

	//暂停 显示当前模式的暂停界面
	public void pausegame(GameObject btn){
		if(gamebackctl.instance.curstate != GameUIState.normal || TasksController.instance.is_gameover){
			return;
		}
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		Time.timeScale = 0;
		if(GlobalInf.gamemode == TASKMODE.level){
			GameUIController.instance.enable_pauseui_level();
			return;
		}
		switch(GlobalInf.chanllengeid){
			case 6:
				GameUIController.instance.enable_pause_sur();
				break;
			case 7:
				GameUIController.instance.enable_pause_tdm();
				break;
			case 8:
				GameUIController.instance.enable_pause_dtb();
				break;
			case 9:
				GameUIController.instance.enable_pause_ffa();
				break;
		}
	}

	//替换操控图标
	public void setcontrollUI(){
		// The two conditions are complementary, so exactly one of the two icons is shown.
		NGUITools.SetActive(ctrlbtnobj, GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON);
		NGUITools.SetActive(ctrlgraobj, GlobalInf.PlaneCtrlType != PLANECTRLTYPE.BUTTON);
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
