/*
 * Runs the settings panel for both the home menu and the battle scene, switching behaviour on
 * MidLoading.loadlevel. Start wires the button handlers and sets fixed label text; enable
 * refreshes the toggles from GlobalInf and shows the panel. Each toggle writes GlobalInf and a
 * PlayerPrefs key straight away. Closing plays a reverse pop animation and then pops
 * MenuBackController's state outside battle, while in battle it hands off to GameUIController.
 * disable pops whichever UI-state stack matches the current scene.
 */
using UnityEngine;

/// <summary>
/// 设置界面
/// </summary>
public class optionUI : MonoBehaviour {

    /// <summary>
    /// 设置界面UI
    /// </summary>
    private GameObject optionobj;



    /// <summary>
    /// 音乐开关按钮
    /// </summary>
    public UIEventListener musicbtn;

    /// <summary>
    /// 音效开关按钮
    /// </summary>
    public UIEventListener sfxbtn;

    /// <summary>
    /// Y轴反转开关按钮
    /// </summary>
    public UIEventListener invertybtn;

    /// <summary>
    /// 按钮控制开关按钮
    /// </summary>
    public UIEventListener buttonctlbtn;

    /// <summary>
    /// 重力控制开关按钮
    /// </summary>
    public UIEventListener gravityctlbtn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIEventListener closebtn;

    /// <summary>
    /// 致谢界面按钮
    /// </summary>
    public UIEventListener creditsbtn;


    /// <summary>
    /// The first three sprites are switch knobs: local x -24 means on and +24 means off. btnselect
    /// and graselect are enabled to mark the active control type.
    /// </summary>
    public UISprite musicselect;
    public UISprite sfxselect;
    public UISprite yselect;
    public UISprite btnselect;
    public UISprite graselect;

    /// <summary>
    /// 动画组件
    /// </summary>
    public Animation scaleanima;
    /// <summary>
    /// This flag is set by enable and cleared on the first close click. It keeps a second close
    /// from starting another reverse animation or another disable.
    /// </summary>
    private bool isshow;

	void Start () {
        Debug.Log("!! optionUI Start =============");
        musicbtn.onClick = OnClickmusicBtn;
        sfxbtn.onClick = OnClicksfxBtn;
        invertybtn.onClick = OnClickyBtn;
        buttonctlbtn.onClick = OnClickbuttonctlBtn;
        gravityctlbtn.onClick = OnClickgravityctlBtn;
        closebtn.onClick = OnClickcloseBtn;
        creditsbtn.onClick = OnClickcreditsBtn;

        // Each path is checked before use, so a prefab without that child skips the label instead
        // of throwing.
        if (transform.Find("Panel/widgetscal/dibg/title")) {
            transform.Find("Panel/widgetscal/dibg/title").GetComponentInChildren<UILabel>().text = "设置";
        }
        
        if (transform.Find("Panel/widgetscal/credits")) {
            // A zero scale keeps the credits child in the hierarchy but makes it invisible.
            transform.Find("Panel/widgetscal/credits").localScale = Vector3.zero;
        }
        if (transform.Find("Panel/widgetscal/dibg/help/Label")) {
            transform.Find("Panel/widgetscal/dibg/help/Label").GetComponentInChildren<UILabel>().text = "帮助";
        }
        if (transform.Find("Panel/widgetscal/rightwi")) {
            transform.Find("Panel/widgetscal/rightwi").GetComponentInChildren<UILabel>().text = "操作";
        }

        if (transform.Find("Panel/widgetscal/leftwi/Y/name")) {
            transform.Find("Panel/widgetscal/leftwi/Y/name").GetComponentInChildren<UILabel>().text = "反转Y";
        }
        if (transform.Find("Panel/widgetscal/leftwi/music/btndi/left")) {
            transform.Find("Panel/widgetscal/leftwi/music/btndi/left").GetComponentInChildren<UILabel>().text = "开";
        }
        if (transform.Find("Panel/widgetscal/leftwi/music/btndi/right")) {
            transform.Find("Panel/widgetscal/leftwi/music/btndi/right").GetComponentInChildren<UILabel>().text = "关";
        }
        if (transform.Find("Panel/widgetscal/leftwi/sfx/btndi/left")) {
            transform.Find("Panel/widgetscal/leftwi/sfx/btndi/left").GetComponentInChildren<UILabel>().text = "开";
        }
        if (transform.Find("Panel/widgetscal/leftwi/sfx/btndi/right")) {
            transform.Find("Panel/widgetscal/leftwi/sfx/btndi/right").GetComponentInChildren<UILabel>().text = "关";
        }
        if (transform.Find("Panel/widgetscal/leftwi/Y/btndi/left")) {
            transform.Find("Panel/widgetscal/leftwi/Y/btndi/left").GetComponentInChildren<UILabel>().text = "开";
        }
        if (transform.Find("Panel/widgetscal/leftwi/Y/btndi/right")) {
            transform.Find("Panel/widgetscal/leftwi/Y/btndi/right").GetComponentInChildren<UILabel>().text = "关";
        }
    }

