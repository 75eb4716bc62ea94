/*
 * Shows the end-of-match result panel for the team deathmatch challenge. enable calls
 * init_ui_info, which gathers both teams' fight records, adds the player's own record to the
 * friendly list and sorts both lists. It then fills five score rows per side, sums kills to decide
 * iswin and records the player's sorted row in ranknum. rewardShow then scales the challenge
 * rewards by that rank and by time, grants them and starts the experience animation that Update
 * drives through expshow and showrankeui. saveAchi updates the achievement and daily-task
 * counters. sortinfo must run before the rows are filled, and iswin and ranknum must be set before
 * rewardShow reads them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultUITDM : MonoBehaviour {

    GameObject pauseobj;

    public UIEventListener mainbtn;        // 主菜单btn

    /// <summary>
    /// Fight records for the enemy and friendly teams in this match; sortinfo reorders them in
    /// place.
    /// </summary>
    List<planefightinfo> enemyfightinfo;
    List<planefightinfo> frifightinfo;
    /// <summary>
    /// Row widgets for each team. init_ui_info writes rows 0 to 4, so each list needs at least five
    /// entries.
    /// </summary>
    public List<UIfightinfo> infoLabelsFri;
    public List<UIfightinfo> infoLabelsAI;
    public UILabel friScore;
    public UILabel aiScore;
    public GameObject titlename;
    public UILabel falsename;

    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// Animation state for the bar: Update raises curexp by rateexp per second until it reaches
    /// endexp, and exprunflag then turns off.
    /// </summary>
    float curexp;
    float rateexp;
    int endexp;
    bool exprunflag = false;

    public ChallengeData challdata;
    public UILabel explabel;
    public UILabel moneylabel;
    public GameObject diamondobj;
    public UILabel diamondlabel;
    public GameObject[] rewardobj;
    public GameObject pieceobj;
    public Piece_item pieceitem;

    /// <summary>
    /// Both are set in init_ui_info and read by rewardShow: iswin picks the reward branch and
    /// ranknum picks the entry in resultratio.
    /// </summary>
    bool iswin;
    int ranknum;
    public UIWidget colliderwi;
    /// <summary>
    /// Together with firstlevel and temp_first, lets showrankeui open the rank-up panel at most
    /// once per instance.
    /// </summary>
    bool poprankui = false;
    int firstlevel;
    bool temp_first = false;

    void Start()
    {
        Debug.Log("!! ResultUITDM Start =====");
        mainbtn.onClick = OnClickmainBtn;
        mainbtn.GetComponentInChildren<UILabel>().text = "主菜单";
        #region
        // Each header is set only if its child path exists, because transform.Find returns null
        // otherwise.
        if (transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_fri/name"))
        {
            transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_fri/name").GetComponentInChildren<UILabel>().text = "姓名";
        }
        if (transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_enemy/name"))
        {
            transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_enemy/name").GetComponentInChildren<UILabel>().text = "姓名";
        }
        if (transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_fri/kill"))
        {
            transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_fri/kill").GetComponentInChildren<UILabel>().text = "杀了";
        }
        if (transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_enemy/kill"))
        {
            transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_enemy/kill").GetComponentInChildren<UILabel>().text = "杀了";
        }
        if (transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_enemy/death"))
        {
            transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_enemy/death").GetComponentInChildren<UILabel>().text = "死亡";
        }
        if (transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_fri/death"))
        {
            transform.Find("Teamdeathmatch/midarea/JS_diKuang01/details_fri/death").GetComponentInChildren<UILabel>().text = "死亡";
        } 
        #endregion
    }

    void Update()
    {
        if (exprunflag)
        {
            // rateexp is half the gain, so the bar fills in about two seconds: a gain of 48 runs
            // at 24 per second. The final frame clamps to endexp.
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

    public void init_ui_info()
    {
        enemyfightinfo = AIPool.instance.GetFightInfo();
        frifightinfo = FriendPool.instance.GetFightInfo();
        // The player's record joins the friendly list, so it is sorted, shown and summed alongside
        // teammates.
        frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());

        // Sorting first makes row i the i-th best, and both the row numbers and ranknum depend on
        // that.
        sortinfo();
		
		int aiS=0;
		int friS=0;

        // Exactly five rows are drawn per side. Records past the fifth are neither shown nor added
        // to the team score, and any missing records leave blank rows.
        for (int i = 0; i < 5; i++)
        {
            if (i < enemyfightinfo.Count)
            {
				aiS+=enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
                infoLabelsAI[i].kill.text = "" + enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].death.text = "" + enemyfightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsAI[i].name.text = "";
                infoLabelsAI[i].kill.text = "";
                infoLabelsAI[i].death.text = "";
            }

            if (i < frifightinfo.Count)
            {
				friS+=frifightinfo[i].selfinfo.killnum_plane;
                // An entry with planeindex -1 is labelled as the player, and its sorted position
                // becomes ranknum. Other entries look up their name in fri_names by planeindex.
                if (frifightinfo[i].planeindex == -1)
                {
                    ranknum = i;
                    infoLabelsFri[i].name.text = (i + 1) + ". " + "你";
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
                }
                else
                {
                    infoLabelsFri[i].name.text = (i + 1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
                    // Teammate rows and empty rows alternate backgrounds by row parity, even rows
                    // B and odd rows A, while the player's row uses C.
                    if (i % 2 == 0)
                    {
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    }
                    else
                    {
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                    }
                }
                infoLabelsFri[i].kill.text = "" + frifightinfo[i].selfinfo.killnum_plane;
                infoLabelsFri[i].death.text = "" + frifightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsFri[i].name.text = "";
                infoLabelsFri[i].kill.text = "";
                infoLabelsFri[i].death.text = "";
                if (i % 2 == 0)
                {
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                }
                else
                {
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                }
            }
        }
        
        aiScore.text = "分数:" + aiS;
        friScore.text = "分数:" + friS;

        // Ties count as a win but a scoreless team does not: 3 to 3 wins, 0 to 0 loses, and 3 to
        // an enemy 4 loses.
        if (aiS <= friS && friS != 0)
        {
            falsename.enabled = false;
            NGUITools.SetActive(titlename, true);
            iswin = true;
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 4);
            MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f);
        }
        else
        {
            falsename.enabled = true;
            NGUITools.SetActive(titlename, false);
            iswin = false;
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 5);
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
        // Besides the shared counters, item 14 is increased by the player's own plane kills.
        GamePlayerprefs.instance.additemachi(14, plane_smothfollow.instance.fightinfo.killnum_plane);
        GamePlayerprefs.instance.savedailytask(2, 1);
    }

    public void rewardShow()
    {
        challdata = DataController.instance.tdmdata[GlobalInf.chanllenge_mode].challdata;
        // resultratio is indexed by the player's sorted row, so it must hold an entry for every
        // row the player can occupy.
        float rankratio = DataController.instance.resultratio[ranknum];
        // timeratio is (300 minus TimeCal) divided by 300, so TimeCal 120 gives 0.6. The same
        // difference, 180 here, falls into bucket 3 below, since the buckets split at 60 and 180.
        float timeratio = (300f - TasksController.instance.teamdeathmatch.TimeCal) / 300f;

        float cal = 300f - TasksController.instance.teamdeathmatch.TimeCal;
        if (cal < 60)
        {
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 1);
        }
        else if (cal < 180)
        {
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 2);
        }
        else
        {
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 3);
        }

        // On a win, each reward is base times rankratio times timeratio, truncated to int and
        // raised to at least 1. For example, exp 100 with rankratio 0.8 and timeratio 0.6 gives
        // 48.
        if (iswin)
        {
            int showexp = (int)(challdata.exp * rankratio * timeratio);
            int showdiamond = (int)(challdata.diamond * rankratio * timeratio);
            int showmoney = (int)(challdata.money * rankratio * timeratio);

            if (showexp <= 0)
            {
                showexp = 1;
            }
            if (showmoney <= 0)
            {
                showmoney = 1;
            }
            if (showdiamond <= 0)
            {
                showdiamond = 1;
            }
            // The animation starts from allexp as read here, before add_exp runs at the end of
            // this branch.
            curexp = GamePlayerprefs.instance.allexp;
            endexp = (int)curexp + showexp;
            rateexp = showexp / 2f;
            expshow((int)curexp);
            exprunflag = true;
            explabel.text = "" + showexp;
            moneylabel.text = "" + showmoney;
            diamondlabel.text = "" + showdiamond;


            // A drop id of -1 means no piece. Otherwise a roll of 1 to 100 succeeds when it is at
            // most gailv, so gailv works as a percent chance.
            if (challdata.dropitem.dropid != -1)  // 随机
            {
                int rand = Random.Range(1, 101);
                if (rand <= challdata.dropitem.gailv)
                {
                    GamePlayerprefs.instance.readpiece();
                    PieceData d = DataController.instance.Getpiece(challdata.dropitem.dropid);
                    pieceitem.enable(d,1);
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

            GamePlayerprefs.instance.add_exp(showexp);
            GamePlayerprefs.instance.add_money(showmoney);
            GamePlayerprefs.instance.add_diamond(showdiamond);

        }
        else
        {
            // A loss uses the false base values with the same scaling and the same floor of 1. It
            // grants no diamonds or pieces and hides both of their widgets.
            int showexp = (int)(challdata.falseexp * rankratio * timeratio);
            int showmoney = (int)(challdata.falsemoney * rankratio * timeratio);

            if (showexp <= 0)
            {
                showexp = 1;
            }
            if (showmoney <= 0)
            {
                showmoney = 1;
            }
            curexp = GamePlayerprefs.instance.allexp;
            endexp = (int)curexp + showexp;
            rateexp = showexp / 2f;
            expshow((int)curexp);
            exprunflag = true;
            explabel.text = "" + showexp;
            moneylabel.text = "" + showmoney;

            NGUITools.SetActive(diamondobj, false);

            NGUITools.SetActive(pieceobj, false);

            GamePlayerprefs.instance.add_exp(showexp);
            GamePlayerprefs.instance.add_money(showmoney);
        }
    }

    public void sortinfo()
    {
        // Each pass is a bubble sort: kills descending, and on equal kills, deaths ascending.
        // endindex shrinks to the last swap position because everything after it is already in
        // place, and a pass with no swap ends the loop. Example: (2 kills, 1 death), (5,3), (5,0)
        // becomes (5,3), (5,0), (2,1) after the first pass, then (5,0), (5,3), (2,1).
        int endindex = enemyfightinfo.Count - 1;
        int lastindex, i;
        planefightinfo temp;

        while (endindex > 0)
        {
            lastindex = 0;
            for (i = 0; i < endindex; ++i)
            {
                if (enemyfightinfo[i].selfinfo.killnum_plane < enemyfightinfo[i + 1].selfinfo.killnum_plane)
                {
                    lastindex = i;
                    //交换
                    temp = enemyfightinfo[i];
                    enemyfightinfo[i] = enemyfightinfo[i + 1];
                    enemyfightinfo[i + 1] = temp;
                }
                else if (enemyfightinfo[i].selfinfo.killnum_plane == enemyfightinfo[i + 1].selfinfo.killnum_plane)
                {
                    if (enemyfightinfo[i].selfinfo.diednum > enemyfightinfo[i + 1].selfinfo.diednum)
                    {
                        lastindex = i;
                        //交换
                        temp = enemyfightinfo[i];
                        enemyfightinfo[i] = enemyfightinfo[i + 1];
                        enemyfightinfo[i + 1] = temp;
                    }
                }
            }
            endindex = lastindex;
        }


        // The friendly list, including the player's record, is sorted by the same rules; lists of
        // zero or one record skip the loop.
        endindex = frifightinfo.Count - 1;
        while (endindex > 0)
        {
            lastindex = 0;
            for (i = 0; i < endindex; ++i)
            {
                if (frifightinfo[i].selfinfo.killnum_plane < frifightinfo[i + 1].selfinfo.killnum_plane)
                {
                    lastindex = i;
                    //交换
                    planefightinfo temp2 = frifightinfo[i];
                    frifightinfo[i] = frifightinfo[i + 1];
                    frifightinfo[i + 1] = temp2;
                }
                else if (frifightinfo[i].selfinfo.killnum_plane == frifightinfo[i + 1].selfinfo.killnum_plane)
                {
                    if (frifightinfo[i].selfinfo.diednum > frifightinfo[i + 1].selfinfo.diednum)
                    {
                        lastindex = i;
                        //交换
                        planefightinfo temp2 = frifightinfo[i];
                        frifightinfo[i] = frifightinfo[i + 1];
                        frifightinfo[i + 1] = temp2;
                    }
                }
            }
            endindex = lastindex;
        }
    }

    public void expshow(int expnum) // 显示经验
    {
        expdata d = GamePlayerprefs.instance.GetExp(expnum);
        // Level 19 and above shows a full bar and no counter, and hides the next-rank icon. Below
        // that, the bar is curexp over maxexp, and sprite names join level and rank name with a
        // dot.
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
            // Level 14 mixes sizes because its next rank, 15, uses the larger 56 by 48 icon.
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
        // This runs on every animated frame, so the rank-up check sees each displayed level in
        // turn.
        showrankeui(d.level);
    }

    public void showrankeui(int level)
    {
        if (poprankui)
        {
            return;
        }
        // The first level seen, from allexp before the reward is added, becomes the baseline.
        if (!temp_first)
        {
            firstlevel = level;
            temp_first = true;
        }
        // The panel opens only when the displayed level is exactly one above the baseline. With a
        // baseline of 9, level 10 opens it and sets poprankui.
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
        // Time scale is reset to 1 before scene 1 loads, so the menu runs at normal speed.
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
        init_ui_info();

        colliderwi.alpha = 1;
        // showad is called by its name as a string, so renaming it breaks this delay silently.
        // colliderwi stays opaque for the 0.5 seconds before showad clears it.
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


#region 显示对象的所有字体（字体名称和字体内容）
    /// <summary>
    /// Logs each descendant's name together with its parent's name, walking the hierarchy depth
    /// first by recursion.
    /// </summary>
    void OnShowChild(Transform parent)  // 输出对象下所有子对象的名字
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    void OnShowText(Transform transform)   // 输出对象中字体的名称和内容
    {
        // GetComponentsInChildren also returns labels on this transform itself and, by default,
        // only active ones.
        UILabel[] t = transform.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < t.Length; ++i)
        {
            Debug.Log("!!字体父对象的名字是：" + t[i].transform.parent.name + "字体的名字是：" + t[i].transform.name + "字体是" + t[i].text);
        }
    }
#endregion
  
}
