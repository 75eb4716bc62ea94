/*
 * Runs one challenge card whose ID (6 to 9) selects its saved record at ID-6 and its three
 * difficulty configurations. enable loads that data, marks each difficulty as locked or unlocked,
 * and shows a hint badge on difficulties not yet played. The card holds up to 3 attempts, which
 * regenerate one per 14400 seconds: showtimeinfo settles the elapsed time since the saved tick
 * stamp, and Update counts down live once per second. Tapping the picture flips the card to the
 * difficulty buttons, and a difficulty tap spends energy and one attempt before loading the
 * challenge scene.
 */
using UnityEngine;

public class Challenge_item : MonoBehaviour {

	public DateSave_Challenge ds_challenge=new DateSave_Challenge();
	public int ID;
	public UIEventListener picbtn;
	public UIEventListener helpbtn;
	public UILabel timelabel;
	public UILabel numlabel;
	public TweenRotation animaku;
	public UIEventListener closebtn;
	public UIWidget area1wi;
	public UIWidget area2wi;
	public Transform midtra;
	public UIEventListener[] modebtn;
	public UIWidget[] lockwi;
	public UIWidget[] unlockwi;
	public UILabel[] energylabel;
	public UILabel[] locklabel;
	public UIWidget forlockwi;
	public UIWidget forchancewi;
	public UILabel forlockinfo;
	public ChallengeData[] challdata;
	
	/// <summary>
	/// Seconds needed to regain one attempt.
	/// </summary>
	private int chancetime=14400;
	private int curlevel;
	
	/// <summary>
	/// Seconds left until the next attempt; it is only counted down while showtime is true.
	/// </summary>
	private int intervaltime;
	private bool showtime;
	
	public UISprite forhint;
	public UISprite[] backhint;
	
	/// <summary>
	/// Base index of this card's three entries in the shared challengehint array: 0, 3, 6 or 9.
	/// </summary>
	private int hintindex=0;
	
	private float caltime;
	private bool islostfocus;
	// Use this for initialization
	void Start () {
		picbtn.onClick = ClickPicBtn;
		helpbtn.onClick = ClickhelpBtn;
		closebtn.onClick = ClickcloseBtn;
		
		//难度按钮
		for (int i=0; i<3; i++) {
			modebtn[i].onClick = clickmodeBtn;
		}
	}
	

