/*
 * Runs the main menu screen. Start wires the button listeners. When enable() runs, init_ui_info
 * refreshes the rank badge, the unlocked-plane selector, the delayed hint badges, the intro
 * animation or fixed layout, and the sale state. CurPlane, CurIndex, Planelist and the dot sprites
 * move together; the arrow buttons cycle the index with wraparound, and showplane redraws the
 * labels, preview and stars. Sale progress is read from and written to MenuPlayerprefs through
 * saleid. disable() hides the screen and stores the chosen plane in prefs and GlobalInf before
 * another screen takes over.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainUI : MonoBehaviour
{
	GameObject uiobj;
	
	public UIEventListener rewardbtn;
	public UIEventListener storebtn;
	public UIEventListener battlebtn;
	public UIEventListener challengebtn;
	public UIEventListener moregamebtn;
	public UIEventListener lastbtn;
	public UIEventListener nextbtn;
	
	public UIEventListener salebtn;
	public UIEventListener dailybtn;
	public UIEventListener settingbtn;
	public UIEventListener boxbtn;
	
	public GameObject saleobj;
	public UILabel saletimelabel;
	
	public UISprite lastsp;
	public UISprite nextsp;
	int 	CurPlane;
	int 	CurIndex;
	public List<int>	Planelist;
	public UISprite[] points;
	public Transform selectpoint;
	
	public UILabel planelevellabel;
	public UILabel planenamelabel;
	
	
	public UISprite 		currankflag;
	public UILabel			currankname;
	public UIEventListener	junxianbtn;
	public UISprite[] forstars;
	
	public TweenPosition downlineanima;
	public TweenAlpha midareaanima;
	public Transform downlinetra;
	public UIWidget midareawi;
	
	//hint
	public UISprite 	moregamehint;
	public UISprite 	rewardhint;
	public UISprite 	challengehint;
	public UISprite 	dailyhint;
	public UISprite     storehint;
	
	
	//sale
	bool showsaletime = false;
	long sale_sarttime; 
	long curtime;
	int intersec;
	/// <summary>
	/// Seconds left in the sale window. It is static, so the value is shared by every MainUI
	/// instance and survives screen switches.
	/// </summary>
	public static int caltime = 0;
	/// <summary>
	/// Sale window length in seconds (172800). show_saleui subtracts the elapsed time from it, and
	/// the expiry branches reset caltime to it.
	/// </summary>
	int saletime = 60*60*24*2; //2 day
	float sectime;
	int chahintid;
	expdata curexpdata;
	
	/// <summary>
	/// After an arrow press, clickflag blocks further arrow presses until Update has added up one
	/// second in clicktime.
	/// </summary>
	float clicktime = 0.0f;
	bool	clickflag  = false;
	bool isfirstshow = true;
	// Use this for initialization
	void Start () 
	{
		Debug.Log("!! MainUI Start ======");
		rewardbtn.onClick = OnClickrewardBtn;
		storebtn.onClick += this.OnClickstoreBtn;
		battlebtn.onClick  += OnClickbattleBtn;
		challengebtn.onClick = OnClickchallengeBtn;
		
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
		
		junxianbtn.onClick = OnClickjunxianBtn;
		
		moregamebtn.onClick = OnClickmoregameBtn;
		salebtn.onClick = OnClicksaleBtn;
		dailybtn.onClick = OnClickdailyBtn;
		settingbtn.onClick = OnClicksetBtn;
		boxbtn.onClick = OnClickboxbtn;
		
		moregamebtn.gameObject.SetActive(false);
		salebtn.gameObject.SetActive(false);
		saletimelabel.gameObject.SetActive(false);
		saleobj.SetActive(false);
		
	}

	// Update is called once per frame
	void Update () 
	{
		if(clickflag)
		{
			clicktime+=Time.deltaTime;
			if(clicktime>=1.0f)
			{
				clickflag = false;
				clicktime = 0.0f;
			}
		}
		
		if(showsaletime)
		{
			// Ticks once per accumulated second and shows the remaining time through
			// MyMath.longtimeset.
			sectime += Time.deltaTime;
			if(sectime>=1.0f)
			{
				sectime = 0.0f;
				caltime = caltime - 1;
				saletimelabel.text = MyMath.longtimeset(caltime);
				// On expiry, saleid 0 moves to 2 if curgamelevel is at least 17, which also
				// refills caltime; below 17 it moves to 1. Any other saleid moves to 3. These are
				// the same moves as the expired branch of show_saleui.
				if(caltime<=0)
				{
					if(MenuPlayerprefs.instance.saleid==0)
					{
						if(MenuPlayerprefs.instance.curgamelevel>=17)
						{
							MenuPlayerprefs.instance.save_sale(2);
							NGUITools.SetActive( saleobj ,false);
							showsaletime = false;
							caltime =saletime;
						}
						else
						{
							MenuPlayerprefs.instance.save_sale(1);
							showsaletime = false;
							NGUITools.SetActive( saleobj ,false);
						}
						
					}
					else
					{
						MenuPlayerprefs.instance.save_sale(3);
						showsaletime = false;
						NGUITools.SetActive( saleobj ,false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// personinfo_show must run first because it fills curexpdata, which showhint reads 0.3 seconds
	/// later. Store data and the start plane are read before changePlane, which uses StartPlane.
	/// </summary>
	public void init_ui_info()
	{
		Debug.Log("!! MainUI init_ui_info =======");
		personinfo_show();
		MenuPlayerprefs.instance.readStoreData();
		MenuPlayerprefs.instance.readstartplane();
		
		changePlane();
		Invoke("showhint",0.3f);
		
		
		// When menufirst is 1, the animation is skipped, the layout snaps to its final state and
		// the guide opens. Otherwise the intro animation plays only on this instance's first show.
		if(MenuPlayerprefs.instance.menufirst==1)
		{
			isfirstshow = false;
			setfixedpos();
			MenuUIController.instance.enable_guideui(true);
		}
		else
		{
			if(isfirstshow)
			{
				Invoke("showAnima",0.6f);
				isfirstshow = false;
			}
			
		}
		show_saleui();
	}
	
	
	
	
	
   /// <summary>
   /// Lays the dots out 24 units apart, centred on x=0. With 4 planes, firstpos = -12-24*1 = -36,
   /// giving -36, -12, 12, 36. With 3 planes, firstpos = -24, giving -24, 0, 24. Dots past
   /// Planelist.Count are hidden.
   /// </summary>
   public void changePlane()
	{
		CurPlane = MenuPlayerprefs.instance.StartPlane;
		Planelist = new List<int>();
		Planelist = MenuPlayerprefs.instance.GetUnlockPlane();
		int	firstpos = 0;
		if(Planelist.Count%2==0)
		{
			firstpos = -12-24*((Planelist.Count-1)/2);
		}
		else
		{
			firstpos = -24*(Planelist.Count/2);
		}
		for(int i=0;i<points.Length;i++)
		{
			if(i < Planelist.Count)
			{
				
				
				points[i].transform.localPosition = new Vector3(firstpos+24*i,40,0);
				points[i].enabled = true;
				// The selection marker is reparented under the dot of the saved start plane, and
				// CurIndex is set to match.
				if(CurPlane==Planelist[i])
				{
					selectpoint.parent = points[i].transform;
					selectpoint.localPosition = Vector3.zero;
					CurIndex = i;
				}
			}
			else
			{
				points[i].enabled = false;
			}
		}
		
		// The arrows show only when more than one plane is unlocked; the click handlers also
		// return when Count is 1.
		if(Planelist.Count>1)
		{
			lastsp.enabled = true;
			nextsp.enabled = true;
		}
		else
		{
			lastsp.enabled = false;
			nextsp.enabled = false;
		}
		
		
		showplane();
	}
	
	/// <summary>
	/// For saleid 0 or 2, SaleStartTime holds DateTime ticks. Elapsed seconds = (now - start) /
	/// TicksPerSecond, clamped to 0 if the clock reads earlier than the start. For example, a start
	/// one hour ago gives intersec 3600 and caltime 169200, so the window is still open. long.Parse
	/// throws if the stored text is not a number.
	/// </summary>
	public void show_saleui()
	{
		
		if(MenuPlayerprefs.instance.saleid==0||MenuPlayerprefs.instance.saleid==2)
		{
			sale_sarttime = long.Parse(MenuPlayerprefs.instance.SaleStartTime); 
			if(sale_sarttime==1)
			{
				MenuPlayerprefs.instance.save_sale(0);
			}
			curtime = DateTime.Now.Ticks;
			intersec = (int)((curtime-sale_sarttime)/TimeSpan.TicksPerSecond);
			if(intersec < 0)
			{
				intersec = 0;
			}
			caltime = saletime-intersec;
			if(caltime>0)
			{
				NGUITools.SetActive( saleobj ,false);
				showsaletime = false;
			}
			else
			{
				if(MenuPlayerprefs.instance.saleid!=0)
				{
					MenuPlayerprefs.instance.save_sale(3);
					showsaletime = false;
					NGUITools.SetActive( saleobj ,false);
				}
				else
				{
					if(MenuPlayerprefs.instance.curgamelevel>=17)
					{
						MenuPlayerprefs.instance.save_sale(2);
						NGUITools.SetActive( saleobj ,false);
						showsaletime = false;
						caltime =saletime;
					}
					else
					{
						MenuPlayerprefs.instance.save_sale(1);
						showsaletime = false;
						NGUITools.SetActive( saleobj ,false);
					}
				}
			}
		}
		else if(MenuPlayerprefs.instance.saleid==1)
		{
			
			if(MenuPlayerprefs.instance.curgamelevel>=17)
			{
				MenuPlayerprefs.instance.save_sale(2);
				NGUITools.SetActive( saleobj ,false);
				showsaletime = false;
				caltime =saletime;
			}
			else
			{
				showsaletime = false;
				NGUITools.SetActive( saleobj ,false);
			}
			
			
		}
		else
		{
			showsaletime = false;
			NGUITools.SetActive( saleobj ,false);
		}
		
		
	}
	
	
	
	/// <summary>
	/// PlaneData is indexed directly by plane id. The 3D preview updates only if a ShowController
	/// exists.
	/// </summary>
	public void showplane()
	{
		planelevellabel.text = string.Empty + MenuDataController.instance.PlaneData[CurPlane].level;
		planenamelabel.text =  MenuDataController.instance.PlaneData[CurPlane].name;
	
		if(ShowController.instance != null)
			ShowController.instance.showplane(CurPlane);
		
		show_star();
	}
	
	public void show_star()
	{
		// The rating is scaled by 10 and truncated. A star of 3.5 gives 35: three full stars, a
		// half fourth, the rest hidden. A star of 3.0 gives three full stars. Any nonzero tenth,
		// such as 3.2, adds a half star.
		int	curstarx10 = (int)(MenuDataController.instance.PlaneData[CurPlane].star*10);
		int intstar = curstarx10/10;
		int halfstar = curstarx10%10==0?0:1;
		bool ishalfstar =halfstar!=0;
		
		for (int i = 0; i < forstars.Length; i++)
		{
			if(i<intstar)
			{
				
				forstars[i].spriteName = "JS_xing2";
				forstars[i].enabled = true;
				
			}
			else if(i==intstar && ishalfstar!=false)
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
	
	public void showAnima()
	{
		MenuUIController.instance.uplineui.parentanimaPF();
		midareaanima.PlayForward();
		downlineanima.PlayForward();
	}
	
	public void setfixedpos()
	{
		MenuUIController.instance.uplineui.setfixedpos();
		midareawi.alpha = 1.0f;
		downlinetra.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Called through Invoke. It returns if another screen became current during the delay. Badges
	/// for more games, reward and challenge are only switched on here; their click handlers clear
	/// them.
	/// </summary>
	public void showhint()
	{
		if(MenuBackController.instance.curstate!=MenuUIState.mainui)
			return;
		if(MenuPlayerprefs.instance.firstshowgame==0)
		{
			moregamehint.enabled = true;
		}
		
		//rewardhint
		if(MenuUIController.instance.rewardui.GetHintinfo())
		{
			rewardhint.enabled = true;
		}
		
		//challengehint
		chahintid = MenuUIController.instance.challengeui.Gethintinfo();
		if(chahintid!=-1)
		{
			challengehint.enabled = true;
		}
		
		//dailyhint
		
		if(Platform.GetBonusCount()!=-1)
		{
			dailyhint.enabled = true;
		}
		else
		{
			dailyhint.enabled = false;
		}
		
		if(MenuUIController.instance.garageui.show_hintflag(curexpdata.level))
		{
			storehint.enabled = true;
		}
		else
		{
			storehint.enabled = false;
		}
		
		// Opens the sale screen automatically once, then clears the flag. The null button
		// suppresses the click sound.
		if(MenuPlayerprefs.instance.popsaleflag==1&&MenuPlayerprefs.instance.menufirst==0)
		{
			OnClicksaleBtn(null);
			MenuPlayerprefs.instance.set_popsaleflag();
		}
	}
	
	public void dis_dailyhint()
	{
		dailyhint.enabled = false;
	}
	
	public void personinfo_show()
	{
		// Levels of 19 and above use the "19." sprite prefix. Levels of 15 and above get the
		// larger 56x48 badge; lower levels get 40x44.
		curexpdata = MenuPlayerprefs.instance.GetExp();
		if(curexpdata.level>=19)
		{
			curexpdata.level = 19;
			currankflag.spriteName = "19." +curexpdata.name;
			currankname.text = curexpdata.name;
			currankflag.SetDimensions(56,48);
		}
		else
		{
			currankflag.spriteName = string.Empty + curexpdata.level + "." +curexpdata.name;
			currankname.text = curexpdata.name;
			if(curexpdata.level>=15)
			{
				currankflag.SetDimensions(56,48);
			}
			else
			{
				currankflag.SetDimensions(40,44);
			}
		}
	}
	
	public void OnClicklastBtn(GameObject btn)
	{
		if(clickflag)
			return;
		if(Planelist.Count==1)
			return;
		clickflag = true;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);
		// Wraps backwards: with 3 planes, index 0 gives (0-1+3)%3 = 2.
		CurIndex = (CurIndex-1+Planelist.Count)%Planelist.Count;
		CurPlane = Planelist[CurIndex];
		selectpoint.parent = points[CurIndex].transform;
		selectpoint.localPosition = Vector3.zero;

		
		showplane();
	}
	
	public void OnClicknextBtn(GameObject btn)
	{
		if(clickflag)
			return;
		if(Planelist.Count==1)
			return;
		clickflag = true;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
		// Wraps forwards: with 3 planes, index 2 gives (2+1+3)%3 = 0.
		CurIndex = (CurIndex+1+Planelist.Count)%Planelist.Count;
		CurPlane = Planelist[CurIndex];
		selectpoint.parent = points[CurIndex].transform;
		selectpoint.localPosition = Vector3.zero;
		showplane();
	}
	
	public void OnClickrewardBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		if(rewardhint.enabled)
		{
			rewardhint.enabled = false;
		}
		// disable() saves CurPlane and pushes it to the globals before the reward screen opens.
		disable();
		MenuUIController.instance.enable_rewardui(1);
	}
	
	public void OnClickjunxianBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		MenuUIController.instance.enable_junxianui();
	}
	public void OnClickmoregameBtn(GameObject btn)
	{
		if(MenuPlayerprefs.instance.firstshowgame==0)
		{
			MenuPlayerprefs.instance.Setfirstmoregame();
		}
		if(moregamehint.enabled)
		{
			moregamehint.enabled = false;
		}
		Platform.ShowMoreGames();
	}
	
	public void OnClicksaleBtn(GameObject btn)
	{
		// A null btn means the call came from code such as showhint, so no sound plays.
		if(btn!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		}
		
		if(MenuPlayerprefs.instance.saleid==0)
		{
			MenuUIController.instance.enable_saleui1();
		}
		else if(MenuPlayerprefs.instance.saleid==2)
		{
			
			MenuUIController.instance.enable_saleui2();
		}
	}
	
	/// <summary>
	/// id 12 closes saleui1 and id 13 closes saleui2; any other id does nothing.
	/// </summary>
	public void sale_buyok(int id)
	{
		if(id==12)
		{
			MenuUIController.instance.saleui1.disable();
			if(MenuPlayerprefs.instance.curgamelevel>=17)
			{
				NGUITools.SetActive(saleobj,false);
				showsaletime = false;
				caltime = saletime;
			}
			else
			{
				showsaletime = false;
				NGUITools.SetActive( saleobj ,false);
			}
		}
		else if(id==13)
		{
			MenuUIController.instance.saleui2.disable();
			showsaletime = false;
			NGUITools.SetActive( saleobj ,false);
		}
		
	}
	
	public void OnClickdailyBtn(GameObject btn)
	{
		// Opens the daily bonus when the server time is positive or exactly -1; any other value
		// shows the network toast.
		if((Platform.GetServerTime()>0)||(Platform.GetServerTime()==-1))
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
			MenuUIController.instance.enable_dailybonusui();
		}
		
		else
		{
			Platform.ToastLong("Network failure, please check the network!");
		}
	}
	
	public void OnClickboxbtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		if(rewardhint.enabled)
		{
			rewardhint.enabled = false;
		}
		disable();
		MenuUIController.instance.enable_rewardui(0);
	}
	
	public void OnClicksetBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		
		MenuUIController.instance.enable_optionui();
	}
	
	public void OnClickstoreBtn(GameObject btn)
	{
		if(btn!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		}
		disable();
		MenuUIController.instance.enable_garage(CurPlane);
        
    }

	public void OnClickbattleBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		disable();
		MenuUIController.instance.enable_battleui();
	}
	
	 /// <summary>
	 /// Passes the chahintid found by the last showhint.
	 /// </summary>
	 public void OnClickchallengeBtn(GameObject btn)
    {
		if(btn!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
			
		}
		disable();
		MenuUIController.instance.enable_challengeui(chahintid);
		if(challengehint.enabled)
		{
			challengehint.enabled = false;
		}
    }
	
	/// <summary>
	/// uiobj is cached here, and disable() depends on it being set.
	/// </summary>
	public void enable()
	{
		if(uiobj == null)
			uiobj = this.gameObject;
		NGUITools.SetActive(uiobj, true);
		
		init_ui_info();
	}
	/// <summary>
	/// Saves CurPlane to prefs, then copies it to GlobalInf and the weapon setup so the next screen
	/// sees the chosen plane.
	/// </summary>
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		MenuPlayerprefs.instance.savestartplane(CurPlane);
		SetGlobalPlaneInfo();
	}
	public void SetGlobalPlaneInfo()
	{
		GlobalInf.CurPlayerAtt.planeindex = CurPlane;
		MenuDataController.instance.SetGlobalWeapon(CurPlane);
	}
}
