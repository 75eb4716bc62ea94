/*
 * Shows a popup for one piece type that lists where that piece can be obtained: its levels, then
 * one fixed entry, then its challenges. The list reuses GotoItem rows from earlier openings,
 * creates extra rows and destroys surplus ones. Opening starts a scale-up animation; closing plays
 * it in reverse, then restores the menu state and hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 碎片介绍和提示界面
/// </summary>
public class GetPieceUI : MonoBehaviour
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public UIEventListener closebtn;
    /// <summary>
    /// 碎片图标
    /// </summary>
    public UISprite pieceflag;
    /// <summary>
    /// 显示动画
    /// </summary>
    public Animation scaleanima;
    /// <summary>
    /// 显示列表的父对象的mask
    /// </summary>
    public Transform parenttra;
    /// <summary>
    /// Scroll view and bar of the row list; enable resets both so each opening starts at the top.
    /// </summary>
    public UIScrollView scroview;
    public UIScrollBar scrobar;
    /// <summary>
    /// 视窗的 子对象 item
    /// </summary>
    public GameObject orgitem;
    /// <summary>
    /// 新增对象临时容器
    /// </summary>
    public GotoItem tempgoto;
    /// <summary>
    /// Scratch reference to the row object most recently created by enable.
    /// </summary>
    GameObject tempobj;
    /// <summary>
    /// 已经存在的视窗item队列
    /// </summary>
    public List<GotoItem> havelist;
    /// <summary>
    /// 所有的关卡和挑战
    /// </summary>
    public List<gotoinfo> levellist = new List<gotoinfo>();
    /// <summary>
    /// 可能为空
    /// </summary>
    public List<gotoinfo> challengelist = new List<gotoinfo>();
    /// <summary>
    /// 主对象
    /// </summary>
    GameObject objui;
    /// <summary>
    /// 动画是否显示
    /// </summary>
    bool isshow = false;
    void Start()
    {
        closebtn.onClick = OnClickcloseBtn;
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="pd"></param>
    public void enable(PieceData pd)
    {
        isshow = true;//显示
        pieceflag.spriteName = "GY_SP_" + pd.id;//图标
        levellist = MenuDataController.instance.Getpiecelevel(pd.id);//关卡信息
        challengelist = MenuDataController.instance.Getpiecechallenge(pd.id);//挑战信息
        // Adds one entry marked unlocked with curlv -5 after the level entries and before the
        // challenge entries.
        gotoinfo goinf = new gotoinfo();
        goinf.islock = false;
        goinf.curlv = -5;
        levellist.Add(goinf);//插入未知信息
        for (int i = 0; i < challengelist.Count; i++)
        {
            levellist.Add(challengelist[i]);//合并
        }
        for (int i = 0; i < levellist.Count; i++)
        {
            // Rows are reused by position. A new row is created only when the list is longer than
            // any earlier one; each new row is named "item" plus its index and placed 40 units
            // below the previous one.
            if (i >= havelist.Count)
            {//溢出 需要新生成
                tempobj = Instantiate(orgitem) as GameObject;
                tempobj.transform.parent = parenttra;
                tempobj.transform.localPosition = new Vector3(0, -40 * i, 0);
                tempobj.transform.localScale = new Vector3(1f, 1f, 1f);
                tempobj.name = "item" + i;
                tempgoto = tempobj.GetComponent<GotoItem>();
                tempgoto.enable(levellist[i]);
                havelist.Add(tempgoto);
            }
            else
            {//合并已经存在实例
                havelist[i].enable(levellist[i]);
            }
        }
        int havenum = havelist.Count;
        if (havelist.Count > levellist.Count)
        {//需要删除已存在的多余项
            // Surplus rows are always removed at index levellist.Count, because each removal
            // shifts the next surplus row into that slot. Example: 7 rows for 4 entries removes
            // index 4 three times.
            for (int i = levellist.Count; i < havenum; i++)
            {
                tempgoto = havelist[levellist.Count];//数组内容会更新需要反复使用 Count
                havelist.RemoveAt(levellist.Count);
                Destroy(tempgoto.gameObject);
            }
        }
        if (objui == null) objui = gameObject;
        UnityVersionUtil.SetActiveRecursive(objui, true);
        // Starts from a small scale so the pop animation grows from it. The animation itself is
        // delayed by about two frames via Invoke, after the scroll view has been reset.
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        scrobar.value = -1;
        scroview.ResetPosition();//双刷新重置进度条
        Invoke("playanima", Time.deltaTime * 2);
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    public void playanima()
    {
        scaleanima["PopWinAnimation"].time = 0f;
        scaleanima["PopWinAnimation"].speed = 1f;
        scaleanima.Play();
    }
    /// <summary>
    /// 点击了关闭按钮
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickcloseBtn(GameObject btn)
    {
        // Guards against repeated close clicks. The animation plays backwards from its end, and
        // disable runs once the clip has finished.
        if (!isshow) { return; };
        isshow = false;
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
        scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
        scaleanima["PopWinAnimation"].speed = -1f;
        scaleanima.Play();
        Invoke("disable", scaleanima.clip.length);
    }
    /// <summary>
    /// 动画逆序放完后的操作
    /// </summary>
    public void disable()
    {
        // Leaves the scale small for the next opening, restores the previous menu state and hides
        // the popup.
        scaleanima.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        MenuBackController.instance.BackMenuUIstate();
        NGUITools.SetActive(objui, false);
    }

}
