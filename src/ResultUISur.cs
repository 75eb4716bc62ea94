/*
 * Shows the end-of-run result panel for the survival challenge. enable activates the panel and
 * calls initinfo, which fills the wave labels. rewardShow then reads this run's rewards from
 * per-wave tables, grants them and starts the experience bar animation, and saveAchi updates the
 * achievement and daily-task counters. After that, Update moves curexp toward endexp each frame
 * and redraws through expshow, which calls showrankeui so the rank-up panel can open once. Half a
 * second after enable, showad clears colliderwi and calls the Platform views.
 */
using UnityEngine;

public class ResultUISur : MonoBehaviour {

    /// <summary>
    /// Object toggled by enable and disable; it is set to this component's own GameObject on the
    /// first enable call.
    /// </summary>
    GameObject pauseobj;

    public UIEventListener mainbtn;        // 主菜单btn

    public UILabel wavelabel;
    public UILabel bestlabel;

    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// curexp, rateexp, endexp and exprunflag drive the bar animation in Update: curexp climbs by
    /// rateexp per second until it reaches endexp, and exprunflag then stops the loop.
    /// </summary>
    float curexp;
    float rateexp;
    int endexp;
    bool exprunflag = false;

    public SurData cursurdata;
    public UILabel explabel;
    public UILabel moneylabel;
    public GameObject[] rewardobj;
    public GameObject diamondobj;
    public UILabel diamondlabel;
    public GameObject pieceobj;
    public Piece_item pieceitem;
    public UIWidget colliderwi;

    int finishwave;
    /// <summary>
    /// poprankui, firstlevel and temp_first make showrankeui open the rank-up panel at most once
    /// per instance, measured against the level seen on its first call.
    /// </summary>
    bool poprankui=false;
    int firstlevel;
    bool temp_first = false;

