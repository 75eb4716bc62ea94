/*
 * Runs the victory result panel: enable activates it, starts the ShowStar coroutine, then
 * levelinfoshow works out stars, task texts, the experience bar, random piece drops and layout,
 * and saves level results, experience and gold. Update animates the experience bar from the old
 * total to the new one through expshow, which may open the rank popup once. ShowStar reveals
 * earned stars 0.3 seconds apart, then hides the overlay widget and shows the Platform views.
 * showrate opens a separate rating popup and, through isshowrate, keeps the rank popup from
 * opening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultUI_level_win : MonoBehaviour {
	
	private GameObject resultobj;
	
	public UIEventListener mainbtn;
	public UIEventListener nextbtn;
	public UILabel timelabel;
	public UILabel[] taskstarlabel;
	public UISprite[] starflag;
	public UISprite[] upstarflag;
	public UILabel explabel;
	public UILabel moneylabel;
	
	public Transform[] fixobj;
	public GameObject[] getobj;
	public Piece_item[] getpiece;
	
	private GameLevel curgamelevel_info;
	
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	
	private float curexp;
	private float rateexp;
	private int endexp;
	private bool exprunflag;
	
	public UIWidget ratewi;
	public Animation scaleanima;
    public UIEventListener rateyesbtn;
    public UIEventListener rateclosebtn;
	
	public UIWidget colliderwi;

    private bool poprankui;
    private int firstlevel;
    private bool temp_first;

    private bool isshowrate;
	
	/// <summary>
	/// Slot i is true while star i is earned and not yet revealed. Both starstep and ShowStar clear
	/// it, so each star lights once.
	/// </summary>
	private bool[] starshowflag = new bool[3];

    void Start(){
        Debug.Log("!! ResultUI_level_win Start ============");
        mainbtn.onClick = OnClickmainBtn;
        nextbtn.onClick = OnClicknextBtn;
        rateyesbtn.onClick = OnClickrateyesBtn;
        rateclosebtn.onClick = OnClickratecloseBtn;
        mainbtn.GetComponentInChildren<UILabel>().text = "主菜单";
        nextbtn.GetComponentInChildren<UILabel>().text = "下一关";
    }
	
		//升级时
    void Update()
	{
	    if (exprunflag)
	    {
	        if (curexp < endexp)
	        {
	            curexp += Time.deltaTime * rateexp;
	        }
	        else
	        {
	            curexp = endexp;
	            exprunflag = false;
	        }
	        expshow(((int) curexp));
	    }	
	}
	
	/// <summary>
	/// Reveals star step immediately if it is still pending; step must be 0 to 2.
	/// </summary>
	public void starstep(int step){
		if(!starshowflag[step]) { return;}
		starshowflag[step] = false;
		
		upstarflag[step].enabled = true;
	}
	
	/// <summary>
	/// Each wait counts Time.deltaTime, so it only advances while the time scale is above zero.
	/// </summary>
	IEnumerator ShowStar() {
		int i = 0;
		float waittime;
		
		for(i = 0;i < 3;i++){
			waittime = 0.0f;
			// The first check passes with waittime 0, so the coroutine yields before it reads
			// starshowflag. That is why starting it before init_ui_info in enable still sees the
			// flags levelinfoshow sets.
			while(waittime < 0.3f){
				yield return 0;
				waittime += Time.deltaTime;
			}
			
			if(starshowflag[i]) {
				starshowflag[i] = false;
				upstarflag[i].enabled = true;
				
				MonoInstance<AudioController>.instance.play(AudioType.UI_star);
			}
		}
		
		waittime = 0f;
		while(waittime < 0.3f){
				yield return 0;
				waittime += Time.deltaTime;
			}
		
		// Reached about 1.2 seconds after the start, after three star waits and one final wait.
		colliderwi.alpha = 0.0f;

        Platform.ShowFeatureView();
        Platform.ShowFullScreenSmall();
	}
	
	public void enable(){
		if(resultobj == null){
			resultobj = this.gameObject;
		}
		NGUITools.SetActive(resultobj,true);
		
		// Starting the coroutine before init_ui_info is safe because it yields before it reads any
		// flags.
		StartCoroutine("ShowStar");
		
		init_ui_info();

        MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc);
		
		colliderwi.alpha = 1.0f;
	}
	
	public void init_ui_info(){
		levelinfoshow();
		
		saveAchi();
	}
	
	public void saveAchi(){
		//成就存储
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		
		//战绩存储
		GamePlayerprefs.instance.savefightinfo();
		
		GamePlayerprefs.instance.savedailytask(1,1);
	}
	
	public void levelinfoshow(){
		bool[] star = TasksController.instance.check_star();
		// On GlobalInf.gamefirst, all three stars are forced on, the popsale flag is set, and a
		// time over 300 seconds is shown as 280.
		if(GlobalInf.gamefirst){
			for(int i = 0;i < star.Length;i++){
				star[i] = true;
			}
			if(TasksController.instance.alltime > 300f){
				timelabel.text =  MyMath.TimeSet(280f);
			}else{
				timelabel.text =  MyMath.TimeSet(TasksController.instance.alltime);
			}
			GamePlayerprefs.instance.set_popsaleflag();
		}else{
			timelabel.text =  MyMath.TimeSet(TasksController.instance.alltime);
		}
		
		
		// Stars are revealed left to right by count, not by which task earned them. Example: star
		// {false,true,true} gives starnum 2 and animates slots 0 and 1, while starflag below still
		// marks tasks 2 and 3.
		int starnum = 0;
		for(int i = 0;i < 3;i++){
			if(star[i]){
				starnum ++;
			}
		}
		
		for(int i = 0;i < 3;i++){
			if(i < starnum){
				starshowflag[i] = true;
			}else{
				starshowflag[i] = false;
			}
		}
		
		//显示任务
		LevelStar ls = new LevelStar();
		// Each task line is "n. " plus text chosen by type and sontype. For type 2, sontype is a
		// health percentage. For type 5, sontype is in seconds and is shown in whole minutes: 150
		// shows as 2. An unknown type or sontype leaves only the number prefix.
		for(int i = 0;i < 3;i++){
			ls = TasksController.instance.StarList[i];
			taskstarlabel[i].text = "" + (i+1) + ". ";
			
			switch(ls.type){
				case 1:
					taskstarlabel[i].text += "完成这一关";
					break;
				case 2:
					taskstarlabel[i].text += "至少剩 " + ls.sontype + "% 血量";
					break;
				case 3:
					switch(ls.sontype){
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
					switch(ls.sontype){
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
					taskstarlabel[i].text += " " + (ls.sontype/60) + " 分钟完成关卡";
					break;
				case 6:
					taskstarlabel[i].text += "潜伏任务成功";
					break;
				case 7:
					taskstarlabel[i].text += "成功竞速";
					break;
			}
			if(star[i]){
				starflag[i].enabled = true;
			}else{
				starflag[i].enabled = false;
			}
		}
		
		
		//经验
		curgamelevel_info = TasksController.instance.curgamelevel;
		
		explabel.text = "" + curgamelevel_info.success_exp;
		moneylabel.text = "" + curgamelevel_info.success_gold;
		
		
		// Same animation as the defeat panel, but with the full reward: the bar starts at the
		// saved total and advances at half the reward per second.
		curexp = GamePlayerprefs.instance.allexp;
		endexp = ((int) curexp) + curgamelevel_info.success_exp;
		
		rateexp = (curgamelevel_info.success_exp)*0.5f;
		
		expshow( ((int) curexp) );
		exprunflag = true;
		
		//掉落碎片
		int dropnum = 0;
		// Two drop slots; dropid -1 means the slot is empty. Random.Range(1,101) returns 1 to 100,
		// so gailv acts as a percent chance: 30 drops 30% of the time, 0 never and 100 always.
		// Each drop shows one piece and adds it to the saved pieces.
		for(int i = 0;i < 2;i++){
			if(curgamelevel_info.dropitem[i].dropid != -1){
				if(Random.Range(1,101) <= curgamelevel_info.dropitem[i].gailv){
					GamePlayerprefs.instance.readpiece();
					PieceData tempp = DataController.instance.Getpiece(curgamelevel_info.dropitem[i].dropid);
					getpiece[i].enable(tempp,1);
					GamePlayerprefs.instance.addpiece(tempp.id,1);
					dropnum ++;
				}else{
					NGUITools.SetActive(getobj[i],false);
				}
			}else{
				NGUITools.SetActive(getobj[i],false);
			}
		}
		
		// The row is recentred by drop count. With no drops, the two fixed items sit at -30 and
		// 30. With one drop, they sit at -60 and 0, and whichever drop slot stayed active moves to
		// 60. With two drops, the scene layout is kept.
		if(dropnum == 0){
			fixobj[0].transform.localPosition = new Vector3(-30,-18,0);
			fixobj[1].transform.localPosition = new Vector3(30,-18,0);
		}else if(dropnum == 1){
			fixobj[0].transform.localPosition = new Vector3(-60,-18,0);
			fixobj[1].transform.localPosition = new Vector3(0,-18,0);
			
			if(UnityVersionUtil.IsActive(getobj[0])){
				getobj[0].transform.localPosition = new Vector3(60,-18,0);
			}else{
				getobj[1].transform.localPosition = new Vector3(60,-18,0);
			}
		}

        // The reported code is 5 plus the star count, so it ranges from 5 to 8.
        Platform.flurryEvent_level(GlobalInf.CurrentLevel, 5+starnum);

        // The star array saved here is all true on a first game because of the override above.
        GamePlayerprefs.instance.save_level_info(star);
        //存储经验和金钱
        GamePlayerprefs.instance.add_exp(curgamelevel_info.success_exp);
        GamePlayerprefs.instance.add_money(curgamelevel_info.success_gold);
        
	}
	
	/// <summary>
	/// 经验进度更新,可能会伴随升级
	/// </summary>
	public void expshow(int expnum){
		expdata ed = GamePlayerprefs.instance.GetExp(expnum);
		// Same level-to-icon rules as the defeat panel: full bar from level 19, 56x48 icons from
		// 15, 40x44 below 14, and the mixed pair at level 14.
		if(ed.level >= 19){
			expslider.value = 1.0f;
			exp_label.text = "";
			currankflag.spriteName = "19." + ed.name;

			nextrankflag.enabled = false;

			currankflag.SetDimensions(56,48);
			nextrankflag.SetDimensions(56,48);
		}else{
			expslider.value = ed.curexp*1.0f/ed.maxexp;
			exp_label.text = "" + ed.curexp + "/" + ed.maxexp;
			currankflag.spriteName = "" + ed.level + "." + ed.name;
			nextrankflag.spriteName = "" + (ed.level + 1) + "." + ed.nextname;
			
			if(ed.level >= 15){
				currankflag.SetDimensions(56,48);
				nextrankflag.SetDimensions(56,48);
			}else if(ed.level < 14){
				currankflag.SetDimensions(40,44);
				nextrankflag.SetDimensions(40,44);
			}
			
			if(ed.level == 14){
				currankflag.SetDimensions(40,44);
				nextrankflag.SetDimensions(56,48);
			}
		}
        showrankeui(ed.level);
	}

    /// <summary>
    /// 第一次经验变化暂时不显示，第二次变化开始，才显示。
    /// </summary>
    /// <param name="level"></param>
    public void showrankeui(int level)
    {
        // The popup opens once, when the level first reaches one above the level seen on the first
        // recorded call; it is blocked while the rating popup is up.
        if (poprankui || isshowrate) { return; }
        if (!temp_first)
        {
            firstlevel = level;
            temp_first = true;
        }
        if (level == firstlevel + 1)
        {
            GameUIController.instance.enable_rankui();
            poprankui = true;
        }
    }
	
	public void OnClickmainBtn(GameObject btn){
        Platform.HideFeatureView();
		
		MenuUIController.beginshow = BeginShow.main;
		UnityEngine.Time.timeScale = 1.0f;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	
	/// <summary>
	/// Returns to the menu scene with the level selection view.
	/// </summary>
	public void OnClicknextBtn(GameObject btn){
        Platform.HideFeatureView();
		
		MenuUIController.beginshow = BeginShow.level;
		UnityEngine.Time.timeScale = 1.0f;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	
	
	
	public void showrate(){
        // Setting isshowrate here stops showrankeui from opening the rank popup over the rating
        // popup.
        isshowrate = true;
        ratewi.alpha = 1.0f;

        scaleanima.Stop();
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		// The panel is shrunk to 0.1 and the animation is started about two frames later through
		// animplay.
		base.Invoke("animplay", Time.deltaTime*2);
	}

    public void OnClickrateyesBtn(GameObject btn) {
        ratewi.alpha = 0.0f;

        // Hides the popup, restores the game UI state, logs the rating event, and opens the
        // platform rating.
        gamebackctl.instance.BackGameUIstate();
        Platform.flurryEvent_guide_rate();
        Platform.Rating();

    }

    public void OnClickratecloseBtn(GameObject btn) {
        ratewi.alpha = 0.0f;

        gamebackctl.instance.BackGameUIstate();
    }
	
	public void animplay () {
		// Rewinds the clip and plays it forward.
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
	}
	
	public void dis_rate(){
        // Closes the rating popup without rating, like the close button.
        ratewi.alpha = 0.0f;

        gamebackctl.instance.BackGameUIstate();
	}
	
	public void disable(){
		NGUITools.SetActive(resultobj,false);
	}
}