    /// <summary>
    /// 初始化显示界面
    /// </summary>
    public void initinfo() {
        // Anything other than BUTTON, such as GRAVITY, shows the gravity mark.
        if (GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON) {
            btnselect.enabled = true;
            graselect.enabled = false;
        } else {
            btnselect.enabled = false;
            graselect.enabled = true;
        }

        // The knob positions come from GlobalInf on each open, so changes made elsewhere are
        // shown.
        if (GlobalInf.ismusic) {
            musicselect.transform.localPosition = new Vector3(-24,0,0);
        } else {
            musicselect.transform.localPosition = new Vector3(24, 0, 0);
        }
        if (GlobalInf.issfx) {
            sfxselect.transform.localPosition = new Vector3(-24, 0, 0);
        } else {
            sfxselect.transform.localPosition = new Vector3(24, 0, 0);
        }
        if (GlobalInf.isinverty) {
            yselect.transform.localPosition = new Vector3(-24, 0, 0);
        } else {
            yselect.transform.localPosition = new Vector3(24, 0, 0);
        }
        // The pop animation runs only outside battle. In battle the panel simply appears at its
        // current scale.
        if(MidLoading.loadlevel != (int)LOADLEVEL.LEVEL) {
            scaleanima.Stop();
            scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // The panel is reset to 0.1 scale here, and playback is delayed by two frames' time so
            // it starts from that small size.
            Invoke("animplay",Time.deltaTime*2);
        }

    }

    /// <summary>
    /// 启动界面
    /// </summary>
    public void enable() {
        if (optionobj == null) {
            optionobj = gameObject;
        }

        // initinfo runs before activation so the toggles are already correct when the panel first
        // draws.
        initinfo();

        NGUITools.SetActive(optionobj,true);

        isshow = true;
    }

    public void OnClickmusicBtn(GameObject btn) {
        if (GlobalInf.ismusic) {
            //关闭
            musicselect.transform.localPosition = new Vector3(24, 0, 0);
            GlobalInf.ismusic = false;
            PlayerPrefs.SetInt("ismusic",0);
            // Turning music off takes effect in any scene, but turning it on starts playback only
            // on the home screen.
            MonoInstance<AudioController>.instance.turnOffMusic();
        }
        else {
            musicselect.transform.localPosition = new Vector3(-24, 0, 0);
            GlobalInf.ismusic = true;
            PlayerPrefs.SetInt("ismusic", 1);
            //打开（如果为战斗界面 不开启）
            if(MidLoading.loadlevel == (int)LOADLEVEL.HOME) {
                MonoInstance<AudioController>.instance.turnOnMusic();
            }
        }
    }

    public void OnClicksfxBtn(GameObject btn) {
        if (GlobalInf.issfx) {
            //关闭
            sfxselect.transform.localPosition = new Vector3(24, 0, 0);
            GlobalInf.issfx = false;
            PlayerPrefs.SetInt("issfx", 0);
        }
        else {
            sfxselect.transform.localPosition = new Vector3(-24, 0, 0);
            GlobalInf.issfx = true;
            PlayerPrefs.SetInt("issfx", 1);
        }
    }

    public void OnClickyBtn(GameObject btn) {
        // Unlike the music and sound toggles, the invert-Y toggle plays a click sound.
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);

