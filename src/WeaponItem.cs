// One weapon tab of UpgradeUI: the weapons of its kind with their level and
// next-level values from MenuDataController's weapon tables; upgrade for coins, equip on the plane.
// weapontype = the tab: 0 armour, 1 machine gun, 2 multi-target missile, 3 long-range missile, 4 missile lure.
using UnityEngine;
using System.Collections.Generic;

public class WeaponItem : MonoBehaviour {

	/// <summary>
	/// Picks the tables: 0 uses ArmourData, 4 uses YoudaodanData, and 1 to 3 go through guns(). It
	/// is also the slot index passed to getlock, getequip and setequip.
	/// </summary>
	public int weapontype;

	/// <summary>
	/// The UI arrays below are parallel by row. Start indexes equipbtn with upgradebtn.Length, so
	/// equipbtn must be at least as long.
	/// </summary>
	public GameObject[] itemobj;
	public UILabel[] namelabel;
	public UILabel[] levellabel;
	public UILabel[] valuelabel;
	public UILabel[] nextlabel;
	public UILabel[] pricelabel;
	public UIEventListener[] upgradebtn;
	public UIEventListener[] equipbtn;
	public UISprite[] equipflag;
	public UIScrollBar scrollbar;

	/// <summary>
	/// Index into both PlaneData and DS_Plane, set by enable before showinfo.
	/// </summary>
	private int curplane;

	void Start () {
		for(int i = 0; i < upgradebtn.Length; i++){
			upgradebtn[i].onClick = OnClickupgradeBtn;
			equipbtn[i].onClick = OnClickequipBtn;
		}
	}

	public void enable(int planeindex){
		curplane = planeindex;
		showinfo();
	}

	public void resetScroll(){
		scrollbar.value = 0f;
	}

	public void showinfo(){
		// A plane with weapons = 3 can equip tabs 0, 1 and 2 only.
		bool canequip = weapontype + 1 <= MenuDataController.instance.PlaneData[curplane].weapons;
		for(int i = 0; i < itemobj.Length; i++){
			if(i >= getcount()){
				NGUITools.SetActive(itemobj[i], false);
				continue;
			}
			NGUITools.SetActive(itemobj[i], true);
			int lv = getlv(i);
			// With five hp entries, levels 0 to 3 can upgrade and level 4 shows MAX. A locked row
			// (-1) shows level-0 values and an empty next label.
			bool canup = lv >= 0 && lv + 1 < getmaxlv(i);
			namelabel[i].text = getname(i);
			levellabel[i].text = lv < 0 ? "未解锁" : "等级 " + (lv + 1);
			valuelabel[i].text = getvalue(i, Mathf.Max(lv, 0));
			nextlabel[i].text = canup ? getvalue(i, lv + 1) : (lv < 0 ? string.Empty : "MAX");
			pricelabel[i].text = canup ? string.Empty + getprice(i, lv) : string.Empty;
			NGUITools.SetActive(upgradebtn[i].gameObject, canup);
			equipflag[i].enabled = getequip() == i;
			// Hidden when the slot is unavailable, the row is locked or the row is already
			// equipped, in which case equipflag shows instead.
			NGUITools.SetActive(equipbtn[i].gameObject, canequip && lv >= 0 && getequip() != i);
		}
	}

	//机枪 多目标导弹 远程导弹 (weapontype 1..3) 共用一种表
	List<weapon_gun> guns(){
		MenuDataController md = MenuDataController.instance;
		switch(weapontype){
			case 1: return md.MachineGunData;
			case 2: return md.MultipleData;
		}
		// weapontype 3, or any value besides 1 and 2, falls back to longmissileData.
		return md.longmissileData;
	}

	int getcount(){
		MenuDataController md = MenuDataController.instance;
		switch(weapontype){
			case 0: return md.ArmourData.Count;
			case 4: return md.YoudaodanData.Count;
		}
		return guns().Count;
	}

	//-1 未解锁 (随飞机解锁); 导弹诱饵没有等级
	int getlv(int k){
		// Lures have no level table: they are always level 0 with a max of 1, so they can never be
		// upgraded.
		return weapontype == 4 ? 0 : MenuPlayerprefs.instance.getlock(weapontype)[k].curlv;
	}

	void setlv(int k,int lv){
		MenuPlayerprefs.instance.getlock(weapontype)[k].curlv = lv;
	}

	int getmaxlv(int k){
		switch(weapontype){
			case 0: return MenuDataController.instance.ArmourData[k].hp.Length;
			case 4: return 1;
		}
		// The max level is the number of att entries, and price[lv] is the cost of going from lv
		// to lv + 1.
		return guns()[k].att.Length;
	}

	//lv 升到 lv+1 的金币
	int getprice(int k,int lv){
		switch(weapontype){
			case 0: return MenuDataController.instance.ArmourData[k].price[lv];
			case 4: return 0;
		}
		return guns()[k].price[lv];
	}

	string getname(int k){
		MenuDataController md = MenuDataController.instance;
		switch(weapontype){
			case 0: return md.ArmourData[k].name;
			case 4: return md.YoudaodanData[k].name;
		}
		return guns()[k].name;
	}

	string getvalue(int k,int lv){
		MenuDataController md = MenuDataController.instance;
		switch(weapontype){
			case 0: return "血量 " + md.ArmourData[k].hp[lv] + " 防御 " + md.ArmourData[k].def[lv];
			case 4: return "数量 " + md.YoudaodanData[k].num;
		}
		return "攻击 " + guns()[k].att[lv];
	}

	int getequip(){
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		return mp.getequip(mp.DS_Plane[curplane], weapontype);
	}

	void setequip(int k){
		MenuPlayerprefs mp = MenuPlayerprefs.instance;
		switch(weapontype){
			case 0: mp.DS_Plane[curplane].armourtype = k; break;
			case 1: mp.DS_Plane[curplane].guntype = k; break;
			case 2: mp.DS_Plane[curplane].multipletype = k; break;
			case 3: mp.DS_Plane[curplane].longtype = k; break;
			case 4: mp.DS_Plane[curplane].misstype = k; break;
		}
	}

	int getindex(GameObject btn,UIEventListener[] btns){
		for(int i = 0; i < btns.Length; i++){
			if(btns[i].gameObject == btn){
				return i;
			}
		}
		// Returns -1 when the clicked object is none of the buttons.
		return -1;
	}

	public void OnClickupgradeBtn(GameObject btn){
		int k = getindex(btn, upgradebtn);
		int lv = getlv(k);
		// Repeats showinfo's canup check and plays a reject sound when it fails.
		if(lv < 0 || lv + 1 >= getmaxlv(k)){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			return;
		}
		// When DecMoney fails, the charge screen opens instead. On success, the new level is
		// saved, daily task 3 is recorded and the rows are redrawn.
		if(MenuPlayerprefs.instance.DecMoney(getprice(k, lv))){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			setlv(k, lv + 1);
			MenuPlayerprefs.instance.saveStoreData();
			MenuPlayerprefs.instance.savedailytask(3);
			showinfo();
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			MenuUIController.instance.enable_chargeui(0);
		}
	}

	public void OnClickequipBtn(GameObject btn){
		int k = getindex(btn, equipbtn);
		MonoInstance<AudioController>.instance.play(AudioType.UI_equiped);
		// Writes the DS_Plane field for this tab. The redraw then moves the equip flag.
		setequip(k);
		MenuPlayerprefs.instance.saveStoreData();
		showinfo();
	}
}
