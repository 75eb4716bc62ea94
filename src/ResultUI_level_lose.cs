/*
 * Runs the defeat result panel: enable activates it, pays out a reduced reward and starts an
 * experience bar animation, and the three buttons leave the scene. initinfo scales the level's
 * experience and gold by the number of completed tasks, captures the old experience total as the
 * animation start, then credits experience and gold to GamePlayerprefs. Update moves curexp toward
 * endexp each frame and redraws through expshow, which calls showrankeui so the rank popup can
 * open once the bar crosses one level. Every button reloads scene 1 and leaves
 * MidLoading.loadlevel and, on some paths, MenuUIController.beginshow for the next scene to read.
 */
using UnityEngine;

public class ResultUI_level_lose : MonoBehaviour {
	
	private GameObject resultobj;
	
	public UIEventListener mainbtn;
	public UIEventListener retrybtn;
	public UIEventListener strongbtn;
	public UILabel explabel;
	public UILabel moneylabel;
	public UILabel energylabel;
	
	private GameLevel curgamelevel_info;
	
	public UISlider expslider;
	public UISprite currankflag;
	public UISprite nextrankflag;
	public UILabel exp_label;
	
	private float curexp;
	private float rateexp;
	private int endexp;
	private bool exprunflag;
	
	public UIPanel guidepanel;
	public Transform fingerflag;
	public Transform parentwi;
	public UIWidget colliderwi;
	
	private bool isshowguide;

    private bool poprankui;
    private int firstlevel;
    private bool temp_first;

    /// <summary>
    /// Wires the three click handlers and sets two button captions; the retry button keeps whatever
    /// label it already has.
    /// </summary>
    void Start(){
        Debug.Log("!! ResultUI_level_lose Start ========");
        mainbtn.onClick = OnClickMainBtn;
        retrybtn.onClick = OnClickretryBtn;
        strongbtn.onClick = OnClickstrongBtn;
        mainbtn.GetComponentInChildren<UILabel>().text = "主菜单";
        strongbtn.GetComponentInChildren<UILabel>().text = "选择战机";
    }
	
	
	/// <summary>
	/// The button is moved under parentwi before the finger is parented to it, so the finger's
	/// local offset of (24,-32) is measured from the button and the finger follows it.
	/// </summary>
	public void showguideUI () {
		guidepanel.alpha = 1.0f;
		
		strongbtn.transform.parent = parentwi;
		fingerflag.transform.parent = strongbtn.transform;
		fingerflag.transform.localPosition = new Vector3(24,-32,0);
	}
	
	public void initinfo(){
	
		curgamelevel_info = TasksController.instance.curgamelevel;
		int tasknum = TasksController.instance.GetTasknum();
		
		// The reward fraction depends on completed tasks: 1 gives 0.3, 2 gives 0.6, 3 gives 0.8,
		// and any other count, 0 included, keeps the default 0.8. Example: success_exp 100 with
		// one task shows 30.
		float rate = 0.8f;
		switch(tasknum) {
			case 1: rate = 0.3f;break;
			case 2: rate = 0.6f;break;
			case 3: rate = 0.8f;break;
		}
		
		explabel.text = "" + (int) (curgamelevel_info.success_exp * rate);
		moneylabel.text = "" + (int) (curgamelevel_info.success_gold * rate);
		
		//经验
		curexp = GamePlayerprefs.instance.allexp;
		// curexp is read before add_exp runs below, so the bar animates from the old total.
		// Example: allexp 500 and a reward of 30 run the bar from 500 to 530.
		endexp = ((int) curexp) + (int)(curgamelevel_info.success_exp * rate);
		
		// Half the reward per second makes the bar take about two seconds whatever the reward. A
		// zero reward gives a zero rate, and Update finishes at once because curexp already equals
		// endexp.
		rateexp = ((int)(curgamelevel_info.success_exp * rate))*0.5f;
		
		expshow( ((int) curexp) );
		exprunflag = true;

		energylabel.text = "" + curgamelevel_info.energy;
		
		//存储经验和金钱
		GamePlayerprefs.instance.add_exp((int)(curgamelevel_info.success_exp * rate));
		GamePlayerprefs.instance.add_money((int)(curgamelevel_info.success_gold * rate));
		
		saveAchi();
	}
	