    void Start()
    {
        Debug.Log("!! ResultUISur Start =======");
        mainbtn.onClick = OnClickmainBtn;
        mainbtn.GetComponentInChildren<UILabel>().text = "主菜单";
        #region
        // Each label is renamed only when its child path exists, because transform.Find returns
        // null for a missing path.
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/name"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/name").GetComponentInChildren<UILabel>().text = "姓名";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/name"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/name").GetComponentInChildren<UILabel>().text = "姓名";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/kill"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/kill").GetComponentInChildren<UILabel>().text = "杀了";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/kill"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/kill").GetComponentInChildren<UILabel>().text = "杀了";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/death"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/death").GetComponentInChildren<UILabel>().text = "死亡";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/death"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/death").GetComponentInChildren<UILabel>().text = "死亡";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/Building"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/Building").GetComponentInChildren<UILabel>().text = "建筑";
        }
        if (transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/Building"))
        {
            transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/Building").GetComponentInChildren<UILabel>().text = "建筑";
        }  
        #endregion
    }

    void Update()
    {
        if (exprunflag)
        {
            // Once curexp reaches endexp it is clamped to exactly endexp, so the last frame shows
            // the true total. rateexp is half the gain, so the bar takes about two seconds: a gain
            // of 300 moves 150 per second. A gain of 0 stops the animation on the first frame.
            if (curexp < endexp)
            {
                curexp += Time.deltaTime * rateexp;
            }
            else
            {
                curexp = endexp;
                exprunflag = false;
            }
            expshow((int)curexp);
        }
    }

    public void initinfo()
    {
        // A negative curwave is clamped to 0 because finishwave indexes the per-wave reward lists
        // in rewardShow; the wave label still uses curwave + 1 directly.
        if (TasksController.instance.curwave < 0)
        {
            finishwave = 0;
        }
        else
        {
            finishwave = TasksController.instance.curwave;
        }

        wavelabel.text = "" + (TasksController.instance.curwave + 1);
        // The best wave shown is the larger of the stored best for this mode and this run's count,
        // so a new record shows before rewardShow stores it with setsurbestwave.
        bestlabel.text = "" + Mathf.Max(GamePlayerprefs.instance.readsurbestwave(GlobalInf.chanllenge_mode), TasksController.instance.curwave + 1);

        if (finishwave > 3)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f);
        }
        rewardShow();
        saveAchi();
    }

    public void saveAchi()
    {
        GamePlayerprefs.instance.readachievement();
        GamePlayerprefs.instance.readdailytask();
        GamePlayerprefs.instance.savefightinfo();
        GamePlayerprefs.instance.additemachi(10, 1);

        // Modes 0, 1 and 2 store the waves reached under item ids 11, 12 and 13; any other mode
        // skips this step.
        switch (GlobalInf.chanllenge_mode)
        {
            case 0:
                GamePlayerprefs.instance.saveitemachi(11, TasksController.instance.curwave + 1);
                break;
            case 1:
                GamePlayerprefs.instance.saveitemachi(12, TasksController.instance.curwave + 1);
                break;
            case 2:
                GamePlayerprefs.instance.saveitemachi(13, TasksController.instance.curwave + 1);
                break;
        }
     
        GamePlayerprefs.instance.savedailytask(2, 1);
    }
    
    public void rewardShow()
    {
        cursurdata = DataController.instance.surdata[GlobalInf.chanllenge_mode];

        // cal is 300 minus TimeCal and picks the reported bucket: below 60 gives 1, below 180
        // gives 2, otherwise 3. For example, TimeCal 200 gives cal 100 and bucket 2.
        float cal = 300f - TasksController.instance.survivalchanllenge.TimeCal;
        if (cal < 60)
        {
            Platform.flurryEvent_challenge(1, GlobalInf.chanllenge_mode, 1);
        }
        else if (cal < 180)
        {
            Platform.flurryEvent_challenge(1, GlobalInf.chanllenge_mode, 2);
        }
        else
        {
            Platform.flurryEvent_challenge(1, GlobalInf.chanllenge_mode, 3);
        }

        // The animation starts from allexp as read here, before add_exp is called further down,
        // and ends at that value plus this wave's experience.
        curexp = GamePlayerprefs.instance.allexp;
        endexp = (int)curexp + cursurdata.explist[finishwave];
        rateexp = cursurdata.explist[finishwave] / 2f;
        expshow((int)curexp);
        exprunflag = true;

        // A gem reward of zero or less is raised to 1 in the loaded table entry, so both the label
        // and add_diamond see at least one.
        if (cursurdata.gemlist[finishwave] <= 0)
        {
            cursurdata.gemlist[finishwave] = 1;
        }

        explabel.text = "" + cursurdata.explist[finishwave];
        moneylabel.text = "" + cursurdata.moneylist[finishwave];
        diamondlabel.text = "" + cursurdata.gemlist[finishwave];

        // A piecelist value of -1 means no drop. Otherwise Random.Range(1, 101) yields 1 to 100,
        // so gailvlist works as a percent chance: a value of 30 passes for rolls 1 through 30.
        if (cursurdata.piecelist[finishwave] != -1)  // 随机
        {
            int rand = Random.Range(1, 101);
            if (rand <= cursurdata.gailvlist[finishwave])
            {
                GamePlayerprefs.instance.readpiece();
                PieceData d = DataController.instance.Getpiece(cursurdata.piecelist[finishwave]);
                pieceitem.enable(d, 1);
                GamePlayerprefs.instance.addpiece(d.id, 1);
            }
            else
            {
                NGUITools.SetActive(pieceobj, false);
            }
        }
        else
        {
            NGUITools.SetActive(pieceobj, false);
        }

        GamePlayerprefs.instance.add_exp(cursurdata.explist[finishwave]);
        GamePlayerprefs.instance.add_money(cursurdata.moneylist[finishwave]);
        GamePlayerprefs.instance.add_diamond(cursurdata.gemlist[finishwave]);
        GamePlayerprefs.instance.setsurbestwave(GlobalInf.chanllenge_mode, TasksController.instance.curwave + 1);
        Platform.flurryEvent_sur(TasksController.instance.curwave + 1);
    }

    public void expshow(int expnum) // 显示经验
    {
        expdata d = GamePlayerprefs.instance.GetExp(expnum);
        if (d.level >= 19)
        {
            expslider.value = 1f;
            exp_label.text = "";
            currankflag.spriteName = "19." + d.name;
            nextrankflag.enabled = false;
            currankflag.SetDimensions(56, 48);
            nextrankflag.SetDimensions(56, 48);
        }
        else
        {
            expslider.value = (float)d.curexp / d.maxexp;
            exp_label.text = "" + d.curexp + "/" + d.maxexp;
            currankflag.spriteName = "" + d.level + '.' + d.name;
            nextrankflag.spriteName = "" + (d.level + 1) + '.' + d.nextname;

            #region            
            // Levels 15 and up use 56 by 48 icons and levels below 14 use 40 by 44. Level 14 uses
            // 40 by 44 for its own icon but 56 by 48 for the next one, because the next rank is
            // 15.
            if (d.level >= 15)
            {
                currankflag.SetDimensions(56, 48);
                nextrankflag.SetDimensions(56, 48);
            }
            else if (d.level < 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(40, 44);
            }
            if (d.level == 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(56, 48);
            }
            #endregion
        }
        showrankeui(d.level);
    }

    public void showrankeui(int level)
    {
        if (poprankui)
        {
            return;
        }
        if (!temp_first)
        {
            firstlevel = level;
            temp_first = true;
        }
        // The panel fires only when the displayed level is exactly one above the baseline. With a
        // baseline of 6, level 7 opens it and sets poprankui, so later calls return early.
        if (level == firstlevel + 1)
        {
            GameUIController.instance.enable_rankui();
            poprankui = true;
        }
    }

    public void OnClickmainBtn(GameObject btn) // 点击主菜单按钮
    {
        Platform.HideFeatureView();
        MenuUIController.beginshow = BeginShow.main;
        // Time scale is reset to 1 before scene 1 loads, so the menu does not start with a stopped
        // clock; static fields keep their values across the scene change.
        Time.timeScale = 1;
        Application.LoadLevel(1);
        MidLoading.loadlevel = 0;
    }

    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        NGUITools.SetActive(pauseobj, true);
        initinfo();

        colliderwi.alpha = 1;
        // showad is invoked by its name as a string, so renaming that method silently breaks this
        // delay; colliderwi stays opaque until showad clears it.
        Invoke("showad", 0.5f);
    }

    public void showad()
    {
        colliderwi.alpha = 0;
        Platform.ShowFeatureView();
        Platform.ShowFullScreenSmall();
    }

    public void disable()
    {
        NGUITools.SetActive(pauseobj, false);
    }

}
