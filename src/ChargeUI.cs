/*
 * Runs a three-tab shop panel for coins, diamonds and energy, using the curitem codes 0, 1 and 2.
 * enable(num) activates the panel and calls init_ui_info. That method opens the tab through
 * showselect, fills the energy bar and limit price through showenergynum, and hides the ad-free
 * sprites when Platform reports ads removed. Energy is bought at once with diamonds in buyenergy.
 * Coin and diamond packs are only requested from an Android billing class by product id; granting
 * goes through setReward, which maps the id back to ChargeMoney or ChargeDiamond. While the energy
 * tab is open and the bar is not full, Update polls the shared countdown and redraws the timer
 * label.
 */
using UnityEngine;

public class ChargeUI : MonoBehaviour {
	
	/// <summary>
	/// Cached on the first enable call and used by disable, so enable must run before disable.
	/// </summary>
	private GameObject uiobj;
	public UIEventListener	moneybtn,diamondbtn,energybtn;
	public UIEventListener closebtn;
	
	/// <summary>
	/// Highlight sprite per tab, indexed by the curitem codes; showselect walks this array and
	/// indexes chargeitemobj with the same index, so chargeitemobj needs at least as many entries.
	/// </summary>
	public UISprite[] selectfors;//购买
	
	public GameObject[] chargeitemobj;
	
	
	//当前物体编码 0  金币   1钻石  2 体力
	private int curitem;
	
	public UIEventListener[]	moneyitems;
	public UIEventListener[]	diamonditems;
	public UIEventListener[]  energyitems;
	
	public UISprite[] adfrees;
	
	//显示能量
	public UILabel energylabel; 
	public UILabel timelabel;
	public UISprite limittimesflag;
	
	/// <summary>
	/// Diamond price of the third energy option, indexed by MenuPlayerprefs.energylimittimes; for
	/// example, energylimittimes 1 costs 20 diamonds. Every read is guarded by energylimittimes
	/// &lt; 3, which keeps it inside the three entries.
	/// </summary>
	public int[] spendnum_limit = {10,20,50};
	public UISprite scrollsp;
	public bool isenergy;
	public UIWidget item3wi;
	public UIAnchor item1an;
	public UIAnchor item2an;
	
	public UILabel spendlimitlabel;
	
	
	/// <summary>
	/// Last countdown value drawn; setting it to -1 makes the next Update redraw unless caltime is
	/// itself -1.
	/// </summary>
	private int pretime;
	private int curtime;
	
	/// <summary>
	/// True while the energy bar is below full, so Update keeps polling; showtimefun or
	/// showenergynum clear it once the ratio reaches 1.
	/// </summary>
	private bool calenergy;
	
	
	void Start () {
		
		Debug.Log ("!! ChargeUI Start ==========");
		
		moneybtn.onClick = clickmoneyitem;
		diamondbtn.onClick = clickdiamonditem;
		energybtn.onClick = clickenergyitem;
		
		
		closebtn.onClick = clickclose;
		
		// All buy buttons of one kind share a handler, which tells them apart by GameObject name.
		for(int i = 0;i<moneyitems.Length;i++)
		{
			moneyitems[i].onClick = OnClickbuymoneyBtn;  //金币
		}
		
		for(int i = 0;i<diamonditems.Length;i++)
		{
			diamonditems[i].onClick = OnClickbuydiamondBtn;   //钻石
		}
		
		for(int i = 0;i<energyitems.Length;i++)
		{
			energyitems[i].onClick = OnClickbuyenergyBtn;  //体力
		}
		
		
	}
	
	void Update()
	{
		// Both flags are needed: isenergy means the energy tab is showing, and calenergy means
		// energy is still refilling.
		if(isenergy && calenergy)
		{
			curtime = MenuUIController.instance.uplineui.caltime;
			if(pretime != curtime)
			{
				pretime = curtime;
				showtimefun(curtime);
			}
		}
		
	}
	
	public void showtimefun(int num)
	{
		// Once the ratio is full, the timer text is cleared and polling stops until showenergynum
		// turns it back on.
		if (MenuPlayerprefs.instance.GetEnergyrota() >= 1)
		{
			timelabel.text = string.Empty ;
			calenergy = false ;
			return;
		}
		timelabel.text = "剩余时间 : " + MyMath.TimeSet (num);
	}
	
	
	public void showenergynum()
	{
		energylabel.text = MenuPlayerprefs.instance.allenergy + "/" +MenuPlayerprefs.instance.maxenergy;
	
		// fillAmount takes the ratio from GetEnergyrota; below 1 means refilling, so the countdown
		// is switched on.
		scrollsp.fillAmount = MenuPlayerprefs.instance.GetEnergyrota();
		if(scrollsp.fillAmount < 1.0f)
		{
			calenergy = true;
		}
		else
		{
			calenergy = false;
			timelabel.text = string.Empty;

		}
		pretime = -1;
		
		// The price label is only set while fewer than three limit purchases are recorded; at 3 or
		// more it keeps its previous text.
		if(MenuPlayerprefs.instance.energylimittimes < 3)
		{
			spendlimitlabel.text = string.Empty +spendnum_limit[MenuPlayerprefs.instance.energylimittimes];
		}
	}
	
