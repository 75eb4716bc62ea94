/*
 * Draws and claims one day of a seven-day login bonus. DailyBonusUI calls enable with the day
 * index, the BonusData and its day and claim counters. enable picks the reward icon and count from
 * data.type and data.num, then sets the claimable marker (selectsp) or the claimed marker (yessp).
 * OnClickClaimBtn grants the reward only while the claimable marker is on. It records the claim
 * under a PlayerPrefs key built from today's date, which enable reads back, so each date allows
 * one claim.
 */
using System;
using UnityEngine;

public class DailyBonusItem : MonoBehaviour 
{
	public int  dailyindex;
	public UIEventListener	claimbtn;
	public UILabel titlename;
	public UISprite getrewardsp;
	public UILabel getnumlabel;
	public UISprite selectsp;
	public UISprite yessp;
	public TweenScale yesanima;
	
	public BonusData curbonusdata;
	
	private int curday;
	
	// Use this for initialization
	void Start () 
	{
		Debug.Log ("!! DailyBonusItem Start ========");
		
		claimbtn.onClick = OnClickClaimBtn;
		
	}
	
	public void enable(int index,BonusData data,int daycount,int alreadgetcount)
	{
		Debug.Log ("!! index =["+ index +"] ,  alday = " + alreadgetcount);
		curday = daycount;
		dailyindex = index;    //从0开始  共7天
        curbonusdata = data;
		titlename.text = "星期" + (index + 1);
		
		// Index 6 is the last day and uses larger icon sizes than days 0 to 5. A type or num not
		// listed here leaves the sprite and label as they were.
		if(index == 6)       //超级大奖
		{
			switch (data.type) {
			case 0:
				getrewardsp.spriteName = "GY_zuanShi_03";
				getrewardsp.SetDimensions(80,58);
				getrewardsp.transform.localPosition = new Vector3(0 , -5.5f,0);
				getnumlabel.text = "" + data.num;
				break;
			case 1:
				getrewardsp.spriteName = "CZ_jinBi_02";
				getrewardsp.SetDimensions(80,62);
				getrewardsp.transform.localPosition = new Vector3(0 , -5f , 0);
				getnumlabel.text = "" + data.num;
				break;
			case 3:
				if(data.num == 131)
				{
					getrewardsp.spriteName = "ZB_duoMuBiaoDaoDan_02";
					getrewardsp.SetDimensions(102,51);
					getrewardsp.transform.localPosition = new Vector3(0 , -5 , 0);
			        getnumlabel.text = "火箭弹";
				}
				
				break;
			}
		}
		else
		{
			switch(data.type)
			{
			case 0:
				getrewardsp.spriteName = "GY_zuanShi_03";
				getrewardsp.SetDimensions(66,48);
				getrewardsp.transform.localPosition = new Vector3(0 , -5.5f,0);
				getnumlabel.text = "" + data.num;
				break;
			case 1: 
				getrewardsp.spriteName = "CZ_jinBi_02";
				getrewardsp.SetDimensions(60,46);
				getrewardsp.transform.localPosition = new Vector3(0 , -5f , 0);
                getnumlabel.text = "" + data.num;
				break;
			case 3:
				// num 4 is labelled as a count of 3, matching addpiece(0, 3) on claim.
				if(data.num == 4)
				{
					getrewardsp.spriteName = "GY_SP_0";
					getrewardsp.SetDimensions(58,52);
					getrewardsp.transform.localPosition = new Vector3(0 , -5 , 0);
					getnumlabel.text = "3" ;
				}
				else if(data.num == 131)
				{
					getrewardsp.spriteName = "ZB_duoMuBiaoDaoDan_02";
					getrewardsp.SetDimensions(74,37);
					getrewardsp.transform.localPosition = new Vector3(0 , -5 , 0);
			        getnumlabel.text = "火箭弹";
				}
				
				break;
			}
		}
		
		selectsp.enabled = false;
		yessp.enabled = false;
		// daycount -1 means nothing can be claimed now, so only days up to and including
		// alreadgetcount get the claimed mark.
		if(daycount == -1)
		{
			if(alreadgetcount >= index)
			{
				yessp.enabled = true;
			}
		}
		else
		{
			// The key is year-month-day from DateTime.Now without zero padding, in the same format
			// OnClickClaimBtn writes. Day alreadgetcount is claimable when today has no key and
			// marked claimed when it has one; earlier days are always marked claimed.
			if(PlayerPrefs.HasKey(DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day) == false &&
				alreadgetcount == index)
			{
				selectsp.enabled = true;
			}
			else if(alreadgetcount == index)
			{
				yessp.enabled = true;
			}
			
			if(alreadgetcount > index)
			{
				yessp.enabled = true;
			}
		}
	}
	
	
	public void OnClickClaimBtn(GameObject btn)
	{
		Debug.Log ("!! DailyBonusItem OnClickClaimBtn =====" + btn.name +"==" + curbonusdata.type);
		
		string today = DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
		Debug.Log ("!! =====" + curbonusdata.num);
		// The claimable marker is the gate, and it is cleared below, so a second tap on the same
		// item grants nothing.
		if(selectsp.enabled)
		{
			Platform.SetBonusCount();
			yessp.enabled = true;
			yesanima.PlayForward();
			selectsp.enabled = false;
			switch(curbonusdata.type)
			{
			case 0:
				Debug.Log ("!! ------111111111 =------");
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
				Debug.Log ("!! ------222222222222 =------");
				MenuPlayerprefs.instance.AddDiamod(curbonusdata.num, true);
				Debug.Log ("!! ------333333333333 =------");
				MenuUIController.instance.enable_effectui(getrewardsp.transform.position,1);
				Debug.Log ("!! ------fjdsfhifd =------");
				PlayerPrefs.SetInt (today , 1);
				
				break;
			case 1:
				MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney);
				MenuPlayerprefs.instance.AddMoney(curbonusdata.num, true);
				MenuUIController.instance.enable_effectui(getrewardsp.transform.position,0);
				
				PlayerPrefs.SetInt (today , 1);
				break;
			// num 4 adds three pieces of piece 0, and num 131 calls save_multiple_bonus. A type
			// other than 0, 1 or 3 grants nothing and writes no date key.
			case 3:
				MonoInstance<AudioController>.instance.play(AudioType.UI_equiped);
				if(curbonusdata.num == 4)
				{
					MenuPlayerprefs.instance.addpiece(0,3);
				}
				else if(curbonusdata.num == 131)
				{
					MenuPlayerprefs.instance.save_multiple_bonus();
				}
				
				PlayerPrefs.SetInt (today , 1);
				break;
			}
			
			if(Platform.GetBonusAlreadyGot() == 6)
			{
				MenuPlayerprefs.instance.setbonusfirst(2);
			}
			
			Platform.flurryEvent_main(0,curday);
			MenuUIController.instance.mainui.dis_dailyhint ();
		}
		else
		{
			// Tapping a piece reward that is not claimable opens the piece UI for piecedata[0]
			// instead.
			if(curbonusdata.type ==3 && curbonusdata.num == 4)
			{
				MenuUIController.instance.enable_pieceui(MenuDataController.instance.piecedata[0]);
			}
		}
	}
	
}
