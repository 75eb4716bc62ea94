/*
 * Runs the garage screen, where the player browses ten planes, sees each plane's stats, rank
 * requirement, weapons and star rating, and buys or upgrades them. Callers open it with enable,
 * which loads the player's rank, shows the selected plane and refreshes the list's lock and
 * new-plane marks; disable hides it and destroys the preview model. Button handlers are wired in
 * Start. Update animates two things: the list's scroll bar after a previous/next click, and the
 * four stat bars easing toward the selected plane's values. Several handlers read planebuydata,
 * curpiece and curexpdata, so planeinfo_show and personinfo_show must have run before any buy,
 * rank or piece click.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车库界面管理器
/// </summary>
public class GarageUI : MonoBehaviour
{
    /// <summary>
    /// 主对象
    /// </summary>
    GameObject uiobj;
    /// <summary>
    /// 10种飞机的预制体
    /// </summary>
    public GameObject[] PlanePrefab;
    /// <summary>
    /// 显示飞机的位置与旋转
    /// </summary>
    public PosRot[] PlanePos;
    /// <summary>
    /// 显示飞机用的物体
    /// </summary>
    GameObject planeobj;
    /// <summary>
    /// 军衔按钮
    /// </summary>
    public UIEventListener rankbtn;
    /// <summary>
    /// 当前军衔的图标
    /// </summary>
    public UISprite currankflag;
    /// <summary>
    /// 当前军衔的名称
    /// </summary>
    public UILabel currankname;
    /// <summary>
    /// 显示的飞机的名称
    /// </summary>
    public UILabel planenamelabel;
    /// <summary>
    /// 显示的飞机基本属性的加载条尺
    /// </summary>
    public List<UISprite> scrollsp;
    /// <summary>
    /// 显示的飞机数值
    /// </summary>
    public List<UILabel> valuelabel;
    /// <summary>
    /// 要求的军衔图标
    /// </summary>
    public UISprite needrankflag;
    /// <summary>
    /// 要求的等级
    /// </summary>
    public UIEventListener needrankbtn;
    /// <summary>
    /// 飞机武器的图标 标记是否开启
    /// </summary>
    public UISprite[] weaponflags;
    /// <summary>
    /// 飞机武器的信息图标按钮
    /// </summary>
    public UIEventListener[] weaponbtn;
    /// <summary>
    /// 二级武器是否开启【0：机枪】【1：炸弹】
    /// </summary>
    public UISprite[] twoweaponflag;
    /// <summary>
    /// 当前的飞机数据
    /// </summary>
    DataSave_Plane curplanedata;
    /// <summary>
    /// 当前飞机的购买数据
    /// </summary>
    plane_buy planebuydata;
    /// <summary>
    /// 购买面板
    /// </summary>
    public UIWidget buywi;
    /// <summary>
    /// 升级面板
    /// </summary>
    public UIWidget upgradewi;
    /// <summary>
    /// 显示 钻石  金币或者碎片 的标签
    /// </summary>
    public UISprite buyflag;
    /// <summary>
    /// 显示飞机是否解锁的 锁状标签
    /// </summary>
    public UISprite lockflag;
    /// <summary>
    /// 显示主按钮的标签
    /// </summary>
    public UISprite buybtnflag;
    /// <summary>
    /// 显示当前的数额
    /// </summary>
    public UILabel buynumlabel;
    /// <summary>
    /// 购买确认按钮
    /// </summary>
    public UIEventListener buybtn;
    /// <summary>
    /// 升级按钮
    /// </summary>
    public UIEventListener upgradebtn;
    /// <summary>
    /// 点击信息飞机图标按钮
    /// </summary>
    public UIEventListener piecebtn;
    /// <summary>
    /// 下方边框的动画
    /// </summary>
    public TweenPosition downlineAnima;
    /// <summary>
    /// 左边列表下降动画
    /// </summary>
    public TweenPosition leftAnima;
    /// <summary>
    /// 右边视口上层列表下降动画
    /// </summary>
    public TweenPosition rightAnima;
    /// <summary>
    /// 右边视口整体下降动画
    /// </summary>
    public TweenAlpha showAnima;
    /// <summary>
    /// 拖拽显示区 手势检测器
    /// </summary>
    public UIEventListener showArea;
    /// <summary>
    /// 显示区的背景按钮
    /// </summary>
    public UIEventListener backshowbtn;
    /// <summary>
    /// 上一个按钮
    /// </summary>
    public UIEventListener lastbtn;
    /// <summary>
    /// 上一个按钮的面板
    /// </summary>
    public UIWidget lastwi;
    /// <summary>
    /// 下一个按钮
    /// </summary>
    public UIEventListener nextbtn;
    /// <summary>
    /// 下一个按钮的面板
    /// </summary>
    public UIWidget nextwi;
    /// <summary>
    /// 飞机选择的进度条
    /// </summary>
    public UIScrollBar planescroll;
    /// <summary>
    /// 飞机选择的进度条的拖拽器
    /// </summary>
    public UIScrollView planescrollview;
    /// <summary>
    /// 飞机列表锁状
    /// </summary>
    public List<UISprite> planelock;
    /// <summary>
    /// 飞机列表item的按钮
    /// </summary>
    public List<UIEventListener> planebtn;
    /// <summary>
    /// 飞机选择框
    /// </summary>
    public Transform selecttra;
    /// <summary>
    /// 进度是否正在滚动中
    /// </summary>
    bool scrollmoveflag = false;
    /// <summary>
    /// Scroll animation state set by OnClicklastBtn and OnClicknextBtn and read by Update: start
    /// time, duration in seconds, target value, and signed change per second.
    /// </summary>
    float starttime;
    float intaltime;
    float endval;
    float scrollrate;
    /// <summary>
    /// 滚动一次的步长
    /// </summary>
    float scrollstep = 0.2f;
    /// <summary>
    /// 速度值
    /// </summary>
    int[] speed = new int[] { 160, 172, 176, 180, 186, 188, 192, 194, 198, 200 };
    /// <summary>
    /// 操舵
    /// </summary>
    int[] steer = new int[] { 20, 26, 34, 39, 46, 54, 59, 64, 70, 76 };
    /// <summary>
    /// 操纵
    /// </summary>
    int[] handing = new int[] { 30, 32, 35, 39, 41, 46, 52, 58, 65, 70 };
    /// <summary>
    /// 血量比例
    /// </summary>
    float[] hpscroll = new float[] { 0.3f, 0.35f, 0.4f, 0.45f, 0.5f, 0.55f, 0.65f, 0.75f, 0.85f, 0.95f };
    /// <summary>
    /// 速度比例
    /// </summary>
    float[] speedscroll = new float[] { 0.2f, 0.3f, 0.4f, 0.45f, 0.52f, 0.6f, 0.75f, 0.8f, 0.85f, 0.9f };
    /// <summary>
    /// 操舵比例
    /// </summary>
    float[] steeringscroll = new float[] { 0.5f, 0.55f, 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 0.95f };
    /// <summary>
    /// 操纵比例
    /// </summary>
    float[] handingscroll = new float[] { 0.3f, 0.4f, 0.45f, 0.48f, 0.52f, 0.55f, 0.6f, 0.65f, 0.7f, 0.8f };
    /// <summary>
    /// 属性是否在滚动变动
    /// </summary>
    bool showinfoscroll = false;
    /// <summary>
    /// Seconds since the stat bars started easing; Update stops the easing after one second and
    /// resets this to zero.
    /// </summary>
    float time_showinfo;
    /// <summary>
    /// 当前的碎片类型
    /// </summary>
    PieceData curpiece;
    /// <summary>
    /// 购买确认窗口
    /// </summary>
    public UIWidget confirmwi;
    /// <summary>
    /// 购买确认的动画
    /// </summary>
    public Animation confirmani;
    /// <summary>
    /// 购买确认窗口的按钮
    /// </summary>
    public UIEventListener okbtn;
    /// <summary>
    /// 购买确认窗口的关闭按钮
    /// </summary>
    public UIEventListener closebtn;
    /// <summary>
    /// 花费的图标
    /// </summary>
    public UISprite spendflag;
    /// <summary>
    /// 花费的数量
    /// </summary>
    public UILabel spendnumlabel;
    /// <summary>
    /// 新飞机prompt 10种飞机标记
    /// </summary>
    public UISprite[] hintflags;
    /// <summary>
    /// 热卖界面
    /// </summary>
    public UIWidget hotsalewi;
    /// <summary>
    /// Button that hands off to the menu controller's automatic sale screen.
    /// </summary>
    public UIEventListener hotsalebtn;
    /// <summary>
    /// 飞机星级进度条的星星
    /// </summary>
    public UISprite[] forstars;
    /// <summary>
    /// 当前玩家的经验数据
    /// </summary>
    expdata curexpdata;
    /// <summary>
    /// 唯一确认窗口是否显示
    /// </summary>
    bool isshowconform = false;
    /// <summary>
    /// 武器名
    /// </summary>
    string[] weapoonname = new string[] { "装甲", "机枪", "远程导弹", "多个目标导弹", "导弹诱饵" };
    /// <summary>
    /// 当前选中的飞机
    /// </summary>
    int curselect = -1;
    /// <summary>
    /// Wires every button's click handler and sets fixed label texts. Plane list items use += and
    /// so keep any handler already attached; the other buttons use =, which replaces it. Each named
    /// child label is set only if its path exists under this object, so a missing path is skipped
    /// rather than failing.
    /// </summary>
    void Start()
    {
        Debug.Log("!! GarageUI Start =================");
        for (int i = 0; i < planebtn.Count; i++)
        {
            planebtn[i].onClick += OnClickPlaneBtn;
        }
        rankbtn.onClick = OnClickjunxianBtn;

        lastbtn.onClick = OnClicklastBtn;
        nextbtn.onClick = OnClicknextBtn;

        buybtn.onClick = OnClickBuyBtn;
        upgradebtn.GetComponentInChildren<UILabel>().text = "升级";
        upgradebtn.onClick += OnClickupgradeBtn;
        okbtn.GetComponentInChildren<UILabel>().text = "确定";
        okbtn.onClick = OnClickBuyOKbtn;
        closebtn.onClick = OnClickclosebtn;

        showArea.onDrag = OnDragshowarea;
        backshowbtn.onClick = backshowarea;
        piecebtn.onClick = OnClickpiecebtn;
        needrankbtn.onClick = OnClikneedrankbtn;
        for (int i = 0; i < weaponbtn.Length; i++)
        {
            weaponbtn[i].onClick = OnClickweaponBtn;
        }
        hotsalebtn.onClick = OnClickhotsalebtn;
        buybtn.GetComponentInChildren<UILabel>().text = "买";
        if (transform.Find("leftanima/left/attarea/baseatt/Speed/name"))
        {
            transform.Find("leftanima/left/attarea/baseatt/Speed/name").GetComponentInChildren<UILabel>().text = "速度";
        }
        if (transform.Find("leftanima/left/attarea/baseatt/hp/name"))
        {
            transform.Find("leftanima/left/attarea/baseatt/hp/name").GetComponentInChildren<UILabel>().text = "血量";
        }
        if (transform.Find("leftanima/left/attarea/baseatt/steering/name"))
        {
            transform.Find("leftanima/left/attarea/baseatt/steering/name").GetComponentInChildren<UILabel>().text = "操舵";
        }
        if (transform.Find("leftanima/left/attarea/baseatt/handing/name"))
        {
            transform.Find("leftanima/left/attarea/baseatt/handing/name").GetComponentInChildren<UILabel>().text = "操纵";
        }
        if (transform.Find("leftanima/left/attarea/needrank/name"))
        {
            transform.Find("leftanima/left/attarea/needrank/name").GetComponentInChildren<UILabel>().text = "要求等级";
        }
        if (transform.Find("leftanima/left/attarea/weapons/name"))
        {
            transform.Find("leftanima/left/attarea/weapons/name").GetComponentInChildren<UILabel>().text = "武器";
        }

    }
    /// <summary>
    /// 初始化界面信息
    /// </summary>
    public void init_ui_info()
    {
        // personinfo_show runs first so that curexpdata is current when show_hintflag reads its
        // level at the end.
        personinfo_show();
        MenuPlayerprefs.instance.readStoreData();
        // initscroll positions the list from curselect, so enable must set curselect before
        // calling this method.
        initscroll();
        //武器二级炮弹
        if (MenuPlayerprefs.instance.getmultipleisunlock())
        {
            // A white icon marks the first second-level weapon as unlocked and a black icon marks
            // it as locked; the next check does the same for the second icon.
            twoweaponflag[0].color = Color.white;
        }
        else
        {
            twoweaponflag[0].color = Color.black;
        }
        if (MenuPlayerprefs.instance.getmissisunlock())
        {
            twoweaponflag[1].color = Color.white;
        }
        else
        {
            twoweaponflag[1].color = Color.black;
        }
        //新飞机提示
        if (MenuPlayerprefs.instance.menufirst == 2)
        {
            MenuUIController.instance.enable_guideui(false);
        }
        show_hintflag(curexpdata.level);
    }
    /// <summary>
    /// Runs the two per-frame animations started elsewhere. Scroll case: the bar moves by
    /// scrollrate per second until intaltime has passed, then snaps to endval. Example: 0.4 per
    /// second for 0.5 seconds covers the 0.2 step. Pressing the list's scroll view stops the motion
    /// immediately and leaves the bar where the user holds it.
    /// </summary>
    void Update()
    {
        if (scrollmoveflag)
        {
            if (planescrollview.isbepress)
            {//打断进度条动作
                scrollmoveflag = false;
                return;
            }
            if (Time.time - starttime < intaltime)
            {
                planescroll.value += Time.deltaTime * scrollrate;
                if (Mathf.Abs(planescroll.value - endval) > scrollstep)
                {//进度条的值偏移过大的时候 强行结束看起来更平滑一点
                    scrollmoveflag = false;
                }
            }
            else
            {
                planescroll.value = endval;
                scrollmoveflag = false;
            }
        }
        if (showinfoscroll)
        {
            time_showinfo += Time.deltaTime;
            // Each bar moves a fraction 5 times deltaTime of the remaining gap per frame toward
            // its value in the table for curselect, so it eases in rather than moving at a
            // constant rate.
            scrollsp[0].fillAmount = Mathf.Lerp(scrollsp[0].fillAmount, hpscroll[curselect], 5f * Time.deltaTime);
            scrollsp[1].fillAmount = Mathf.Lerp(scrollsp[1].fillAmount, speedscroll[curselect], 5f * Time.deltaTime);
            scrollsp[2].fillAmount = Mathf.Lerp(scrollsp[2].fillAmount, steeringscroll[curselect], 5f * Time.deltaTime);
            scrollsp[3].fillAmount = Mathf.Lerp(scrollsp[3].fillAmount, handingscroll[curselect], 5f * Time.deltaTime);
            // The easing stops after one second even if a bar has not quite reached its target;
            // the next plane selection restarts it.
            if (time_showinfo > 1)
            {
                showinfoscroll = false;
                time_showinfo = 0;
            }
        }
    }
    /// <summary>
    /// 更新新战机标记 通过评分替换
    /// </summary>
    /// <param name="ranklevel"></param>
    /// <returns></returns>
    public bool show_hintflag(int ranklevel)
    {
        // For each of the ten planes, the new-plane mark is shown only when the given level meets
        // the plane's unlock level and the saved hint value for that plane is 1. The method
        // returns true if at least one mark is shown.
        bool prompt = false;
        for (int i = 0; i < 10; i++)
        {
            if (ranklevel >= MenuDataController.instance.PlaneData[i].unlocklevel && MenuPlayerprefs.instance.planehint[i] == 1)
            {
                hintflags[i].enabled = true;
                prompt = true;
            }
            else
            {
                hintflags[i].enabled = false;
            }
        }
        return prompt;
    }
    /// <summary>
    /// 当前飞机的信息
    /// </summary>
    /// <param name="planeindex"></param>
    public void planeinfo_show(int planeindex)
    {
        // Fills the whole info panel for one plane: name, a freshly created 3D preview, either the
        // upgrade panel (unlocked) or the buy panel with its cost, the stat numbers, the weapon
        // icons, the required rank and the stars. It also starts the stat-bar easing in Update.
        curplanedata = MenuPlayerprefs.instance.DS_Plane[planeindex];
        planebuydata = MenuDataController.instance.PlaneData[planeindex];
        planenamelabel.text = planebuydata.name;
        //购买信息
        if (planeobj != null) Destroy(planeobj);//销毁上一个
        // Only one preview model exists at a time; the previous one is destroyed first and the new
        // one is placed at that plane's entry in PlanePos.
        planeobj = Instantiate(PlanePrefab[planeindex]) as GameObject;
        planeobj.transform.position = PlanePos[planeindex].pos;
        planeobj.transform.rotation = Quaternion.Euler(PlanePos[planeindex].rot);
        if (curplanedata.islock == 0)
        {//已解锁
            buywi.alpha = 0f;
            upgradewi.alpha = 1f;
            hotsalewi.alpha = 0f;
        }
        else
        {//未解锁
            // A locked plane whose rank requirement is not yet met gets the greyed buy button and
            // the lock icon. OnClickBuyBtn makes the same level check before opening the confirm
            // window.
            if (curexpdata.level >= planebuydata.unlocklevel)
            {
                buybtnflag.spriteName = "JS_anNiu";//买的按钮
                lockflag.enabled = false;
            }
            else
            {
                buybtnflag.spriteName = "JS_anNiuHui";//买的按钮
                lockflag.enabled = true;
            }
            buywi.alpha = 1f;
            upgradewi.alpha = 0f;
            switch (planebuydata.unlocktype)
            {
                case (int)Type_LockPlane.NEEDDAIMOND:
                    buyflag.spriteName = "GY_zuanShi_01";//钻石
                    buyflag.SetDimensions(32, 24);
                    spendflag.spriteName = "GY_zuanShi_01";//钻石
                    spendflag.SetDimensions(32, 24);
                    buynumlabel.text = string.Empty + planebuydata.unlocknum;
                    spendnumlabel.text = string.Empty + planebuydata.unlocknum;
                    break;
                case (int)Type_LockPlane.NEEDMONEY:
                    buyflag.spriteName = "CZ_jinBi_02";//金币
                    buyflag.SetDimensions(32, 25);
                    spendflag.spriteName = "CZ_jinBi_02";//金币
                    spendflag.SetDimensions(32, 25);
                    buynumlabel.text = string.Empty + planebuydata.unlocknum;
                    spendnumlabel.text = string.Empty + planebuydata.unlocknum;
                    break;
                case (int)Type_LockPlane.NEEDPIECE:
                    // curpiece is assigned only in this piece-cost case. OnClickBuyOKbtn and
                    // OnClickpiecebtn use it later, so it must come from the last planeinfo_show
                    // call for the same plane.
                    curpiece = MenuDataController.instance.Getpiece(planebuydata.id);
                    buyflag.spriteName = "GY_SP_" + curpiece.id;//碎片
                    buyflag.SetDimensions(36, 33);
                    spendflag.spriteName = "GY_SP_" + curpiece.id;
                    spendflag.SetDimensions(36, 33);
                    // Shows owned pieces over required pieces, for example 3 owned and 10 needed
                    // gives "3/10".
                    buynumlabel.text = MenuPlayerprefs.instance.piecenum[curpiece.id] + "/" + planebuydata.unlocknum;
                    spendnumlabel.text = MenuPlayerprefs.instance.piecenum[curpiece.id] + "/" + planebuydata.unlocknum;
                    break;
            }
            // The hot-sale badge appears only for plane index 2 when saleid is 0, or for plane
            // index 5 when saleid is 2; every other locked plane hides it.
            if ((planeindex == 2 && MenuPlayerprefs.instance.saleid == 0) || (planeindex == 5 && MenuPlayerprefs.instance.saleid == 2))
            {//显示飞机特效
                hotsalewi.alpha = 1f;
            }
            else
            {
                hotsalewi.alpha = 0f;
            }
        }
        valuelabel[0].text = string.Empty + planebuydata.hp;
        // Speed is shown as the table value times 3.6 and truncated to an integer; index 0 gives
        // 160 × 3.6 = 576.
        valuelabel[1].text = string.Empty + (int)(speed[planeindex] * 3.6f);
        valuelabel[2].text = string.Empty + steer[planeindex];
        valuelabel[3].text = string.Empty + handing[planeindex];
        showinfoscroll = true;
        time_showinfo = 0;
        //基本武器信息
        for (int i = 0; i < 5; i++)
        {
            // Weapon icons are shown from the left up to the plane's weapon count. A count of 3
            // shows icons 0 to 2 and hides icons 3 and 4.
            if (i + 1 <= planebuydata.weapons)
            {
                weaponflags[i].alpha = 1f;
            }
            else
            {
                weaponflags[i].alpha = 0f;
            }
        }
        //基本信息
        if (planebuydata.unlocklevel == -1)
        {//第一级机是 列兵
            needrankflag.spriteName = "1." + MenuPlayerprefs.instance.getplayername(0);
            needrankflag.SetDimensions(30, 33);
        }
        else
        {
            needrankflag.spriteName = planebuydata.unlocklevel + "." + MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel - 1);
            if (planebuydata.unlocklevel >= 15)
            {//元帅级
                needrankflag.SetDimensions(40, 34);
            }
            else
            {
                needrankflag.SetDimensions(30, 33);
            }
        }
        show_star();
    }
    /// <summary>
    /// 用整数星星和半个星星来显示飞机的星级
    /// </summary>
    public void show_star()
    {
        // Rounds the star rating down to tenths, then shows whole stars plus one half star if any
        // tenths remain. Example: 3.5 gives 35, so three full stars, a half star at index 3, and
        // the rest hidden; 3.2 also gives a half star.
        int curstarx10 = (int)(planebuydata.star * 10);
        int intstar = curstarx10 / 10;
        int halfstar = curstarx10 % 10 == 0 ? 0 : 1;
        bool ishalfstar = halfstar == 1;
        for (int i = 0; i < forstars.Length; i++)
        {
            if (i < intstar)
            {
                forstars[i].spriteName = "JS_xing2";
                forstars[i].enabled = true;
            }
            else if (i == intstar && ishalfstar == true) //还有半颗星星            
            {
                forstars[i].spriteName = "JS_banXing";
                forstars[i].enabled = true;
            }
            else
            {
                forstars[i].enabled = false;
            }
        }
    }
    /// <summary>
    /// 拖动条初始化值
    /// </summary>
    public void initscroll()
    {
        // Shows the lock icon on each of the ten list items whose saved plane data has islock
        // equal to 1.
        for (int i = 0; i < 10; i++)
        {
            if (MenuPlayerprefs.instance.DS_Plane[i].islock == 1)
            {
                planelock[i].enabled = true;
            }
            else
            {
                planelock[i].enabled = false;
            }
        }
        // Maps the selected index onto the bar value with the list offset by two items over a span
        // of seven. Index 9 gives 1.0, index 5 gives about 0.43, and indices 0 to 2 give zero or a
        // negative value.
        planescroll.value = (curselect - 2) / 7f;
    }
    /// <summary>
    /// 玩家信息
    /// </summary>
    public void personinfo_show()
    {
        // Loads the player's experience data and shows the rank icon and name. Levels of 19 or
        // more are capped to 19 in curexpdata itself, so later rank comparisons in this class see
        // the capped value.
        curexpdata = MenuPlayerprefs.instance.GetExp();
        if (curexpdata.level >= 19)
        {//元帅
            curexpdata.level = 19;
            currankflag.spriteName = "19." + curexpdata.name;
            currankname.text = curexpdata.name;
            currankflag.SetDimensions(56, 48);
        }
        else
        {
            currankflag.spriteName = string.Empty + curexpdata.level + "." + curexpdata.name;
            currankname.text = curexpdata.name;
            if (curexpdata.level >= 15)
            {//元帅级
                currankflag.SetDimensions(56, 48);
            }
            else
            {
                currankflag.SetDimensions(40, 44);
            }
        }
    }
    /// <summary>
    /// 根据进度改变上下图标的状态
    /// </summary>
    public void ChangeScroll()
    {
        // Hides the previous arrow within 0.01 of the start and the next arrow within 0.01 of the
        // end. Alpha is written only when it actually changes.
        if (planescroll.value < 0.01f) lastwi.alpha = 0f;
        else { if (lastwi.alpha != 1f) lastwi.alpha = 1f; }
        if (planescroll.value > 0.99f) nextwi.alpha = 0f;
        else { if (nextwi.alpha != 1f) nextwi.alpha = 1f; }
    }
    /// <summary>
    /// 点击升级按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickupgradeBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        // The garage is hidden without clearing curselect, so reopening it later shows the same
        // plane.
        disable(false);
        MenuUIController.instance.enable_upgradeui(curselect);
    }
    /// <summary>
    /// 点击买飞机的确认窗口
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickBuyBtn(GameObject btn)
    {
        // When the rank requirement is met, this opens the confirm window, sets the flag that
        // OnClickclosebtn checks, and switches the menu state; that state is undone by
        // BackMenuUIstate on a successful buy or on close. Otherwise it only shows a hint naming
        // the required rank.
        if (curexpdata.level >= planebuydata.unlocklevel)//可以购买或者购买后的操作
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
            isshowconform = true;
 
            confirmwi.alpha = 1f;
            confirmani["PopWinAnimation"].time = 0f;
            confirmani["PopWinAnimation"].speed = 1f;
            confirmani.Play();
            MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_buyplane);
        }
        else
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
            MenuUIController.instance.enable_hitinfoui(hitinfoid.rank, MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel - 1));
        }
    }
    /// <summary>
    /// 点击需求军衔的按钮说明
    /// </summary>
    /// <param name="btn"></param>
    public void OnClikneedrankbtn(GameObject btn)
    {
        // Mirrors the rank handling in planeinfo_show: unlock level -1 maps to the first rank
        // name, and any other level N maps to name index N-1.
        if (planebuydata.unlocklevel == -1)
        {
            MenuUIController.instance.enable_hitinfoui(hitinfoid.rank, MenuPlayerprefs.instance.getplayername(0));
        }
        else
        {
            MenuUIController.instance.enable_hitinfoui(hitinfoid.rank, MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel - 1));
        }
    }
    /// <summary>
    /// 点击看武器功能说明
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickweaponBtn(GameObject btn)
    {
        // Maps buttons named "weapon0" to "weapon4" onto the matching entry of weapoonname.
        // Buttons with any other name do nothing.
        switch (btn.name)
        {
            case "weapon0"://点击装甲
                MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weapoonname[0]);
                break;
            case "weapon1":
                MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weapoonname[1]);
                break;
            case "weapon2":
                MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weapoonname[2]);
                break;
            case "weapon3":
                MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weapoonname[3]);
                break;
            case "weapon4":
                MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon, weapoonname[4]);
                break;
        }
    }
    /// <summary>
    /// 点击购买确认【币 钻石 碎片】
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickBuyOKbtn(GameObject btn)
    {
        // Charges the plane's cost in the currency given by its unlock type. On success it saves
        // the unlock, clears the list lock, re-runs planeinfo_show to refresh the panels and
        // restores the previous menu state. When the deduction fails it opens the matching top-up
        // screen, or the piece source screen for piece costs.
        switch (planebuydata.unlocktype)
        {
            case (int)Type_LockPlane.NEEDDAIMOND://钻石
                if (MenuPlayerprefs.instance.DecDiamond(planebuydata.unlocknum))
                {
                    MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
                    MenuPlayerprefs.instance.save_plane_lock(curselect);
                    planelock[curselect].enabled = false;
                    planeinfo_show(curselect);
                    MenuBackController.instance.BackMenuUIstate();
                }
                else
                {
                    MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
                    MenuUIController.instance.enable_chargeui((int)CHARGE.DIAMOND);
                }
                break;
            case (int)Type_LockPlane.NEEDMONEY://金币
                if (MenuPlayerprefs.instance.DecMoney(planebuydata.unlocknum))
                {
                    MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
                    MenuPlayerprefs.instance.save_plane_lock(curselect);
                    planelock[curselect].enabled = false;
                    planeinfo_show(curselect);
                    MenuBackController.instance.BackMenuUIstate();
                }
                else
                {
                    MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
                    MenuUIController.instance.enable_chargeui((int)CHARGE.MONEY);
                }
                break;
            case (int)Type_LockPlane.NEEDPIECE://碎片
                if (MenuPlayerprefs.instance.DecPiece(curpiece.id, planebuydata.unlocknum))
                {
                    MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
                    MenuPlayerprefs.instance.save_plane_lock(curselect);
                    // Only a piece purchase also updates the piece gift mark for that piece type.
                    MenuPlayerprefs.instance.savepieceflag(curpiece.id); //更新碎片赠送标记
                    planelock[curselect].enabled = false;
                    planeinfo_show(curselect);
                    MenuBackController.instance.BackMenuUIstate();
                }
                else
                {
                    MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
                    MenuUIController.instance.enable_getpieceui(curpiece);
                }
                break;
        }
        // The confirm window is hidden and its flag cleared whether or not the purchase succeeded.
        confirmwi.alpha = 0f;
        isshowconform = false;
    }
    public void OnClickpiecebtn(GameObject btn)
    {
        // Opens the piece source screen only when the current plane is unlocked with pieces, using
        // the curpiece set by planeinfo_show.
        if (planebuydata.unlocktype == (int)Type_LockPlane.NEEDPIECE)//碎片
        {
            MenuUIController.instance.enable_getpieceui(curpiece);
            MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        }
    }
    /// <summary>
    /// 点击取消按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickclosebtn(GameObject btn)
    {
        // The flag guard ignores a close click when the window is not open or is already closing.
        // The pop animation plays backwards from its end, and confirmClose runs once the clip has
        // finished.
        if (!isshowconform) { return; };
        isshowconform = false;
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        confirmani["PopWinAnimation"].time = confirmani.clip.length;
        confirmani["PopWinAnimation"].speed = -1f;
        confirmani.Play();
        Invoke("confirmClose", confirmani.clip.length);
    }
    public void confirmClose()
    {
        // Runs after the reverse animation ends; it hides the window and restores the menu state
        // saved when the window opened.
        confirmwi.alpha = 0f;
        MenuBackController.instance.BackMenuUIstate();
    }
    /// <summary>
    /// 选择飞机上一个
    /// </summary>
    /// <param name="btn"></param>
    public void OnClicklastBtn(GameObject btn)
    {
        // Ignored while a scroll is already running or when the bar is at 0. Otherwise it starts a
        // 0.5 s move of one step toward 0. Near the start the duration is shortened in proportion:
        // from 0.1 it lasts 0.1 / 0.2 × 0.5 = 0.25 s and ends at 0.
        if (scrollmoveflag || (planescroll.value) == 0) return;
        scrollmoveflag = true;
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
        starttime = Time.time;
        intaltime = 0.5f;
        scrollrate = -0.4f;
        endval = planescroll.value - scrollstep;
        if (planescroll.value < scrollstep)
        {
            intaltime = planescroll.value / scrollstep * intaltime;
            endval = 0;
        }
    }
    /// <summary>
    /// 选择飞机下一个
    /// </summary>
    /// <param name="btn"></param>
    public void OnClicknextBtn(GameObject btn)
    {
        // Same as the previous button but toward 1. From 0.9 the remaining 0.1 is less than a
        // step, so the move lasts 0.25 s and ends at 1.
        if (scrollmoveflag || (planescroll.value) == 1) return;
        scrollmoveflag = true;
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
        starttime = Time.time;
        intaltime = 0.5f;
        scrollrate = 0.4f;
        endval = planescroll.value + scrollstep;
        if (1 - planescroll.value < scrollstep)
        {
            intaltime = (1 - planescroll.value) / scrollstep * intaltime;
            endval = 1;
        }
    }
    /// <summary>
    /// 点击进度条上的飞机
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickPlaneBtn(GameObject btn)
    {
        // Finds the index from the clicked button's name, so "item4" selects plane 4. Names
        // matching no item do nothing.
        for (int i = 0; i < planebtn.Count; i++)
        {
            if (btn.name.Equals("item" + i))
            {
                clickplaneitem(i);
                return;
            }
        }
    }
    /// <summary>
    /// 点击飞机项
    /// </summary>
    /// <param name="index">飞机索引</param>
    public void clickplaneitem(int index)
    {
        // Clicking the plane that is already selected does nothing. Otherwise the selection frame
        // is reparented under the clicked item and centred on it, and the plane info is rebuilt.
        if (curselect == index) { return; }
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        selecttra.parent = planebtn[index].transform;
        selecttra.localPosition = Vector3.zero;
        curselect = index;
        planeinfo_show(index);
        //添加飞机选择提示标志
        if (hintflags[index].enabled)
        {
            hintflags[index].enabled = false;
            MenuPlayerprefs.instance.set_planehint(index);
        }
    }
    /// <summary>
    /// 拖动显示区
    /// </summary>
    /// <param name="delta"></param>
    public void OnDragshowarea(GameObject btn, Vector2 delta)
    {
        // Drags are ignored while already in the view-only state. Otherwise a drag enters that
        // state once its squared length reaches 64 times GlobalInf.ratioReltoUI. With a ratio of
        // 1, a delta of (6, 6) gives 72 and triggers it. The panel tweens then play forward and
        // the preview camera starts.
        if (MenuBackController.instance.curstate == MenuUIState.showplaneui) return;
        if (Vector2.SqrMagnitude(delta) >= 64 * GlobalInf.ratioReltoUI)
        {//拖动的一定范围条件  8*8像素
            MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showplaneui);
            MenuUIController.instance.uplineui.AnimaPlayF();
            downlineAnima.PlayForward();
            leftAnima.PlayForward();
            rightAnima.PlayForward();
            showAnima.PlayForward();
            MenuUIController.instance.jikucam.startfun();
        }
    }
    /// <summary>
    /// 退出显示区的操作
    /// </summary>
    /// <param name="btn"></param>
    public void backshowarea(GameObject btn)
    {
        // Reverses everything done on entering the view-only state: it restores the menu state,
        // plays the same tweens in reverse and resets the preview camera's rotation.
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
        MenuBackController.instance.BackMenuUIstate();
        MenuUIController.instance.uplineui.AnimaPlayR();
        downlineAnima.PlayReverse();
        leftAnima.PlayReverse();
        rightAnima.PlayReverse();
        showAnima.PlayReverse();
        MenuUIController.instance.jikucam.ResetRotate();
    }
    public void OnClickjunxianBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        MenuUIController.instance.enable_junxianui();

    }
    public void OnClickhotsalebtn(GameObject btn)
    {
        MenuUIController.instance.AutoSaleui();

    }
    public void enable(int planeindex)
    {
        // Caches this object the first time through. An existing selection is kept, and planeindex
        // is used only when curselect is -1. personinfo_show must run before planeinfo_show,
        // because the buy button state reads curexpdata.level.
        if (uiobj == null) uiobj = gameObject;
        NGUITools.SetActive(uiobj, true);
        if (curselect == -1) curselect = planeindex;
        personinfo_show();
        planeinfo_show(curselect);
        selecttra.parent = planebtn[curselect].transform;
        selecttra.localPosition = Vector3.zero;
        init_ui_info();
    }
    /// <summary>
    /// 关闭游戏内车库
    /// </summary>
    public void disable(bool isreset)
    {
        // Passing true clears the selection so the next enable uses its planeindex argument;
        // passing false keeps the current plane.
        if (isreset) curselect = -1;
        NGUITools.SetActive(uiobj, false);
        if (planeobj != null) Destroy(planeobj);
    }
    private void OnShowChild(Transform parent)
    {
        // Logs the name of every descendant of parent, depth first, together with its direct
        // parent's name.
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("!!父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));
        }
    }
    private void OnShowText(Transform transform)
    {
        // Logs each label found under the given transform, including inactive ones only if
        // GetComponentsInChildren returns them by default, with its parent name, its own name and
        // its text.
        UILabel[] labels = transform.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            Debug.Log("!!字体父对象的名字是：" + labels[i].transform.parent.name + "字体的名字是：" + labels[i].transform.name + "字体是" + labels[i].text);
        }
    }
}
