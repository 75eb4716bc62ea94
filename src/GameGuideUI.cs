/*
 * Runs a step-by-step in-game tutorial. It reveals HUD controls one group at a time and places a
 * pointer (fingerflag) and a direction marker (dirflag) beside the control currently being taught.
 * stepstart hides all eight HUD objects. step1, step2, step3, step4, step4_gun and step4_missile
 * then switch them back on in turn, and most of them reparent the markers under the shown
 * control's parent so that offsets are measured in that parent's local space. curshow holds the
 * control being pointed at. The disappear_* methods fade a marker out and park it under
 * panelparent again.
 */
using UnityEngine;

//游戏引导界面
public class GameGuideUI : MonoBehaviour {

	/// <summary>
	/// Cached by enable; disable deactivates this same object, so enable is expected to have run
	/// first.
	/// </summary>
	private GameObject uiobj;

    public UIPanel curpanel;

    public Transform fingerflag;
    public UIWidget fingerwi;

    public Transform panelparent;
	public Transform dirflag;
	public UIWidget dirwi;

    public Transform curshow;
    public Transform oldparent;

    public int curstepindex;

    public GameObject gunweaponobj;
    public GameObject missileobj;
    public GameObject minimapobj;
    public GameObject joystickobj;
    public GameObject speedobj;
    public GameObject pauseobj;
    public GameObject midviewobj;
    public GameObject setobj;

    /// <summary>
    /// Hides all eight HUD objects so the later steps can reveal them one group at a time.
    /// </summary>
    public void stepstart()
    {
        NGUITools.SetActive(gunweaponobj, false);
        NGUITools.SetActive(missileobj, false);
        NGUITools.SetActive(minimapobj, false);
        NGUITools.SetActive(joystickobj, false);
        NGUITools.SetActive(speedobj, false);
        NGUITools.SetActive(pauseobj, false);
        NGUITools.SetActive(midviewobj, false);
        NGUITools.SetActive(setobj, false);
    }


    //走到第一步骤
    public void step1()
    {
        // Shows the guide itself before any marker is placed.
        enable();

        //速度最中间 加速 减速
        NGUITools.SetActive(speedobj, true);
        NGUITools.SetActive(midviewobj, true);

        curshow = speedobj.transform;

        // The finger takes the speed control's parent, so its localPosition shares a space with
        // curshow.localPosition: the finger lands 10 units right of and 30 units above the
        // control.
        fingerflag.parent = curshow.parent;
        fingerflag.localPosition = curshow.localPosition + Vector3.up * 30f + Vector3.right *10f;
		// Tilts the finger 36 degrees about z; step2 and the step4 variants reset this to zero.
		fingerflag.localRotation = Quaternion.Euler(new Vector3(0, 0, 36));
        fingerwi.alpha = 1;
    }


	/// <summary>
	/// Started in step2 with PlayForward and turned off in step3.
	/// </summary>
	public TweenPosition fingeranima;

    //走到第二步骤
    public void step2()
    {
        NGUITools.SetActive(joystickobj, true);

        curshow = joystickobj.transform;

        dirflag.parent = curshow.parent;
        // Both markers go under the joystick's parent, with the arrow 32 units above the finger
        // (132 versus 100 on y).
        dirflag.localPosition = curshow.localPosition + new Vector3(125, 132, 0);

 
        fingerflag.parent = curshow.parent;
        fingerflag.localPosition = curshow.localPosition + new Vector3(125, 100, 0);
        fingerflag.localRotation = Quaternion.Euler(Vector3.zero);

        dirwi.alpha = 1f;
        fingerwi.alpha = 1f;

        fingeranima.PlayForward();

        // Deactivating and reactivating both markers in the same frame makes their components run
        // their disable and enable callbacks again.
        NGUITools.SetActive(dirflag.gameObject, false);
        NGUITools.SetActive(fingerflag.gameObject, false);
        NGUITools.SetActive(dirflag.gameObject, true);
        NGUITools.SetActive(fingerflag.gameObject, true);
    }


    //走到第三步骤
    public void step3()
    {
        // Disabling the tween stops the finger animation begun in step2 but leaves the finger
        // where the tween last put it.
        fingeranima.enabled = false;

		NGUITools.SetActive(minimapobj, true);
    }

	//走到第四步骤
    public void step4()
    {
        NGUITools.SetActive(gunweaponobj, true);
        NGUITools.SetActive(missileobj, true);
    }

    //走到第四步骤
    public void step4_gun()
    {
        NGUITools.SetActive(gunweaponobj, true);

        curshow = gunweaponobj.transform;

        fingerflag.parent = curshow.parent;
        // Places the finger 20 units below the button in the button parent's local space.
        fingerflag.localPosition = curshow.localPosition - Vector3.up * 20;
        fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
        fingerwi.alpha = 1;
    }

//走到第四步骤
    public void step4_missile()
    {
        NGUITools.SetActive(missileobj, true);

        curshow = missileobj.transform;

        fingerflag.parent = curshow.parent;
        fingerflag.localPosition = curshow.localPosition - Vector3.up * 20;
        fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
        fingerwi.alpha = 1;
    }



    //可见
    public void enable()
    {
        if (uiobj == null)
        {
            uiobj = this.gameObject;
        }
        NGUITools.SetActive(uiobj, true);
    }

    //消失finger
    public void disappear_finger()
    {
        // Alpha 0 hides the finger, and reparenting takes it out from under the HUD control it was
        // pointing at.
        fingerwi.alpha = 0;
        fingerflag.parent = panelparent;
    }

	//消失dir
	public void disappear_dir()
	{
		dirwi.alpha = 0;
		dirflag.parent = panelparent;
	}

    //不可见
    public void disable()
    {
        // Uses the uiobj cached by enable.
        NGUITools.SetActive(uiobj, false);
    }
}
