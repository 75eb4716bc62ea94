/*
 * Fills and drives the campaign level pause panel: enable writes the level title and the three
 * star-goal lines, then shows the panel. Continue resumes through GameUIController and settings
 * swaps to options. The main menu button leaves the level by loading scene 1, with the menu set to
 * open its main page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUI_level : MonoBehaviour {
	private GameObject pauseobj;
	
	public UIEventListener continuebtn;
	public UIEventListener mainbtn;
	public UIEventListener settingbtn;
	
	public List<UILabel> taskstarlabel;
	
	/// <summary>
	/// Set once starinfo has written the labels, so later enable calls keep the first text.
	/// </summary>
	bool starflag = false;
	
	public UILabel titlename;
	
	void Start () {
		Debug.Log("!! PauseUI_level Start ===");
		continuebtn.onClick = ClickContinueBtn;
		mainbtn.onClick = ClickMainBtn;
		settingbtn.onClick = setBtn;
		
		continuebtn.GetComponentInChildren<UILabel>().text = "返回";
		mainbtn.GetComponentInChildren<UILabel>().text = "主菜单";
		settingbtn.GetComponentInChildren<UILabel>().text = "设置";
	}

	public void init_ui_info(){
		int levelnum = TasksController.instance.curlevelnum;
		// Six levels per chapter: curlevelnum 7 shows as 2-2, and 0 as 1-1.
		titlename.text = "关卡 " + (levelnum / 6 + 1) + "-" + (levelnum % 6 + 1);
		starinfo();
	}
	public void starinfo(){
		if(starflag){return;}
		LevelStar tempstar = new LevelStar();
		// Reads the first three StarList entries into the first three labels, so both lists need
		// at least three. An unknown type or sontype leaves only the number prefix.
		for(int i=0;i<3;i++){
			tempstar = TasksController.instance.StarList[i];
			taskstarlabel[i].text = (i + 1) + ". ";
			switch(tempstar.type){
				case 1:
					taskstarlabel[i].text += "完成这一关";
					break;
				case 2:
					taskstarlabel[i].text += "至少剩 " + tempstar.sontype + "% 血量";
					break;
				case 3:
					switch(tempstar.sontype){
						case 0:
							taskstarlabel[i].text += "杀死所有的敌人";
							break;
						case 1:
							taskstarlabel[i].text += "击落所有战斗机";
							break;
						case 2:
							taskstarlabel[i].text += "摧毁所有建筑物";
							break;
						case 3:
							taskstarlabel[i].text += "消灭所有战舰";
							break;
					}
					break;
				case 4:
					switch(tempstar.sontype){
						case 0:
							taskstarlabel[i].text += "保护所有友方单位";
							break;
						case 1:
							taskstarlabel[i].text += "保护所有友军战士";
							break;
						case 2:
							taskstarlabel[i].text += "保护所有友好楼宇";
							break;
						case 3:
							taskstarlabel[i].text += "保护所有友军战舰";
							break;
					}
					break;
				case 5:
					// sontype holds seconds; integer division gives whole minutes, so 150 shows as
					// 2.
					taskstarlabel[i].text += " " + (tempstar.sontype / 60) + " 分钟完成关卡";
					break;
				case 6:
					taskstarlabel[i].text += "潜伏任务成功";
					break;
				case 7:
					taskstarlabel[i].text += "成功竞速";
					break;
			}
		}

		starflag = true;
	}
		
	public void enable(){
		if(pauseobj == null){
			pauseobj = gameObject;
		}
		init_ui_info();
		NGUITools.SetActive(pauseobj,true);
	}
	
	public void ClickContinueBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		GameUIController.instance.disable_pauseui_level();
	}
	
	public void ClickMainBtn(GameObject btn){
		Platform.HideFeatureView();

		MenuUIController.beginshow = BeginShow.main;	
		// Time scale is global and persists across scene loads, so it is reset before leaving.
		Time.timeScale = 1;
		
        Application.LoadLevel(1);
        MidLoading.loadlevel = 0;
	}
	
	public void setBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		disable();
		GameUIController.instance.enable_optionui();
	}
	
	public void disable(){
		NGUITools.SetActive(pauseobj,false);
	}
}
