using UnityEngine;
using System.Collections;

/// <summary>
/// 非战斗画面 加载系统
/// </summary>
public class MenuLoad : MonoBehaviour {

    /// <summary>
    /// 当前进度 0-100
    /// </summary>
    public static int curprogress = 100;

    /// <summary>
    /// 提示序号
    /// </summary>
    public static int tipsindex;

    /// <summary>
    /// 进度百分比标签
    /// </summary>
    public UILabel percentlabel;

    /// <summary>
    /// 提示标签
    /// </summary>
    public UILabel tipslabel;

    /// <summary>
    /// 进度条贴图
    /// </summary>
    public UISprite slidersp;

    /// <summary>
    /// 进度条 飞机位置
    /// </summary>
    public Transform thumbtra;

    /// <summary>
    /// 白色粗边框背景 用于确定进度条左端和右端
    /// </summary>
    public UISprite bgsp;

    /// <summary>
    /// 飞机相对位置 X坐标
    /// </summary>
    private float planeendx;

    /// <summary>
    /// 进度条相对进度比例
    /// </summary>
    private float ratio;

    /// <summary>
    /// 流光扫过控制
    /// </summary>
    public bool lightmoveflag;

    /// <summary>
    /// 流光扫过动画Tra
    /// </summary>
    public Transform lighttra;

    /// <summary>
    /// 流光扫过动画Sp
    /// </summary>
    public UISprite lightsp;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 流光扫过起始x坐标
    /// </summary>
    public float startx;

    /// <summary>
    /// 流光扫过终止x坐标
    /// </summary>
    public float endx;

    /// <summary>
    /// 开启
    /// </summary>
    public void enable()
    {
        //第一次开启 关闭流光动画
        lightsp.enabled = false;
        //显示提示
        tipslabel.text = "提示:" + GlobalInf.tips[tipsindex];
        NGUITools.SetActive(gameObject, true);
        // The sweep coroutine is started by name, so renaming lightmove breaks this call silently.
        StartCoroutine("lightmove");
    }

    /// <summary>
    /// 流光扫过动画
    /// </summary>
    IEnumerator lightmove()
    {
        float timecount = 0;
        // The sweep waits half a second of game time before it appears.
        while (timecount<0.5f)
        {
            yield return 0;
            timecount += Time.deltaTime;
        }

        lightmoveflag = true;

        // startx and endx are in an 800-wide reference layout and are scaled by screenRatioWidth.
        // For example, startx -300 at a width of 1600 gives -600.
        lighttra.localPosition = new Vector3(startx * GlobalInf.screenRatioWidth / 800, 30, 0);

        lightsp.enabled = true;
    }

    void Update()
    {
        // Progress rises one point per frame, not per second. At 100 the screen closes, but the
        // rest of this Update still runs and shows 100%.
        curprogress += 1;
        if (curprogress >= 100)
        {
            curprogress = 100;

            GlobalInf.loading_over = true;

            disable();
        }

        percentlabel.text = curprogress + "%";
        slidersp.fillAmount = (float)curprogress / 100;
        // Maps 0–100 onto a bar centred on zero, lead by 0.05. For example, 50 gives 0.05 and 95
        // or more gives 0.5. Multiplied by bgsp.width, this is the plane's x offset from the
        // centre.
        ratio = -0.5f + (float)curprogress / 100 + 0.05f;

        if (ratio > 0.5f)
        {
            ratio = 0.5f;
        }

        planeendx = bgsp.width * ratio;

        thumbtra.localPosition = new Vector3(planeendx, 0, 0);

        if (lightmoveflag)
        {
            lighttra.Translate(speed * Time.deltaTime, 0, 0, Space.Self);
            // The sweep stops once it is within 1 unit of endx or past it. This assumes speed
            // moves it toward endx.
            if (endx * GlobalInf.screenRatioWidth / 800 - lighttra.localPosition.x < 1)
            {
                lightmoveflag = false;
                lightsp.enabled = false;
            }
        }
    }

    public void disable()
    {
        MenuBackController.instance.BackMenuUIstate();
        MenuUIController.instance.firstshow();
        NGUITools.SetActive(gameObject, false);
        lightmoveflag = false;
    }
}