	//是否有文件要标记
	public bool enable()
	{
		bool isexisthit=false;
		
		//校正位置
		if(animaku.transform.localRotation.eulerAngles.y!=0)
		{
			animaku.ResetToBeginning();
			animaku.transform.localRotation=Quaternion.Euler(0,0,0);
		}
		showarea1();
		
		ds_challenge= MenuPlayerprefs.instance.DS_Challenge[ID-6];
		curlevel=MenuPlayerprefs.instance.curgamelevel;
		
		switch(ID)
		{
		case 6:
			for (int i=0; i<3; i++) {
				challdata[i] = MenuDataController.instance.surdata[i].challdata;
				
				hintindex=0;
			}
			break;
		case 7:
			for (int i=0; i<3; i++) {
				challdata[i] = MenuDataController.instance.tdmdata[i].challdata;
				
				hintindex=3;
			}
			break;
		case 8:
			for (int i=0; i<3; i++) {
				challdata[i] = MenuDataController.instance.dtbdata[i].challdata;
				
				hintindex=6;
			}
			break;
		case 9:
			for (int i=0; i<3; i++) {
				challdata[i] = MenuDataController.instance.ffadata[i].challdata;
				
				hintindex=9;
			}
			break;
		}
		
		// The card as a whole unlocks with its first difficulty. Only then is the attempt timer
		// shown.
		if(curlevel>= challdata[0].openlevel)
		{
			forchancewi.alpha=1;
			forlockwi.alpha=0;
			showtimeinfo();
		}
		else
		{
			forchancewi.alpha=0;
			forlockwi.alpha=1;
			// Converts openlevel into chapter-stage form with six stages per chapter. For example,
			// openlevel 8 gives (7/6+1)-(7%6+1) = 2-2.
			forlockinfo.text =	"通过关卡\n"+ ((challdata[0].openlevel-1)/6+1 )+"-"+((challdata[0].openlevel-1)%6+1)+"解锁";
			
		}

		for (int i=0; i<3; i++) {
			if(curlevel>= challdata[i].openlevel)
			{
				unlockwi[i].alpha=1;
				lockwi[i].alpha=0;
				
				energylabel[i].text =""+ challdata[i].energy;
				
				if(MenuPlayerprefs.instance.challengehint[hintindex+i]==0)
				{
					backhint[i].enabled=true;
					isexisthit=true;
				}
				else
				{
					backhint[i].enabled=false;
				}
				
			}
			else
			{
				unlockwi[i].alpha=0;
				lockwi[i].alpha=1;
				locklabel[i].text ="通过关卡"+ ((challdata[i].openlevel-1)/6+1 )+"-"+((challdata[i].openlevel-1)%6+1)+"解锁";
			}
		}
		
		if(isexisthit)
		{
			forhint.enabled=true;
		}
		else
		{
			forhint.enabled=false;
		}
		return isexisthit;
	}
	
	
	public void showtimeinfo()
	{
		showtime=false;
		
		if(ds_challenge.challengenum >= 3)
		{
			timelabel.text="挑战";
			numlabel.text="3/3";
			return;
		}
	
		long starttime;
		
		// With no saved stamp, the count starts from now, so zero seconds have elapsed.
		if(ds_challenge.challengetime==string.Empty)
		{
			starttime=System.DateTime.Now.Ticks;
		}
		else
		{
			starttime=long.Parse(ds_challenge.challengetime);
		}
		
		long intervalticks=System.DateTime.Now.Ticks-starttime;
		
		// A stamp in the future, for example after the clock was moved back, counts as zero
		// elapsed.
		if(intervalticks >0)
		{
			intervaltime=(int)(intervalticks/System.TimeSpan.TicksPerSecond);
		}
		else
		{
			intervaltime=0;
		}
		
		
		
		// Whole periods become attempts. For example, 20000 s elapsed adds 1 attempt, leaves 5600
		// s over and shows 8800 s until the next. The stamp is moved back 5600 s from now so that
		// the leftover time is kept.
		if(intervaltime >=chancetime)
		{
			ds_challenge.challengenum+=(intervaltime /chancetime);
			// Once full, the attempt count is capped at 3 and the leftover time is discarded.
			if( ds_challenge.challengenum>=3)
			{
				ds_challenge.challengenum=3;
				ds_challenge.challengetime=System.DateTime.Now.Ticks.ToString();
				timelabel.text="下次挑战";
				numlabel.text="3/3";
			}
			else
			{
				ds_challenge.challengetime=  (System.DateTime.Now.Ticks- (intervaltime %chancetime)*System.TimeSpan.TicksPerSecond) .ToString();
				intervaltime=chancetime-(intervaltime %chancetime);
				numlabel.text="" +ds_challenge.challengenum +"/3";
				timelabel.text="下一次 \n"+MyMath.longtimeset(intervaltime);
				showtime=true;
				
			}
			MenuPlayerprefs.instance.saveChallenge(ID-6,ds_challenge);
		}
		else
		{
			intervaltime=chancetime-(intervaltime %chancetime);
			numlabel.text="" +ds_challenge.challengenum +"/3";
			timelabel.text="下一次 \n"+MyMath.longtimeset(intervaltime);
			showtime=true;

		}
	}
	
	
	void Update(){
		if(showtime)
		{
			caltime+= Time.deltaTime;
			// caltime gathers frame time so that the countdown drops by exactly one per whole
			// second.
			if(caltime >=1)
			{
				caltime=0;
				intervaltime--;
				if(intervaltime<=0)
				{
					// A new attempt is saved with a fresh stamp, so the next period is timed from
					// this moment.
					ds_challenge.challengenum+=1;	
					if(ds_challenge.challengenum >= 3)
					{
						timelabel.text="下次挑战";
						numlabel.text="3/3";
						showtime=false;
					}
					else
					{
						intervaltime=chancetime;
						timelabel.text="下一次 \n"+MyMath.longtimeset(intervaltime);
						numlabel.text="" +ds_challenge.challengenum +"/3";
						showtime=true;
					}
					ds_challenge.challengetime= System.DateTime.Now.Ticks.ToString();
					MenuPlayerprefs.instance.saveChallenge(ID-6,ds_challenge);
				}
				else
				{
					timelabel.text="下一次 \n"+MyMath.longtimeset(intervaltime);
				}
				
			}	
		}

	}
	
