/*
 * Plays the box-opening reward sequence. enable activates the panel and calls init_ui_info, which
 * records the openboxui state, plays the openbox animation and starts timercal. After about 1.25
 * seconds, timercal hides the 3D box and sets animaflag. Update then reveals each item index in
 * showitemlist, one per 0.3 seconds, and afterwards shows backflag. Callers fill the list with
 * clearlist and Additem before enable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpenBoxUI : MonoBehaviour
{
	private GameObject uiobj;

	public GameObject camobj;
	public GameObject boxobj;
	public GameObject lightobj;
	public GameObject lightbobj;
	public GameObject kuangobj;
	public UIWidget GetRewardwi;
	public UIEventListener backbgbtn;
	public UISprite backflag;
	
	public Animation openanima;
	private bool animaflag = false;
	public UIWidget[] itemwi;
	public TweenScale[] animaitemscales;
	public TweenPosition[] animaitempos;
	private float intertimevalue = 0.3f;
	private Vector3 fromscale = new Vector3(3,3,3);
	private Vector3 toscale = new Vector3(1,1,1);
	private Vector3 frompos = new Vector3(0f,-60f,0);
	private float timecal = 0f;
	private int curindex = 0;
	
	/// <summary>
	/// Indexes into itemwi, animaitemscales and animaitempos; each entry must be valid in all three
	/// arrays.
	/// </summary>
	public List<int> showitemlist = new List<int>();

	void Start()
	{
		backbgbtn.onClick = backbgfun;
	}

	void Update()
	{
		if(animaflag)
		{
			timecal += Time.deltaTime;
			if(timecal > intertimevalue)
			{
				timecal = 0;
				// With two items, ticks one and two reveal them, tick three only moves curindex
				// from 2 to 3, and tick four sees 3 > 2, stops and shows backflag, at least 1.2
				// seconds after the start.
				if(curindex < showitemlist.Count)
				{
					// Each item scales from 3 to 1 and slides in from (0,-60,0) over one interval.
					animaitemscales[showitemlist[curindex]].from = fromscale;
					animaitemscales[showitemlist[curindex]].to = toscale;
					animaitempos[showitemlist[curindex]].from = frompos;
					animaitemscales[showitemlist[curindex]].duration = intertimevalue;
					animaitempos[showitemlist[curindex]].duration = intertimevalue;
	
					animaitemscales[showitemlist[curindex]].ResetToBeginning();
					animaitempos[showitemlist[curindex]].ResetToBeginning();
					animaitemscales[showitemlist[curindex]].PlayForward();
					animaitempos[showitemlist[curindex]].PlayForward();
	
					itemwi[showitemlist[curindex]].alpha = 1;
					curindex++;
				}
				else if(curindex > showitemlist.Count)
				{
					animaflag = false;
					backflag.alpha = 1;
					curindex = 0;
				}
				else
				{
					curindex++;
				}
			}
		}
	}

	public void clearlist()
	{
		showitemlist.Clear();
	}
	public void Additem(int itemnum)
	{
		showitemlist.Add(itemnum);
	}
	public void SetFalseObj()
	{
		if(uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,false);
	}	
	public void init_ui_info()
	{
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.openboxui);
		camobj.SetActiveRecursively(true);
		boxobj.SetActiveRecursively(true);
		kuangobj.SetActiveRecursively(true);
		lightobj.SetActiveRecursively(false);
		lightbobj.SetActiveRecursively(false);
		backflag.alpha = 0;
		openanima.Play("openbox");
		StartCoroutine("timercal");
	}

	/// <summary>
	/// Waits 0.2 seconds, shows lightobj with the open sound, waits 0.9 more and shows lightbobj,
	/// then after 0.15 more hides the camera, box and frame and starts the item reveals.
	/// </summary>
	IEnumerator timercal()
	{
		for(float timer = 0; timer < 0.2f ; timer += Time.deltaTime)
		{
			yield return 0;
		}
		
		lightobj.SetActiveRecursively(true);
		MonoInstance<AudioController>.instance.play(AudioType.openbox,0f);
		for(float timer = 0; timer < 0.9f ; timer += Time.deltaTime)
		{
			yield return 0;
		}
		
		lightbobj.SetActiveRecursively(true);
		
		for(float timer = 0; timer < 0.15f ; timer += Time.deltaTime)
		{
			yield return 0;
		}
		
		camobj.SetActiveRecursively(false);
		boxobj.SetActiveRecursively(false);
		kuangobj.SetActiveRecursively(false);
		
		GetRewardwi.alpha = 1;
		animaflag = true;
		curindex = 0;
		timecal = 0;
	}		

	public void backbgfun(GameObject btn)
	{
		// uiobj is set only by enable or SetFalseObj.
		if(uiobj.IsActive())
		{
			disable();
		}
	}
	
	public void enable()
	{
		if(uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		this.init_ui_info();
	}
	public void disable()
	{
		animaflag = false;
		GetRewardwi.alpha = 0;
		NGUITools.SetActive(uiobj,false);
		// Pops the state recorded by init_ui_info.
		MenuBackController.instance.BackMenuUIstate();
	}
}
