/*
 * Fills and drives the team deathmatch pause panel. enable calls init_ui_info, which gathers enemy
 * and friendly fight records, adds the player to the friendly list, ranks both lists with
 * sortinfo, and writes five rows per team plus the team scores; enable then activates the panel.
 * Start wires the buttons and sets column headers found by hierarchy path. The quit handler stops
 * the match and opens the team results, while continue and settings hand control to
 * GameUIController. The two private helpers only log the hierarchy and label texts.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUITDM : MonoBehaviour {
	private GameObject pauseobj;
	
	public UIEventListener continuebtn;
	public UIEventListener quitbtn;
	public UIEventListener settingbtn;
	
	public UILabel timelabel;
	
	private List<planefightinfo> enemyfightinfo;
	private List<planefightinfo> frifightinfo;
	public List<UIfightinfo> infoLabelsFri;
	public List<UIfightinfo> infoLabelsAI;
	
	public UILabel friScore;
	public UILabel aiScore;
	
	void Start () {
		Debug.Log("!! PauseUITDM Start ======");
		
		continuebtn.onClick = OnClickcontinueBtn;
		quitbtn.onClick = OnClickquitBtn;
		settingbtn.onClick = OnClicksetBtn;
		
		continuebtn.GetComponentInChildren<UILabel>().text = "继续";
		quitbtn.GetComponentInChildren<UILabel>().text = "退出";
		settingbtn.GetComponentInChildren<UILabel>().text = "设置";
		
		// Each header is set only when its path exists, so a renamed node in the prefab leaves
		// that header untouched instead of throwing.
		if(transform.Find("Team death match/midarea/JS_diKuang01/details_enemy/kill")){
			transform.Find("Team death match/midarea/JS_diKuang01/details_enemy/kill").GetComponentInChildren<UILabel>().text = "杀了";
		}
		if(transform.Find("Team death match/midarea/JS_diKuang01/details_fri/kill")){
			transform.Find("Team death match/midarea/JS_diKuang01/details_fri/kill").GetComponentInChildren<UILabel>().text = "杀了";
		}
		
		if(transform.Find("Team death match/midarea/JS_diKuang01/details_enemy/name")){
			transform.Find("Team death match/midarea/JS_diKuang01/details_enemy/name").GetComponentInChildren<UILabel>().text = "姓名";
		}
		if(transform.Find("Team death match/midarea/JS_diKuang01/details_fri/name")){
			transform.Find("Team death match/midarea/JS_diKuang01/details_fri/name").GetComponentInChildren<UILabel>().text = "姓名";
		}
		
		if(transform.Find("Team death match/midarea/JS_diKuang01/details_enemy/death")){
			transform.Find("Team death match/midarea/JS_diKuang01/details_enemy/death").GetComponentInChildren<UILabel>().text = "死亡";
		}
		if(transform.Find("Team death match/midarea/JS_diKuang01/details_fri/death")){
			transform.Find("Team death match/midarea/JS_diKuang01/details_fri/death").GetComponentInChildren<UILabel>().text = "死亡";
		}
	}

	public void init_ui_info(){
		timelabel.text = MyMath.TimeSet(TasksController.instance.CurTask.TimeCal);
		enemyfightinfo = AIPool.instance.GetFightInfo();
		frifightinfo = FriendPool.instance.GetFightInfo();
		// The player's record joins the friendly list so it is ranked among allies.
		frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
		sortinfo();
		int enemycount = 0;
		int fricount = 0;
		
		int i;
		// Both teams show at most five rows, so infoLabelsAI and infoLabelsFri each need at least
		// five entries.
		for(i=0;i<5;i++){
			if(i<enemyfightinfo.Count){
				// Team score sums the kills of the shown rows only: with six enemies, the sixth
				// enemy's kills are not counted.
				enemycount = enemycount + enemyfightinfo[i].selfinfo.killnum_plane;
				// Enemy names index ai_names by planeindex directly, with no player case, and
				// enemy row backgrounds are never changed here.
				infoLabelsAI[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
				infoLabelsAI[i].kill.text = string.Empty + enemyfightinfo[i].selfinfo.killnum_plane;
				infoLabelsAI[i].death.text = string.Empty + enemyfightinfo[i].selfinfo.diednum;
				
			}else{
				infoLabelsAI[i].name.text = string.Empty;
				infoLabelsAI[i].kill.text = string.Empty;
				infoLabelsAI[i].death.text = string.Empty;
			}
			if(i<frifightinfo.Count){
				fricount = fricount + frifightinfo[i].selfinfo.killnum_plane;
				// planeindex -1 marks the player row, which uses its own sprite; other friendly
				// rows alternate B on even and A on odd rows.
				if(frifightinfo[i].planeindex == -1){
					infoLabelsFri[i].name.text = (i + 1) + ". 你";
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}else{
					infoLabelsFri[i].name.text = (i + 1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
					if(i % 2 == 0){
						infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}else{
						infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}
				infoLabelsFri[i].kill.text = string.Empty + frifightinfo[i].selfinfo.killnum_plane;
				infoLabelsFri[i].death.text = string.Empty + frifightinfo[i].selfinfo.diednum;
			}else{
				infoLabelsFri[i].name.text = string.Empty;
				infoLabelsFri[i].kill.text = string.Empty;
				infoLabelsFri[i].death.text = string.Empty;
				if(i % 2 == 0){
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				}else{
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
				}				
			}
		}

		// Scores are written after the loop because they accumulate across its five passes.
		aiScore.text = "分数:" + enemycount;
		friScore.text = "分数:" + fricount;
	}
	
	/// <summary>
	/// Runs the same bubble sort once per team: most kills first, ties broken by fewer deaths, and
	/// each pass shrinks to the last swap position. Example enemy kills [2,2,5] with deaths
	/// [1,0,0]: the first pass swaps at k=0 (equal kills, 1&gt;0 deaths) and at k=1 (2&lt;5),
	/// giving kills [2,5,2] with j=1; the next pass swaps at k=0, giving [5,2,2]; j=0 ends it.
	/// </summary>
	public void sortinfo(){
		for(int i=enemyfightinfo.Count-1;i>0;){
			int j = 0;
			for(int k = 0; k<i; k++){
				if(enemyfightinfo[k].selfinfo.killnum_plane < enemyfightinfo[k+1].selfinfo.killnum_plane){
					j = k;
					planefightinfo tempinfo = enemyfightinfo[k];
					enemyfightinfo[k] = enemyfightinfo[k+1];
					enemyfightinfo[k+1] = tempinfo;				
				}
				else if(enemyfightinfo[k].selfinfo.killnum_plane == enemyfightinfo[k+1].selfinfo.killnum_plane && 
						   enemyfightinfo[k].selfinfo.diednum > enemyfightinfo[k+1].selfinfo.diednum){
					j = k;	
					planefightinfo tempinfo = enemyfightinfo[k];
					enemyfightinfo[k] = enemyfightinfo[k+1];
					enemyfightinfo[k+1] = tempinfo;					
				}
			}
			i = j;
		}	
		for(int i=frifightinfo.Count-1;i>0;){
			int j = 0;
			for(int k = 0; k<i; k++){
				if(frifightinfo[k].selfinfo.killnum_plane < frifightinfo[k+1].selfinfo.killnum_plane){
					j = k;
					planefightinfo tempinfo = frifightinfo[k];
					frifightinfo[k] = frifightinfo[k+1];
					frifightinfo[k+1] = tempinfo;				
				}
				else if(frifightinfo[k].selfinfo.killnum_plane == frifightinfo[k+1].selfinfo.killnum_plane && 
						   frifightinfo[k].selfinfo.diednum > frifightinfo[k+1].selfinfo.diednum){
					j = k;	
					planefightinfo tempinfo = frifightinfo[k];
					frifightinfo[k] = frifightinfo[k+1];
					frifightinfo[k+1] = tempinfo;					
				}
			}
			i = j;
		}		
	}
	
	public void OnClickcontinueBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		GameUIController.instance.disable_pause_tdm();
	}
	
	public void OnClickquitBtn(GameObject btn){
		PlaneMoveController.instance.isdied = true;
		TasksController.instance.is_gameover = true;
		GlobalInf.gameover = true;

		MonoInstance<AudioController>.instance.stopgamemusic();
		
		// Reset to normal speed before the results are shown.
		Time.timeScale = 1;
		disable();
		GameUIController.instance.enable_result_tdm();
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
	
	
	 /// <summary>
	 /// Walks the hierarchy depth first and logs each parent and child name pair.
	 /// </summary>
	 private void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)     
        {
          Debug.Log("!!父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }
	
	private void OnShowText(Transform transform){
		// GetComponentsInChildren without the include-inactive flag also checks this transform
		// itself and skips inactive objects.
		UILabel[] labels = transform.GetComponentsInChildren<UILabel>();
		for(int i=0;i<labels.Length;i++){
			Debug.Log("!!字体父对象的名字是："+labels[i].transform.parent.name + "字体的名字是："+ labels[i].transform.name + "字体是" + labels[i].text);
		}
	}
}
