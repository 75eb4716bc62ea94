/*
 * Two-page help screen whose pages, contain1 and contain2, are switched by alpha. Start wires the
 * close button and writes fixed texts into labels at set hierarchy paths, skipping any path that
 * is not found. enable activates the screen, and init_ui_info then freezes time, shows page one
 * and hides the platform feature view. The close button first turns to page two; pressing it while
 * page two is showing calls disable, which steps gamebackctl back and then resumes time or shows
 * the feature view again. GameUIController.enable_inter opens it.
 */
using UnityEngine;

public class InterfaceUI : MonoBehaviour {

	/// <summary>
	/// Cached by enable and used by disable.
	/// </summary>
	private GameObject uiobj;   //设置显示UI 

	public UIEventListener closebtn; //关闭按钮
    
    public UIWidget contain1;
    public UIWidget contain2;



    // Use this for initialization
    void Start()
    {
        Debug.Log("!! InterfaceUI Start ======");
        // Each click goes to OnClickcloseBtn, which either turns the page or closes the screen.
        closebtn.onClick = OnClickcloseBtn;

        //------------设置文字-------------
        //标题栏
        if (transform.Find("Panel/option_bg/title/name"))
        {
            transform.Find("Panel/option_bg/title/name").GetComponentInChildren<UILabel>().text = "帮助";
        }

        if (transform.Find("Panel/option_bg/Container1/minimap/bg/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/minimap/bg/dir/info").GetComponentInChildren<UILabel>().text = "小地图";
        }


        if (transform.Find("Panel/option_bg/Container1/minimap/bg/planeflag/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/minimap/bg/planeflag/dir/info").GetComponentInChildren<UILabel>().text = "敌人";
        }
        if (transform.Find("Panel/option_bg/Container1/NguiJoystick/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/NguiJoystick/dir/info").GetComponentInChildren<UILabel>().text = "驾驶杆";
        }
        if (transform.Find("Panel/option_bg/Container1/speedwiright/accalph/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/speedwiright/accalph/dir/info").GetComponentInChildren<UILabel>().text = "向上";
        }
        if (transform.Find("Panel/option_bg/Container1/speedwiright/decalph/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/speedwiright/decalph/dir/info").GetComponentInChildren<UILabel>().text = "向下";
        }
        if (transform.Find("Panel/option_bg/Container1/viewwin/left/speed/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/viewwin/left/speed/dir/info").GetComponentInChildren<UILabel>().text = "速度";
        }
        if (transform.Find("Panel/option_bg/Container1/viewwin/right/height/dir/info"))
        {
            transform.Find("Panel/option_bg/Container1/viewwin/right/height/dir/info").GetComponentInChildren<UILabel>().text = "高度";
        }


        if (transform.Find("Panel/option_bg/Container2/other/aiaim/dir/info"))
        {
            transform.Find("Panel/option_bg/Container2/other/aiaim/dir/info").GetComponentInChildren<UILabel>().text = "瞄准";
        }
        if (transform.Find("Panel/option_bg/Container2/other/dirflag/dir/info"))
        {
            transform.Find("Panel/option_bg/Container2/other/dirflag/dir/info").GetComponentInChildren<UILabel>().text = "敌人";
        }
        if (transform.Find("Panel/option_bg/Container2/other/yellow/dir/info"))
        {
            transform.Find("Panel/option_bg/Container2/other/yellow/dir/info").GetComponentInChildren<UILabel>().text = "导弹锁定";
        }
        if (transform.Find("Panel/option_bg/Container2/RightWeapon/machinegunBtn/dir/info"))
        {
            transform.Find("Panel/option_bg/Container2/RightWeapon/machinegunBtn/dir/info").GetComponentInChildren<UILabel>().text = "机关枪";
        }
        if (transform.Find("Panel/option_bg/Container2/RightWeapon/missilesingleBtn/dir/info"))
        {
            transform.Find("Panel/option_bg/Container2/RightWeapon/missilesingleBtn/dir/info").GetComponentInChildren<UILabel>().text = "导弹";
        }
        if (transform.Find("Panel/option_bg/Container2/youdaodan/dir/info"))
        {
            transform.Find("Panel/option_bg/Container2/youdaodan/dir/info").GetComponentInChildren<UILabel>().text = "导弹规则";
        }
    }


    public void OnClickcloseBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
        // Exact comparison with 1. Trace: init_ui_info sets 1/0, so the first click switches to
        // page two and the second click closes.
        if (contain2.alpha == 1)
        {
            disable();
        }
        else
        {
            contain1.alpha = 0;
            contain2.alpha = 1;  
        }

    }


    //初始化文字
    public void init_ui_info()
    {
        // Time scale 0 freezes time-based game updates for as long as the help screen is open.
        Time.timeScale = 0;
        contain1.alpha = 1;
        contain2.alpha = 0;

        // The feature view is hidden while help is open; disable shows it again unless the state
        // it returns to is normal.
        Platform.HideFeatureView();
    }

    //可见
    public void enable()
    {
        if (uiobj == null)
        {
            uiobj = this.gameObject;
        }
        NGUITools.SetActive(uiobj, true);
        init_ui_info();
    }
    //不可见
    public void disable()
    {
        NGUITools.SetActive(uiobj, false);
        gamebackctl.instance.BackGameUIstate();
        // curstate is read after BackGameUIstate, so it names the screen being returned to. Back
        // to normal resumes time; back to a pause screen keeps time frozen and shows the feature
        // view.
        if (gamebackctl.instance.curstate == GameUIState.normal)
        {
            Time.timeScale = 1f;
        }
        else
        {
            Platform.ShowFeatureView();
        }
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