	//设置显示内容
	public void init_ui_info()
	{
		Debug.Log ("!! ChargeUI init_ui_info =========");
		
		showselect(curitem);
		
		showenergynum();
		
		if(scrollsp.fillAmount < 1.0f)
		{
			Debug.Log ("!! 111111111");
			
			calenergy = true ;
			pretime = -1;
		}
		else
		{
			Debug.Log ("!! 2222222");
			calenergy = true ;
			pretime = -1;
		}
		
		setAdfree();
	}
	
	//去广告显示
	public void setAdfree()
	{
		if(Platform.IsAdsFree())
		{
			for(int i =0;i<adfrees.Length;i++)
			{
				adfrees[i].enabled = false;
			}
		}
	}
	
	public void OnClickbuyenergyBtn(GameObject btn)
	{
		Debug.Log ("!! ChargeUI OnClickbuyenergyBtn ========" + btn.name);
		// Matches names energy0, energy1 and so on; a button matching no index does nothing.
		for(int i = 0; i< energyitems.Length;i++)
		{
			if(btn.name.Equals("energy" + i))
			{
				buyenergy(i);
				return;
			}
		}
	}
	
	public void buyenergy(int num)
	{
		Debug.Log ("!! ChargeUI buyenergy ======" + num);
		// Cases 0 and 1 trade 1 and 5 diamonds for the same amount of energy. Case 2 spends the
		// tiered price and calls SetMaxenergy(10, true). When DecDiamond returns false, the panel
		// switches to the diamond tab through showselect(1).
		switch(num)
		{
		case 0:
			if(MenuPlayerprefs.instance.DecDiamond(1))
			{
				MenuPlayerprefs.instance.AddEnergy(1, true);
				showenergynum();
				
				MenuUIController.instance.enable_effectui(energyitems[0].transform.position,2);
				
				Platform.flurryEvent_main(-2,0);
			}
			else
			{
				showselect(1);
			}
			break;
		case 1:
			if(MenuPlayerprefs.instance.DecDiamond(5))
			{
				MenuPlayerprefs.instance.AddEnergy(5, true);
				showenergynum();
				MenuUIController.instance.enable_effectui(energyitems[1].transform.position,2);
				Platform.flurryEvent_main(-2,1);
			}
			else
			{
				showselect(1);
			}
			break;
		case 2:
			// With three or more limit purchases, case 2 does nothing.
			if(MenuPlayerprefs.instance.energylimittimes < 3)
			{
				if(MenuPlayerprefs.instance.DecDiamond(spendnum_limit[MenuPlayerprefs.instance.energylimittimes]))
				{
					MenuPlayerprefs.instance.SetMaxenergy(10, true);
					showenergynum();
					
					// Re-runs the energy tab layout so item 3 and the CZ_ sprite match the current
					// energylimittimes.
					showselect(2);
					
					MenuUIController.instance.enable_effectui(energyitems[2].transform.position,2);
					
					Platform.flurryEvent_main(-2,2);
				}
				else
				{
					showselect(1);
				}
			}
			break;
		}
	}
	
	
	
	/// <summary>
	/// Pack values by index: product id money2 grants getMoney[2] = 30000 coins, and diamond4
	/// grants diamondValue[4] = 1700 diamonds.
	/// </summary>
	private static int[] getMoney = {5000,13000,30000,65000,170000,350000};        //金币
	private static int[] diamondValue = {50,130,300,650,1700,5500};
	
	
	public void OnClickbuymoneyBtn(GameObject btn)
	{
		Debug.Log ("!! ChargeUI OnClickbuymoneyBtn ===="+ btn.name);
		for(int i = 0;i < moneyitems.Length;i++)
		{
			if(btn.name.Equals("money"+i))
			{
				// No currency is added here; the pack is granted through setReward with the same
				// id string.
				using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.m4399.billing.M4399BillingManager"))
				{
					jc.CallStatic("payNew", "money"+i);
				}
				
				return;
			}
		}
	}
	
