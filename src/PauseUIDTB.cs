/*
 * Pause screen for the DTB mode. It shows the task timer and two five-row scoreboards, one for
 * enemies and one for friendlies including the player. enable calls init_ui_info before activating
 * the screen. init_ui_info pulls fight info from AIPool and FriendPool, appends the player's
 * entry, sorts both lists with sortinfo, fills the rows and totals building kills as each side's
 * score. Continue hands resuming to GameUIController.disable_pause_dtb, quit ends the match and
 * shows the DTB result, and settings hides this screen and opens the options screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUIDTB : MonoBehaviour {

	/// <summary>
	/// Cached by enable and used by disable.
	/// </summary>
	private GameObject pauseobj;
    public UIEventListener continuebtn;
    public UIEventListener quitbtn;
    public UIEventListener settingbtn;

    public UILabel timelabel;
 
    //敌方战斗信息
    private List<planefightinfo> enemyfightinfo;
    //我方战斗信息
    private List<planefightinfo> frifightinfo;

    /// <summary>
    /// Rows 0 to 4 are always written, whatever the list sizes, so each list needs at least five
    /// entries.
    /// </summary>
    public List<UIfightinfo> infoLabelsFri;
    public List<UIfightinfo> infoLabelsAI;

    public UILabel friScore;
    public UILabel aiScore;

    // Use this for initialization
    void Start()
   {
       Debug.Log("!! PauseUIDTB Start ======");
       continuebtn.onClick = OnClickcontinueBtn;
       quitbtn.onClick = OnClickquitBtn;
       settingbtn.onClick = OnClicksetBtn;

       // Button captions are set on the first label found under each button.
       continuebtn.GetComponentInChildren<UILabel>().text = "继续";
       quitbtn.GetComponentInChildren<UILabel>().text = "退出";
       settingbtn.GetComponentInChildren<UILabel>().text = "设置";
       //--------------设置UI-----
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
       if (transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/building"))
       {
           transform.Find("Defend the base/midarea/JS_diKuang01/details_enemy/building").GetComponentInChildren<UILabel>().text = "建筑";
       }
       if (transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/building"))
       {
           transform.Find("Defend the base/midarea/JS_diKuang01/details_fri/building").GetComponentInChildren<UILabel>().text = "建筑";
       }
    }


    //初始化文字
    public void init_ui_info()
    {
        // The timer shows the current task's TimeCal as formatted by MyMath.TimeSet.
        timelabel.text = MyMath.TimeSet(TasksController.instance.CurTask.TimeCal);
        enemyfightinfo = AIPool.instance.GetFightInfo();
        frifightinfo = FriendPool.instance.GetFightInfo();
        // The player's entry is added to the list returned by FriendPool; its planeindex of -1
        // marks it when the rows are filled.
        frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
        sortinfo();
        int enemycount = 0;
        int fricount = 0;
        // Only the first five sorted entries are shown and added to the scores; any later entries
        // are neither displayed nor counted.
        for (int i = 0; i < 5; i++)
        {
            if (i < enemyfightinfo.Count)
            {
                enemycount += enemyfightinfo[i].selfinfo.killnum_build;
                // The rank number is i + 1, and the name is looked up by planeindex in
                // GlobalInf.ai_names.
                infoLabelsAI[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
                infoLabelsAI[i].kill.text = string.Empty + enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].death.text = string.Empty + enemyfightinfo[i].selfinfo.diednum;
                infoLabelsAI[i].build.text = string.Empty + enemyfightinfo[i].selfinfo.killnum_build;
            }
            else
            {
                infoLabelsAI[i].name.text = string.Empty;
                infoLabelsAI[i].kill.text = string.Empty;
                infoLabelsAI[i].death.text = string.Empty;
                infoLabelsAI[i].build.text = string.Empty;
            }
            if (i < frifightinfo.Count)
            {
                fricount += frifightinfo[i].selfinfo.killnum_build;
                // A planeindex of -1 marks the player's row, which gets its own text and sprite.
                // Other rows and empty rows alternate between two sprites by even or odd index.
                if (frifightinfo[i].planeindex == -1)
                {
                    infoLabelsFri[i].name.text = (i + 1) + ". " + "你";
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
                }
                else
                {
                    infoLabelsFri[i].name.text = (i + 1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
                    if (i % 2 == 0)
                    {
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    }
                    else
                    {
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                    }
                }
                infoLabelsFri[i].kill.text = string.Empty + frifightinfo[i].selfinfo.killnum_plane;
                infoLabelsFri[i].death.text = string.Empty + frifightinfo[i].selfinfo.diednum;
                infoLabelsFri[i].build.text = string.Empty + frifightinfo[i].selfinfo.killnum_build;
            }
            else
            {
                infoLabelsFri[i].name.text = string.Empty;
                infoLabelsFri[i].kill.text = string.Empty;
                infoLabelsFri[i].death.text = string.Empty;
                infoLabelsFri[i].build.text = string.Empty;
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

        // Each score is the sum of killnum_build over the shown rows; for example, rows with 3, 1
        // and 0 give 4.
        aiScore.text = "分数:" + enemycount;
        friScore.text = "分数:" + fricount;
    }

    /// <summary>
    /// Bubble sort in place on both lists: killnum_build descending, then killnum_plane descending,
    /// then diednum ascending. k keeps the index of the last swap, and the next pass stops there
    /// because everything after it is in place. Trace builds [1,3,2]: pass one swaps at 0 and 1,
    /// giving [3,2,1] with k=1; pass two makes no swap, so k=0 ends the loop. Lists of zero or one
    /// entry skip the loop, and ties on all three keys keep their order.
    /// </summary>
    public void sortinfo()
    {
        int count = enemyfightinfo.Count - 1;
        int k;
        while (count > 0)
        {
            k = 0;
            for (int i = 0; i < count; ++i)
            {
                if (enemyfightinfo[i].selfinfo.killnum_build < enemyfightinfo[i + 1].selfinfo.killnum_build)
                {
                    k = i;   // 记录交换的位置  
                    planefightinfo temp = enemyfightinfo[i];
                    enemyfightinfo[i] = enemyfightinfo[i + 1];
                    enemyfightinfo[i + 1] = temp;
                }
                else if (enemyfightinfo[i].selfinfo.killnum_build == enemyfightinfo[i + 1].selfinfo.killnum_build)
                {
                    if (enemyfightinfo[i].selfinfo.killnum_plane < enemyfightinfo[i + 1].selfinfo.killnum_plane)
                    {
                        k = i;   // 记录交换的位置  
                        planefightinfo temp = enemyfightinfo[i];
                        enemyfightinfo[i] = enemyfightinfo[i + 1];
                        enemyfightinfo[i + 1] = temp;
                    }
                    else if (enemyfightinfo[i].selfinfo.killnum_plane == enemyfightinfo[i + 1].selfinfo.killnum_plane)
                    {
                        if (enemyfightinfo[i].selfinfo.diednum > enemyfightinfo[i + 1].selfinfo.diednum)
                        {
                            k = i;   // 记录交换的位置  
                            planefightinfo temp = enemyfightinfo[i];
                            enemyfightinfo[i] = enemyfightinfo[i + 1];
                            enemyfightinfo[i + 1] = temp;
                        }
                    }
                }
            }

            count = k;  // 下一趟交换的有序序列为0到k-1  
        }

        // The friendly list, including the player's entry, is sorted with the same keys and
        // early-exit rule.
        count = frifightinfo.Count - 1;
        while (count > 0)
        {
            k = 0;
            for (int i = 0; i < count; ++i)
            {
                if (frifightinfo[i].selfinfo.killnum_build < frifightinfo[i + 1].selfinfo.killnum_build)
                {
                    k = i;   // 记录交换的位置  
                    planefightinfo temp = frifightinfo[i];
                    frifightinfo[i] = frifightinfo[i + 1];
                    frifightinfo[i + 1] = temp;
                }
                else if (frifightinfo[i].selfinfo.killnum_build == frifightinfo[i + 1].selfinfo.killnum_build)
                {
                    if (frifightinfo[i].selfinfo.killnum_plane < frifightinfo[i + 1].selfinfo.killnum_plane)
                    {
                        k = i;   // 记录交换的位置  
                        planefightinfo temp = frifightinfo[i];
                        frifightinfo[i] = frifightinfo[i + 1];
                        frifightinfo[i + 1] = temp;
                    }
                    else if (frifightinfo[i].selfinfo.killnum_plane == frifightinfo[i + 1].selfinfo.killnum_plane)
                    {
                        if (frifightinfo[i].selfinfo.diednum > frifightinfo[i + 1].selfinfo.diednum)
                        {
                            k = i;   // 记录交换的位置  
                            planefightinfo temp = frifightinfo[i];
                            frifightinfo[i] = frifightinfo[i + 1];
                            frifightinfo[i + 1] = temp;
                        }
                    }
                }
            }

            count = k;  // 下一趟交换的有序序列为0到k-1  
        }
    }

    public void OnClickcontinueBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
        // GameUIController restores time scale, hides this screen, steps the UI state back and
        // resumes sounds.
        GameUIController.instance.disable_pause_dtb();
    }

    public void OnClickquitBtn(GameObject btn)
    {
        // These flags end the match, and GlobalInf.gameover also stops a pending relive prompt
        // from appearing in GameUIController.ablerelive.
        PlaneMoveController.instance.isdied = true;
        TasksController.instance.is_gameover = true;
        GlobalInf.gameover = true;
        MonoInstance<AudioController>.instance.stopgamemusic();
        // Time scale is restored before the result screen opens; enable_result_dtb then stops all
        // sounds and sets the result state.
        Time.timeScale = 1f;
        disable();
        GameUIController.instance.enable_result_dtb();
    }

    public void OnClicksetBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
        // The screen hides itself first; GameUIController.disable_optionui re-enables it (and so
        // refreshes the tables) when curstate is pausedtb.
        disable();
        GameUIController.instance.enable_optionui();
    }

    //可见
    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        // Rows are filled before the object becomes active, and every enable, including the one
        // after the options screen closes, refreshes them.
        init_ui_info();
        NGUITools.SetActive(pauseobj, true);
    }
    //不可见
    public void disable()
    {
        // Uses the object cached by enable.
        NGUITools.SetActive(pauseobj, false);
    }

    #region

    //显示子控件
    void OnShowChild(Transform parent)
    {
        // Debug helper: logs every child's name, recursing depth-first.
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    /// <summary>
    /// 显示文字
    /// </summary>
    /// <param name="transform"></param>
    void OnShowText(Transform transform)
    {
        // Logs each label's parent name, its own name and its text.
        UILabel[] labels = transform.GetComponentsInChildren<UILabel>();

        for (int i = 0; i < labels.Length; i++)
        {
            Debug.Log("!!字体父对象的名字是：" + labels[i].transform.parent.name + "字体的名字是：" + labels[i].transform.name + "字体是" + labels[i].text);
        }
    }

    #endregion

}
