/*
 * A top bar showing money, diamonds and energy, with buttons for charge panels, going back, going
 * home and a reward ad. It also drives energy recovery. init_ui_info catches up on time passed
 * since the saved start time. Update then counts caltime down once per second and recovers one
 * point when it reaches zero. After focus has been lost once, regaining focus reruns init_ui_info
 * to recount elapsed time.
 */
using System;
using UnityEngine;

public class UplineUI : MonoBehaviour {

	private GameObject		uiobj;
	public UIEventListener  moneybtn;
	public UIEventListener	diamondbtn;
	public UIEventListener	energybtn;
	public UIEventListener 	backbtn;
	public UIEventListener 	homebtn;
	public UIEventListener	ADsBtn;

	public UILabel moneylabel;
	public UILabel diamondlabel;
	public UILabel energylabel;

	/// <summary>
	/// Seconds needed to recover one energy point.
	/// </summary>
	private int onetime = 300;

	/// <summary>
	/// A tick value, saved as a string through SetEnergyStarttime, that marks the start of the
	/// current recovery interval.
	/// </summary>
	private long		energystarttime;
	private bool		calenergyflag = false;
	private long		curtime;
	private int			intersec;
	public int			caltime;
	private float		sectime ;
	public TweenPosition uplineanima;
	public TweenPosition parentanima;
	public UILabel			AdLabel;
	public UISprite 		AdSp;
	public UISprite			AdMoneySp;
	public TweenScale	AdAnima;

	private float			curmoney;
	private float			curdiamond;
	private float			curenergy;
	private float			curmaxenergy;
	
	private float			endmoney;
	private float			enddiamond;
	private float			endenergy;
	private float			endmaxenergy;

	private bool			numaddflag = false;
	private float			stepmoney;
	private float			stepdiamond;
	private float			stepenergy;
	private float			stepmaxenergy;
	private float			numtime;

	private bool			islostfocus= false;

	void Start(){
		moneybtn.onClick = OnClickmoneyBtn;
		diamondbtn.onClick = OnClickdiamondBtn;
		energybtn.onClick = OnClickenergyBtn;
		backbtn.onClick = OnClickbackBtn;

		homebtn.onClick = OnClickhomeBtn;

		ADsBtn.onClick = OnClickAdsBtn;
	}

	void Update(){

		if(calenergyflag){
			sectime += Time.deltaTime;
			// When one second has built up, caltime drops by one and sectime resets to zero,
			// discarding any excess over the second.
			if(sectime >= 1.0f){
				caltime -- ;
				if(caltime <= 0){
					caltime = onetime;

					// A true result stops counting. Otherwise counting continues, and the current
					// time is saved as the new interval start.
					if(MenuPlayerprefs.instance.recoverEnergy(1)){
						calenergyflag = false;
					}else{
						calenergyflag = true;
						MenuPlayerprefs.instance.SetEnergyStarttime(System.DateTime.Now.Ticks.ToString());
					}
				}
				sectime = 0.0f;
			}
		}

		// Each step is twice the gap, so a counter covers it in about 0.5 s. For example, 100 to
		// 300 moves at 400 per second, and all values snap to their ends once numtime passes 0.5.
		if(numaddflag){
			numtime += Time.deltaTime;
			if(curmoney != endmoney){
				curmoney += stepmoney * Time.deltaTime;
			}
			if(curdiamond != enddiamond){
				curdiamond += stepdiamond * Time.deltaTime;
			}
			if(curenergy != endenergy){
				curenergy += stepenergy * Time.deltaTime;
			}
			if(curmaxenergy != endmaxenergy){
				curmaxenergy += stepmaxenergy * Time.deltaTime;
			}
			if(numtime > 0.5f){
				curmoney = endmoney;
				curdiamond = enddiamond;
				curenergy = endenergy;
				curmaxenergy = endmaxenergy;
				numtime = 0.0f;
				numaddflag = false;
			}
			show_info();
		}

	}

	public void init_ui_info(){
		
		MenuPlayerprefs.instance.readBaseData();
		MenuPlayerprefs.instance.readpiece();
		infoUpdate();
		if(MenuPlayerprefs.instance.allenergy < MenuPlayerprefs.instance.maxenergy){
			
			calenergyflag = true;
			// long.Parse throws when the saved start time is not a number.
			energystarttime = long.Parse(MenuPlayerprefs.instance.EnergyStartTime);
			curtime = System.DateTime.Now.Ticks;
			// Whole seconds since the saved start; a start time in the future clamps to 0.
			intersec = (int)((curtime - energystarttime) / System.TimeSpan.TicksPerSecond);
			
			if(intersec < 0){
				intersec = 0;
			}
			if(intersec >= onetime){
				// One point is recovered per full interval. With onetime 300, 700 s gives 2 points
				// and leaves 100 s, so caltime becomes 200.
				if(MenuPlayerprefs.instance.recoverEnergy(intersec/onetime)){
					calenergyflag = false;
				}else{
					calenergyflag = true;
					caltime = onetime - intersec % onetime;
					// The start is rebuilt as the current whole second minus the leftover, so a
					// later reload measures from the same interval start.
					energystarttime = (System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond - intersec % onetime) * System.TimeSpan.TicksPerSecond;
					MenuPlayerprefs.instance.SetEnergyStarttime(energystarttime.ToString());
				}
			}else{
				calenergyflag = true;
				caltime = onetime - intersec % onetime;
				energystarttime = (System.DateTime.Now.Ticks/System.TimeSpan.TicksPerSecond - intersec % onetime) * System.TimeSpan.TicksPerSecond;
				MenuPlayerprefs.instance.SetEnergyStarttime(energystarttime.ToString());
			}
			
		}else{
			calenergyflag = false;
		}

		ShowAdsBtn();
	}

