/*
 * Central switchboard for the in-game screens. Each enable_* method shows one screen and records a
 * matching GameUIState in gamebackctl. Each pause disable_* method reverses this: it hides the
 * feature view, sets time scale 1, hides the screen, steps gamebackctl back and resumes sounds.
 * Pause and result pairs exist for the level, TDM, DTB, FFA and Sur modes. Pausing pauses sounds
 * and shows the platform feature view; result screens stop all sounds. The first Awake publishes
 * the static instance, which screens such as PauseUIDTB use to call back in.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake and cleared in OnDestroy.
    /// </summary>
    public static GameUIController instance;

    public UIWidget mainui2d;
    public UIWidget mainui3d;
    public GameLoad loadui;


    //pause界面
    public PauseUI_level pauseuilevel;
    //胜利界面
    public ResultUI_level_win resultuilevel_win;
    //失败界面
    public ResultUI_level_lose resultuilevel_lose;


    //PauseUITDM界面
    public PauseUITDM pause_tdm;
    //TDM胜利界面
    public ResultUITDM result_tdm;


    //PauseUIDTB界面
    public PauseUIDTB pause_dtb;
    //DTB胜利界面
    public ResultUIDTB result_dtb;

    //PauseUIFFA界面
    public PauseUIFFA pause_ffa;
    //FFA胜利界面
    public ResultUIFFA result_ffa;

    public PauseUISur pause_sur;
    public ResultUISur result_sur;

    //option界面
    public optionUI optionui;
    //interface界面
    public InterfaceUI interfaceui;
    //show piece界面
    public ShowPieceUI showpieceui;
    //show rank界面
    public ShowRankUI showrankui;
    //复活
    public ReliveUI reliveui;

    //引导界面
    public GameGuideUI gameguideui;

    void Awake()
    {
        // Only the first controller registers; later ones leave the existing reference alone.
        if(instance == null)
        {
            instance = this;
        }
    }
	// Use this for initialization
	void Start () {
        // The main HUD starts invisible and stays so until showmainui sets both alphas to 1.
        mainui2d.alpha = 0;
        mainui3d.alpha = 0;
        //显示loading页面
        enable_loading();
	}

    public void showmainui()
    {
        mainui2d.alpha = 1;
        mainui3d.alpha = 1;
    }
	
    public void enable_reliveui()
    {
        // Invoke resolves the method by its string name, so renaming ablerelive breaks this
        // 3-second delayed call without a compile error.
        Invoke("ablerelive", 3f);
    }

    public void ablerelive()
    {
        // If the game ended during the 3-second delay, the relive screen is not shown and the UI
        // state is left unchanged.
        if (!GlobalInf.gameover)
        {
            reliveui.enable();
            gamebackctl.instance.ChangeGameUIstate(GameUIState.relive);
        }
    }

    public void disabel_relive()
    {
        // Closes the relive screen through its own no-button handler, passing null as the sender.
        reliveui.OnClicknoBtn(null);
    }
    public void enable_inter()
    {
        Debug.Log("!! GameUIController enable_inter ===========");
        interfaceui.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.inter);

        // These debug helpers log every child name and every UILabel's text under this controller.
        OnShowChild(transform);
        OnShowText(transform);
    }

    public void disable_inter()
    {
        interfaceui.disable();
    }
    //显示 rank 界面
    public void enable_rankui()
    {
        showrankui.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.rank);
    }

    public void disable_rankui()
    {
        showrankui.disable();
    }

    //显示 piece 界面
    public void enable_pieceui(PieceData pd)
    {
        showpieceui.enable(pd);
        gamebackctl.instance.ChangeGameUIstate(GameUIState.piece);
    }

    public void disable_pieceui()
    {
        showpieceui.disable();
    }


    //显示 pauseui-----sur
    public void enable_pause_sur()
    {
        // Same order as the other pause screens: feature view, screen, UI state, then sounds.
        Platform.ShowFeatureView();
        pause_sur.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pausesur);
        //暂停声音
        MonoInstance<AudioController>.instance.pauseSounds();
    }

    public void disable_pause_sur()
    {
        Platform.HideFeatureView();
        // Resuming sets time scale back to 1; none of the enable_pause_* methods shown here change
        // it themselves.
        Time.timeScale = 1f;
        pause_sur.disable();
        // BackGameUIstate returns gamebackctl to the state that was current before this pause
        // state was pushed.
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }
    //显示 result
    public void enable_result_sur()
    {
        //停止所有声音
        MonoInstance<AudioController>.instance.stopAll();
        result_sur.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    }
    //显示 pauseui
    public void enable_pause_ffa()
    {
        //暂停声音
        MonoInstance<AudioController>.instance.pauseSounds();
        //隐藏 feture
        Platform.ShowFeatureView();
        pause_ffa.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pauseffa);
    }

    //不显示 pauseui
    public void disable_pause_ffa()
    {
        //解除隐藏 feture
        Platform.HideFeatureView();
        Time.timeScale = 1f;
        pause_ffa.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }

    //显示 result
    public void enable_result_ffa()
    {
        //停止所有声音
        MonoInstance<AudioController>.instance.stopAll();
        result_ffa.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    }

    //显示 pauseui
    public void enable_pause_dtb()
    {
        //暂停声音
        MonoInstance<AudioController>.instance.pauseSounds();
        //隐藏 feture
        Platform.ShowFeatureView();
        pause_dtb.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pausedtb);
    }

    //不显示 pauseui
    public void disable_pause_dtb()
    {
        //解除隐藏 feture
        Platform.HideFeatureView();
        Time.timeScale = 1f;
        pause_dtb.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }

    //显示 result
    public void enable_result_dtb()
    {
        //停止所有声音
        MonoInstance<AudioController>.instance.stopAll();
        result_dtb.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    }


    //显示 pauseui
    public void enable_pause_tdm()
    {
        //暂停声音
        MonoInstance<AudioController>.instance.pauseSounds();
        //隐藏 feture
        Platform.ShowFeatureView();
        pause_tdm.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pausetdm);
    }

    //不显示 pauseui
    public void disable_pause_tdm()
    {
        //解除隐藏 feture
        Platform.HideFeatureView();
        Time.timeScale = 1f;
        pause_tdm.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }

    //显示 result
    public void enable_result_tdm()
    {
        //停止所有声音
        MonoInstance<AudioController>.instance.stopAll();
        result_tdm.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    }


    //显示 loading
    public void enable_loading()
    {
        loadui.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.loading);
    }


    //显示 pauseui
    public void enable_pauseui_level()
    {
        //暂停声音
        MonoInstance<AudioController>.instance.pauseSounds();
        //隐藏 feture
        Platform.ShowFeatureView();
        pauseuilevel.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pauselevel);
    }
    //不显示 pauseui
    public void disable_pauseui_level()
    {
        //解除隐藏 feture
        Platform.HideFeatureView();
        Time.timeScale = 1f;
        pauseuilevel.disable();
        gamebackctl.instance.BackGameUIstate();
        //恢复声音
        MonoInstance<AudioController>.instance.resumeSounds();
    }

    //显示 optionui
    public void enable_optionui()
    {
        // PauseUIDTB hides its own screen before calling this, so disable_optionui can re-show the
        // right pause screen.
        optionui.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.option);
    }

    //不显示 optionui
    public void disable_optionui()
    {
        optionui.disable();
        // The branch depends on gamebackctl.curstate after optionui.disable. Each pause state
        // re-enables its own screen, which for DTB also refreshes the scoreboard. normal only
        // restores time scale 1, and any other state does nothing more.
        switch (gamebackctl.instance.curstate)
        {
            case GameUIState.pauselevel:
                pauseuilevel.enable();
                break;
            case GameUIState.pausedtb:
                pause_dtb.enable();
                break;
            case GameUIState.pauseffa:
                pause_ffa.enable();
                break;
            case GameUIState.pausesur:
                pause_sur.enable();
                break;
            case GameUIState.pausetdm:
                pause_tdm.enable();
                break;
            case GameUIState.normal:
                Time.timeScale = 1f;
                break;
        }
    }

    //显示 resultui
    public void enable_resultui_level(bool issuc)
    {
        //停止所有声音
        MonoInstance<AudioController>.instance.stopAll();
        // The result state is recorded before either branch, so it applies to wins and losses
        // alike.
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);

        if (issuc)
        {
            //第一次成功
            if (GamePlayerprefs.instance.levelfirst_win == 1)
            {
                Platform.flurryEvent_level(GlobalInf.CurrentLevel, 2);
                GamePlayerprefs.instance.setlevel_first_win(GlobalInf.CurrentLevel);
            }

            Platform.flurryEvent_level(GlobalInf.CurrentLevel, 3);
            resultuilevel_win.enable();
        }
        else
        {
            //第一次失败
            if (GamePlayerprefs.instance.levelfirst_lose == 1)
            {
                Platform.flurryEvent_level(GlobalInf.CurrentLevel, 4);
                GamePlayerprefs.instance.setlevel_first_lose(GlobalInf.CurrentLevel);
            }

            Platform.flurryEvent_level(GlobalInf.CurrentLevel, 5);
            // When falsefirst is 1, the lose screen opens with true and setmenufirst is called;
            // otherwise it opens with false.
            if (GamePlayerprefs.instance.falsefirst == 1)
            {
                resultuilevel_lose.enable(true);
                GamePlayerprefs.instance.setmenufirst();
            }
            else
            {
                resultuilevel_lose.enable(false);
            }
        }
    }

    void OnDestroy()
    {
        // Clears the static reference so a later Awake can register a new controller.
        if(instance != null)
        {
            instance = null;
        }
    }

    #region

    //显示子控件
    void OnShowChild(Transform parent)
    {
        // Depth-first recursion: each child is logged, then its own children, down the whole
        // hierarchy.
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
        // GetComponentsInChildren also checks the given transform itself and, by default, skips
        // inactive objects.
        UILabel[] labels = transform.GetComponentsInChildren<UILabel>();

        for (int i = 0; i < labels.Length; i++)
        {
            Debug.Log("!!字体父对象的名字是：" + labels[i].transform.parent.name + "字体的名字是：" + labels[i].transform.name + "字体是" + labels[i].text);
        }
    }

    #endregion

}