	public void saveAchi(){
		//成就存储
		GamePlayerprefs.instance.readachievement();
		GamePlayerprefs.instance.readdailytask();
		
		//战绩存储
		GamePlayerprefs.instance.savefightinfo();
	}
	
	
		//升级时
    void Update()
    {
        // While running, curexp grows by rateexp per second. Once it reaches endexp it is clamped
        // to endexp and the flag is cleared, so the last expshow draws the exact total and later
        // frames do nothing.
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
	
	
	public void enable(bool showguide){
		// isshowguide must be set before initinfo, because initinfo's expshow reaches showrankeui,
		// which checks this flag.
		isshowguide = showguide;
		
		if(resultobj == null){
			resultobj = this.gameObject;
		}
		NGUITools.SetActive(resultobj,true);
		
		initinfo();

        MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_fail);
		
		// With the guide, colliderwi is hidden at once. Without it, colliderwi stays visible for
		// half a second until showAD hides it.
		if(showguide){
            colliderwi.alpha = 0.0f;

            showguideUI();
            GamePlayerprefs.instance.set_popsaleflag();
		}else{
            colliderwi.alpha = 1.0f;
            base.Invoke("showAD", 0.5f);
		}
	}

    public void showAD() {
        // Hides the overlay widget, then asks Platform to show its feature view and small
        // full-screen view; the button handlers hide the feature view again.
        colliderwi.alpha = 0.0f;
        Platform.ShowFeatureView();
        Platform.ShowFullScreenSmall();
    }

    /// <summary>
    /// 经验进度更新,可能会伴随升级
    /// </summary>
    public void expshow(int expnum)
    {
        expdata ed = GamePlayerprefs.instance.GetExp(expnum);
        // GetExp turns a total into level, progress and rank names. From level 19 up, the bar is
        // full, the label is empty and the next-rank icon is hidden. Below that, levels 15 and up
        // use 56x48 icons and levels under 14 use 40x44. Level 14 is handled separately: the
        // current icon is 40x44 and the next one, level 15, is 56x48.
        if (ed.level >= 19)
        {
            expslider.value = 1.0f;
            exp_label.text = "";
            currankflag.spriteName = "19." + ed.name;

            nextrankflag.enabled = false;

            currankflag.SetDimensions(56, 48);
            nextrankflag.SetDimensions(56, 48);
        }
        else
        {
            expslider.value = ed.curexp * 1.0f / ed.maxexp;
            exp_label.text = "" + ed.curexp + "/" + ed.maxexp;
            currankflag.spriteName = "" + ed.level + "." + ed.name;
            nextrankflag.spriteName = "" + (ed.level + 1) + "." + ed.nextname;

            if (ed.level >= 15)
            {
                currankflag.SetDimensions(56, 48);
                nextrankflag.SetDimensions(56, 48);
            }
            else if (ed.level < 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(40, 44);
            }

            if (ed.level == 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(56, 48);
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
        // The first call that gets past the guard records the starting level. The popup opens
        // once, on the first call where the level is exactly one above it; a jump of two levels
        // between frames would not match. While the guide is shown, nothing is recorded or opened.
        if (poprankui || isshowguide) { return; }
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
	
	
	public void OnClickMainBtn(GameObject btn){
        Platform.HideFeatureView();

		// Time scale is reset before loading because the menu scene would otherwise keep whatever
		// scale the battle left.
		MenuUIController.beginshow = BeginShow.main;
		UnityEngine.Time.timeScale = 1.0f;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	
	public void OnClickretryBtn(GameObject btn){
        Platform.HideFeatureView();

		// If DecEnergy succeeds for the level's cost, it reports event code 9, reloads with
		// loadlevel 2 and clears GlobalInf.gameover. Otherwise it sends the player to the menu
		// with the level_energy view instead.
		if(GamePlayerprefs.instance.DecEnergy(curgamelevel_info.energy)){
            Platform.flurryEvent_level(GlobalInf.CurrentLevel, 9);
			Application.LoadLevel(1);
			MidLoading.loadlevel = 2;
			GlobalInf.gameover = false;
		}else{
			MenuUIController.beginshow = BeginShow.level_energy;
			UnityEngine.Time.timeScale = 1.0f;
			Application.LoadLevel(1);
			MidLoading.loadlevel = 0;
		}
		
	}
	
	public void OnClickstrongBtn(GameObject btn){
        Platform.HideFeatureView();

		// Sends the player to the garage view of the menu scene.
		MenuUIController.beginshow = BeginShow.garage;
		UnityEngine.Time.timeScale = 1.0f;
		Application.LoadLevel(1);
		MidLoading.loadlevel = 0;
	}
	
	
	public void disable(){
		// resultobj is only assigned in enable, so disable relies on enable having run first.
		NGUITools.SetActive(resultobj,false);
	}
}