        if (GlobalInf.isinverty) {
            //关闭
            yselect.transform.localPosition = new Vector3(24, 0, 0);
            GlobalInf.isinverty = false;
            PlayerPrefs.SetInt("isinverty", 0);
        }
        else {
            yselect.transform.localPosition = new Vector3(-24, 0, 0);
            GlobalInf.isinverty = true;
            PlayerPrefs.SetInt("isinverty", 1);
        }
    }

    public void OnClickbuttonctlBtn(GameObject btn) {
        Debug.Log("!! OnClickbuttonctlBtn =====" + btn.name);
        // Clicking the mode that is already selected does nothing: no sound and no save.
        if (GlobalInf.PlaneCtrlType != PLANECTRLTYPE.BUTTON) {
            GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
            //游戏界面右下角的图标 替换
            if(MidLoading.loadlevel == (int)LOADLEVEL.LEVEL) {
                UIController.instance.setcontrollUI();
            }
            btnselect.enabled = true;
            graselect.enabled = false;
            // controltype is stored as 0 for buttons and 1 for gravity.
            PlayerPrefs.SetInt("controltype", 0);
        }
    }

    public void OnClickgravityctlBtn(GameObject btn) {
        Debug.Log("!! OnClickgravityctlBtn =====" + btn.name);
        if (GlobalInf.PlaneCtrlType != PLANECTRLTYPE.GRAVITY) {
            GlobalInf.PlaneCtrlType = PLANECTRLTYPE.GRAVITY;
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
            //游戏界面右下角的图标 替换
            if (MidLoading.loadlevel == (int)LOADLEVEL.LEVEL) {
                UIController.instance.setcontrollUI();
            }
            btnselect.enabled = false;
            graselect.enabled = true;
            PlayerPrefs.SetInt("controltype", 1);
        }
    }

    public void OnClickcreditsBtn(GameObject btn) {
        Debug.Log("!! OnClickcreditsBtn =====" + btn.name+"--"+MidLoading.loadlevel);

        //如果为主界面 关闭设置界面 显示致谢界面 否则显示插屏广告
        if (MidLoading.loadlevel == (int)LOADLEVEL.HOME) {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
            disable();
            MenuUIController.instance.enable_creditsui();
        } else {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
            //显示插屏广告
            GameUIController.instance.enable_inter();
        }

        // After either branch, the whole child hierarchy and all label texts under this panel are
        // written to the debug log.
        OnShowChild(transform);
        OnShowText(transform);
    }

    public void animplay() {
        scaleanima["PopWinAnimation"].time = 0;
        scaleanima["PopWinAnimation"].speed = 1;
        scaleanima.Play();
    }

    public void OnClickcloseBtn(GameObject btn) {
        // A repeat click is ignored while the panel is already closing.
        if (isshow == false) {
            return;
        }
        isshow = false;

        //如果为主界面 关闭动画
        if (MidLoading.loadlevel != (int)LOADLEVEL.LEVEL) {
            // This is the same reverse-play trick as the opening animation: start at the clip's
            // end with speed -1, then call disable after one clip length.
            scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
            scaleanima["PopWinAnimation"].speed = -1;
            scaleanima.Play();

            Invoke("disable", scaleanima.clip.length);
        } else {
            // In battle there is no animation, and GameUIController closes the panel.
            GameUIController.instance.disable_optionui();
        }
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
    }

    public void disable() {
        if(optionobj == null) {
            optionobj = gameObject;
        }
        NGUITools.SetActive(optionobj,false);

        // The pop goes to the stack that belongs to the current scene: gamebackctl in battle,
        // MenuBackController elsewhere.
        if (MidLoading.loadlevel == (int)LOADLEVEL.LEVEL) {
            gamebackctl.instance.BackGameUIstate();
        }
        else {
            MenuBackController.instance.BackMenuUIstate();
        }
    }

    /// <summary>
    /// 遍历层级
    /// </summary>
    /// <param name="parent"></param>
    private void OnShowChild(Transform parent)
    {
        // Walks the hierarchy depth-first, logging each parent/child pair before going down into
        // that child.
        for (int i = 0; i < parent.childCount; i++) {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }

    /// <summary>
    /// 检测静态字体
    /// </summary>
    /// <param name="transform"></param>
    private void OnShowText(Transform transform)
    {
        // GetComponentsInChildren also includes labels on this transform itself, and each one is
        // logged with its parent's name and its text.
        UILabel[] labels = transform.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++) {
            Debug.Log("!!字体父对象的名字是：" + labels[i].transform.parent.name + "字体的名字是：" + labels[i].transform.name + "字体是" + labels[i].text);
        }
    }
}