	public void infoUpdate(bool effect = false){
		// If effect is still true here, the displayed values stay unchanged for refershinfo to
		// tween.
		if(GlobalInf.CurrentQuality < QUALITY.HIGH){
			effect = false;
		}

		if(!effect){
			curmoney = MenuPlayerprefs.instance.allmoney;
			curdiamond = MenuPlayerprefs.instance.alldiamond;
			curenergy = MenuPlayerprefs.instance.allenergy;
			curmaxenergy = MenuPlayerprefs.instance.maxenergy;
			
			show_info();
			numaddflag = false;
		}
		// If GetEnergyrota is below 1 and no timer is running, a full interval starts.
		if(MenuPlayerprefs.instance.GetEnergyrota() < 1.0f && !calenergyflag){
			calenergyflag = true;
			caltime = onetime;
		}
	}
	public void refershinfo(){
		numtime = 0;
		endmoney = MenuPlayerprefs.instance.allmoney;
		enddiamond = MenuPlayerprefs.instance.alldiamond;
		endenergy = MenuPlayerprefs.instance.allenergy;
		endmaxenergy = MenuPlayerprefs.instance.maxenergy;
		stepmoney = (endmoney-curmoney) * 2.0f;
		stepdiamond = (enddiamond - curdiamond) * 2.0f;
		stepenergy = (endenergy - curenergy) * 2.0f;
		stepmaxenergy = (endmaxenergy - curmaxenergy) * 2.0f;

		// The tween runs only above HIGH, so at exactly HIGH the values jump straight to their end
		// values.
		if(GlobalInf.CurrentQuality > QUALITY.HIGH){
			numaddflag = true;
		}else{
			numaddflag = false;
			curmoney = endmoney;
			curdiamond = enddiamond;
			curenergy = endenergy;
			curmaxenergy = endmaxenergy;
			numtime = 0.0f;
			show_info();
		}
	}

	public void show_info(){
		// Values are truncated to int and formatted with group separators for the current culture.
		moneylabel.text = string.Format("{0:N0}", (int)curmoney);
		diamondlabel.text = string.Format("{0:N0}", (int)curdiamond);
		energylabel.text = (int)curenergy + "/" + (int)curmaxenergy;

	}

	public void OnClickmoneyBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);			
		MenuUIController.instance.enable_chargeui((int)CHARGE.MONEY);
	}

	public void OnClickdiamondBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);			
		MenuUIController.instance.enable_chargeui((int)CHARGE.DIAMOND);
	}

	public void OnClickenergyBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);			
		MenuUIController.instance.enable_chargeui((int)CHARGE.ENERGY);
	}

	public void OnClickbackBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		MenuBackController.instance.BackFun();
	}

	public void OnClickhomeBtn(GameObject btn){
		MenuBackController.instance.StroeGoFun();
	}

	public void OnClickAdsBtn(GameObject btn){
		if(Platform.IsUnityAdsReady()){
			Platform.ShowRewardVideoUnityAds();
		}
		// Refreshes the icon even when no ad was shown.
		ShowAdsBtn();
	}

	public void ShowAdsBtn(){
		// The ad icon is hidden when ads cannot show. Otherwise its sprite and pulse follow
		// readiness, and the reward label shows +1 or +100 depending on IsDiamondADReward.
		if(!Platform.IsUnityAdsCanShow()){
			NGUITools.SetActive(AdSp.gameObject,false);
			return ;
		}
		NGUITools.SetActive(AdSp.gameObject,true);


		if(Platform.IsUnityAdsReady()){
			AdSp.spriteName = "GY_shiPinGuangGao";
			AdAnima.enabled = true;
			AdAnima.PlayForward();
		}else{
			AdSp.spriteName = "GY_shiPinGuangGaoHui";
			AdAnima.ResetToBeginning();
			AdAnima.enabled = false;
		}

		if(MenuPlayerprefs.IsDiamondADReward){
			AdMoneySp.spriteName = "GY_zuanShi_01";
			AdLabel.text = "+1";
		}else{
			AdMoneySp.spriteName = "CZ_jinBi_02";
			AdLabel.text = "+100";
		}
	}

	public void AnimaPlayF(){
		uplineanima.PlayForward();
	}

	public void AnimaPlayR(){
		uplineanima.PlayReverse();
	}

	public void parentanimaPF(){
		parentanima.PlayForward();
	}

	public void setfixedpos(){
		parentanima.transform.localPosition = Vector3.zero;
	}

	public void enable(){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		init_ui_info();
	}
	
	public void disable (){
		
		NGUITools.SetActive(uiobj, false);
	}

	void OnApplicationFocus(bool isfocus){
		if(isfocus){
			// islostfocus is never reset, so after the first loss every regain of focus reruns
			// init_ui_info.
			if(islostfocus){
				init_ui_info();
			}
		}else{
			islostfocus = true;
		}
	}
}