	public void showtimefun()
	{
		timelabel.text="下一次 ";
		numlabel.text="" +ds_challenge.challengenum +"/3";
	}
	
	
	public void clickmodeBtn(GameObject btn)
	{
		// The three difficulty buttons are told apart by their GameObject names.
		switch(btn.name)
		{
			case "easy":
				modeclick(0);
				break;
			case "medium":
				modeclick(1);
				break;
			case "hard":
				modeclick(2);
				break;
		}
	}
	
	
	public void modeclick(int mode)
	{
	
		if(challdata[mode].openlevel<= curlevel)
		{
			// The energy cost is taken only when DecEnergy returns true; otherwise the charge
			// screen opens.
			if(MenuPlayerprefs.instance.DecEnergy(challdata[mode].energy))
			{
				MenuPlayerprefs.instance.setchall_hint(hintindex+mode);
				if( backhint[mode].enabled )
				{
					backhint[mode].enabled=false;
				}
				
				// Leaving the full state starts the regeneration timer now; below full, the
				// running stamp is kept.
				if(ds_challenge.challengenum==3)
				{
					ds_challenge.challengetime=  System.DateTime.Now.Ticks.ToString();
				}
				ds_challenge.challengenum-=1;
			
				MenuPlayerprefs.instance.saveChallenge(ID-6,ds_challenge);
				// Reports ID-5, which maps challenges 6 to 9 to 1 to 4.
				Platform.flurryEvent_challenge(ID-5,mode,0);
				// The global mode, challenge id and difficulty must be set before nextscene loads
				// the scene that reads them.
				GlobalInf.gamemode=TASKMODE.chanllenge;
				GlobalInf.chanllengeid=ID;
				GlobalInf.chanllenge_mode=mode;
				MenuUIController.instance.nextscene();
			}
			else//弹出充值界面
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);
				MenuUIController.instance.enable_chargeui(2);
			}
		}
		else//弹出提示界面
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.challengelevel, null);
		}
	}
	
	
	
	public void ClickPicBtn(GameObject btn)
	{
		
		if(curlevel >= challdata[0].openlevel)
		{
			if(ds_challenge.challengenum >0)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
				animaku.PlayForward();
				// The visible face is swapped 0.25 s into the flip tween, with midtra turned 180
				// degrees to match.
				Invoke("showarea2",0.25f);
			}
			else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0);
				MenuUIController.instance.enable_hitinfoui(hitinfoid.challengetimes, null);
			}
		}
		else//弹出提示界面
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.challengelevel, null);
		}

	}
	
	public void ClickcloseBtn(GameObject btn)
	{
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		
		animaku.PlayReverse();
		Invoke("showarea1",0.25f);
		
	}
	
	public void showarea1()
	{
		midtra.localRotation=Quaternion.Euler(0,0,0);
		area1wi.alpha=1;
		area2wi.alpha=0;
	}
	
	public void showarea2()
	{
		midtra.localRotation=Quaternion.Euler(0,180,0);
		area1wi.alpha=0;
		area2wi.alpha=1;
	}
	
	public void ClickhelpBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		MenuUIController.instance.enable_challinfoui(ID);
	}
	
	//程序重新打开时执行
	void OnApplicationFocus(bool isfocus)
	{
		// When focus returns after any earlier loss, the card is redrawn so that attempts regained
		// while away are counted.
		if(isfocus)
		{
			if(islostfocus)
			{
				enable();
				
			}
		}
		else
		{
			islostfocus=true;
		}

	}
}