	public void ChargeMoney(int id)
	{
		// id indexes getMoney directly, so it must be 0 to 5.
		Debug.Log ("!! ChargeMoney ======" + getMoney[id]);
		MenuPlayerprefs.instance.AddMoney (getMoney [id], false);
		toastText("购买成功");
	}
	
	
	public void OnClickbuydiamondBtn(GameObject btn)
	{
		Debug.Log ("!! OnClickbuydiamondBtn ====="+ btn.name);
		for(int i = 0;i < moneyitems.Length;i++)
		{
			if(btn.name.Equals("diamond"+i))
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("org.roid.m4399.billing.M4399BillingManager"))
				{
					jc.CallStatic("payNew", "diamond"+i);
				}
				return;
			}
		}
	}
	
	public void ChargeDiamond(int id)
	{
		Debug.Log ("!! ChargeDiamond ======" + diamondValue[id]);
		MenuPlayerprefs.instance.AddDiamod (diamondValue [id], false);
		toastText("购买成功");
	}
	
	
	public void clickmoneyitem(GameObject btn)
	{
		Debug.Log ("!! ChargeUI clickmoneyitem ====="+ btn.name);
		showselect(0);
	}
	
	public void clickdiamonditem(GameObject btn)
	{
		showselect(1);
	}
	
	public void clickenergyitem(GameObject btn)
	{
		showselect(2);
	}
	
	
	/// <summary>
	/// Only tab num is shown: its highlight and item object are enabled and all others disabled. A
	/// num outside the array range hides every tab.
	/// </summary>
	public void showselect(int num)
	{
		for(int i = 0;i< selectfors.Length;i++)
		{
			if(num == i)
			{
				selectfors[i].enabled = true ;
				NGUITools.SetActive(chargeitemobj[i],true);
			}
			else
			{
				selectfors[i].enabled = false ;
				NGUITools.SetActive(chargeitemobj[i],false);
			}
		}
		
		
		if(num == 2)
		{
			isenergy = true ;
			
			
			// With the limit used up, item 3 gets alpha 0 and items 1 and 2 anchor at -0.165 and
			// +0.165. Otherwise item 1 sits at -0.33 and item 2 at 0. runOnlyOnce with enabled set
			// to true makes each UIAnchor reposition once.
			if(MenuPlayerprefs.instance.energylimittimes >= 3)
			{
				item3wi.alpha = 0;
				
				item1an.runOnlyOnce = true ;
				item1an.relativeOffset.x = -0.165f;
				item1an.enabled = true ;
				
				item2an.runOnlyOnce = true ;
				item2an.relativeOffset.x = 0.165f;
				item2an.enabled = true ;
			}
			else
			{
				item3wi.alpha = 1;
				
				item1an.runOnlyOnce = true ;
				item1an.relativeOffset.x = -0.33f;
				item1an.enabled = true ;
				
				item2an.runOnlyOnce = true ;
				item2an.relativeOffset.x = 0;
				item2an.enabled = true ;
				
				// The sprite name is built from the count; for example, energylimittimes 1 gives
				// CZ_1_3.
				limittimesflag.spriteName = "CZ_" + MenuPlayerprefs.instance.energylimittimes + "_3";
			}
		}
		else
		{
			isenergy = false ;
		}
	}
	
	public void clickclose(GameObject btn)
	{
		disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	
	
	public void enable(int num)
	{
		if(uiobj == null)
		{
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		
		// curitem must be set before init_ui_info, which opens that tab.
		curitem = num;
		init_ui_info();
	}
	
	public void disable()
	{
		NGUITools.SetActive(uiobj,false);
	}
	
	
	
    void toastText(object str)
    {
        // Shows the text as a short Android Toast, created and shown inside runOnUiThread because
        // Android toasts belong on the UI thread; the text comes from str.ToString().
        using(AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
		    AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		    AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
		    AndroidJavaObject context = obj_Activity.Call <AndroidJavaObject>("getApplicationContext");
		    obj_Activity.Call("runOnUiThread",new AndroidJavaRunnable(()=>
		                                                              {
			    using(AndroidJavaObject strr = new AndroidJavaObject("java.lang.String",str.ToString()))
			    using(AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText",context,strr,Toast.GetStatic<int>("LENGTH_SHORT")))
			    toast.Call("show");
			    Toast.Dispose();
			    context.Dispose();
            }));
		    obj_Activity.Dispose();
        }
    }
	
	
	
	//设置买到相应的道具
	public void setReward(string id)
	{
		Debug.Log ("!! setReward =====" + id);
		// Maps a product id back to its pack: money<i> goes to ChargeMoney(i) and diamond<i> to
		// ChargeDiamond(i). An id that matches neither grants nothing.
		for(int i = 0;i < moneyitems.Length;i++)
		{
			if(id.Equals("money" + i))
			{
				ChargeMoney(i);
				break ;
			}
		}
		
		for(int i = 0;i < moneyitems.Length;i++)
		{
			if(id.Equals("diamond" + i))
			{
				ChargeDiamond(i);
				break;
			}
		}
	}
	
	
}
