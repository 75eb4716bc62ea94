/*
 * Builds the seven-day bonus window. init_ui_info reads the counters from Platform, picks the
 * first-time or regular reward table, passes the same counters to every DailyBonusItem and then
 * plays a pop-in animation. enable runs init_ui_info before activating the object. Closing plays
 * the animation in reverse before disable.
 */
using UnityEngine;

public class DailyBonusUI : MonoBehaviour {
	private GameObject uiobj;
	public DailyBonusItem[] bonusitems;
	
	//当前第几天，-1 没有
	public int daycount;
	public int alreadgetcount;
	public UIEventListener closebtn;
	
	public Animation scaleanima;
	
	private bool isshow;
	
	// Use this for initialization
	void Start () 
	{
		closebtn.onClick = OnClickcloseBtn;
	}
	
	public void init_ui_info()
	{
		daycount = Platform.GetBonusCount();
		
		Debug.Log ("!! DailyBonusUI init_ui_info ======" + daycount);
		//判断有没有点击过
		if(daycount == -1)
		{
			alreadgetcount = Platform.GetBonusAlreadyGot();
			// Reduces the total claim count to a position in the week; for example, 13 % 7 = 6.
			alreadgetcount = alreadgetcount % 7;      //40 ->5
		}
		else
		{
			// On day 0 with bonusisfirst above 1, the flag drops to 0, so the regular table is
			// chosen below.
			if(daycount == 0 && MenuPlayerprefs.instance.bonusisfirst > 1)
			{
				MenuPlayerprefs.instance.setbonusfirst(0);
			}
			alreadgetcount = daycount ;
		}
		
		if(MenuPlayerprefs.instance.bonusisfirst > 0)
		{
			for(int i = 0 ;i <bonusitems.Length;i++)
			{
				bonusitems[i].enable(i,MenuDataController.instance.firstbonusdata[i],daycount,alreadgetcount);
			}
		}
		
		else
		{
			for(int i = 0 ;i <bonusitems.Length;i++)
			{
				bonusitems[i].enable(i,MenuDataController.instance.bonusdata[i],daycount,alreadgetcount);
			}
		}
		
		scaleanima.Stop();
		// The window starts at scale 0.1, and playback is deferred by twice the frame time.
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		
		Invoke ("animplay" , Time.deltaTime*2);
	}
	
	public void animplay()
	{
		scaleanima["PopWinAnimation"].time =0;
		scaleanima["PopWinAnimation"].speed =1;
		
		scaleanima.Play();
	}
	
	
	 
	public void enable()
	{
		if(uiobj == null)
		{
			uiobj = this.gameObject;
		}
		
		init_ui_info();
		NGUITools.SetActive(uiobj,true);
		
		isshow = true ;
	}
	
	public void OnClickcloseBtn(GameObject btn)
	{
		if(isshow == false)
			return;
		
		isshow = false ;
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		
		// Plays from the clip end at speed -1 and disables after one clip length; isshow blocks
		// repeat taps in between.
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		
		scaleanima.Play();
		
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void disable()
	{
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj,false);
	}
}
