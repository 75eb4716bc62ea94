/*
 * Fills and drives the free-for-all pause panel. enable caches the panel object, then calls
 * init_ui_info, which ranks every AI and the player with sortinfo and writes the top ten rows, and
 * then activates the panel. The button handlers do one of three things: resume through
 * GameUIController, stop the match and open the results, or swap to the options panel. disable
 * relies on enable having run once to set pauseobj.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUIFFA : MonoBehaviour {
	private GameObject pauseobj;
	
	public UIEventListener continuebtn;
	public UIEventListener quitbtn;
	public UIEventListener settingbtn;
	
	public UILabel timelabel;
	
	/// <summary>
	/// Ranking source, rebuilt on each init_ui_info call and reordered in place by sortinfo.
	/// </summary>
	private List<planefightinfo> allfightinfo;
	public List<UIfightinfo> rateinfo;
	void Start () {
		continuebtn.onClick = OnClickcontinueBtn;
		quitbtn.onClick = OnClickquitBtn;
		settingbtn.onClick = OnClicksetBtn;
		
		continuebtn.GetComponentInChildren<UILabel>().text = "继续";
		quitbtn.GetComponentInChildren<UILabel>().text = "退出";
		settingbtn.GetComponentInChildren<UILabel>().text = "设置";
		
		Debug.Log("!! PauseUIFFA Start ======");
	}
	
	public void init_ui_info(){
		timelabel.text = MyMath.TimeSet(TasksController.instance.CurTask.TimeCal);

		allfightinfo = AIPool.instance.GetFightInfo();
		// The player's record is appended so it is ranked together with the AI entries.
		allfightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
		sortinfo();
		int i;
		// Exactly ten rows are written, so rateinfo needs at least ten entries; slots past the
		// ranked count are blanked but still get their background.
		for(i=0;i<10;i++){
			if(i < allfightinfo.Count){
				// The entry with planeindex -1 is shown as the player and gets its own sprite
				// instead of the alternating ones.
				if(allfightinfo[i].planeindex == -1){
					rateinfo[i].name.text = (i + 1) + ". 你";
					rateinfo[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}else{
					rateinfo[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[allfightinfo[i].planeindex];
					// Backgrounds alternate B/A within each group of five and restart at row 5, so
					// rows 4 and 5 are both B.
					if(i < 5){
						if(i % 2 == 0){
							rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
						}else{
							rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
						}
					}else{
						if(i % 2 == 0){
							rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
						}else{
							rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
						}
					}
				}
				
				rateinfo[i].kill.text = string.Empty + allfightinfo[i].selfinfo.killnum_plane;
				rateinfo[i].death.text = string.Empty + allfightinfo[i].selfinfo.diednum;
			}else{
				rateinfo[i].name.text = string.Empty;
				rateinfo[i].kill.text = string.Empty;
				rateinfo[i].death.text = string.Empty;
				if(i < 5){
					if(i % 2 == 0){
						rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}else{
						rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}else{
					if(i % 2 == 0){
						rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}else{
						rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
				}
			}
		}
		
	}
	
	public void sortinfo(){
		// Bubble sort with most kills first and, on equal kills, fewer deaths first. i is reset to
		// the last swap position because everything after it is already ordered, and a pass with
		// no swap leaves j at 0, which ends the loop. Example kills [1,3,2]: the first pass swaps
		// twice to [3,2,1] with j=1, the second pass makes no swap, done.
		for(int i=allfightinfo.Count-1;i>0;){
			int j = 0;
			for(int k = 0; k<i; k++){
				if(allfightinfo[k].selfinfo.killnum_plane < allfightinfo[k+1].selfinfo.killnum_plane){
					j = k;
					planefightinfo tempinfo = allfightinfo[k];
					allfightinfo[k] = allfightinfo[k+1];
					allfightinfo[k+1] = tempinfo;
				}
				else if(allfightinfo[k].selfinfo.killnum_plane == allfightinfo[k+1].selfinfo.killnum_plane && 
						   allfightinfo[k].selfinfo.diednum > allfightinfo[k+1].selfinfo.diednum){
					j = k;
					planefightinfo tempinfo = allfightinfo[k];
					allfightinfo[k] = allfightinfo[k+1];
					allfightinfo[k+1] = tempinfo;
				}
			}
			i = j;
		}
	}
	
	public void OnClickcontinueBtn(GameObject btn){	
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		GameUIController.instance.disable_pause_ffa();
	}
	
	public void OnClickquitBtn(GameObject btn){
		PlaneMoveController.instance.isdied = true;
		TasksController.instance.is_gameover = true;
		GlobalInf.gameover = true;
		
		MonoInstance<AudioController>.instance.stopgamemusic();
		
		// Time scale goes back to 1 so the result screen runs at normal speed; the game-over flags
		// above are set first.
		Time.timeScale = 1;
		disable();
		GameUIController.instance.enable_result_ffa();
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
		init_ui_info();
		NGUITools.SetActive(pauseobj,true);
	}
	
	public void disable(){
		NGUITools.SetActive(pauseobj,false);
	}
}
