/*
 * Holds the game's configuration tables as serialized lists and looks values up in them for the
 * menu, mostly by combining them with MenuPlayerprefs.instance. Stat methods read the player's
 * equipped weapon types and upgrade levels and index the weapon tables. SetGlobalWeapon copies
 * those values into GlobalInf.CurPlayerAtt for battle. The piece queries search level and
 * challenge drop tables. ExecuteInEditMode makes Awake and OnDestroy run in the editor as well.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MenuDataController : MonoBehaviour
{
	public static MenuDataController instance;
	//--------------这里是配表
	public List<level_info>levelinfo;//关卡表
	public List<LevelStar>starinfo;
	public List<levellock>levellockinfo;
	public List<TDMData>tdmdata;
	public List<DTBData>dtbdata;
	public List<FFAData>ffadata;
	public List<SurData>surdata;

	public List<plane_buy> PlaneData;
	public List<weaopn_armour> ArmourData;
	public List<weapon_gun> MachineGunData;
	public List<weapon_gun> longmissileData;
	public List<weapon_gun> MultipleData;
	public List<weapon_miss>YoudaodanData;
	public List<PieceData>piecedata;
	
	//连环任务 大多是针对玩家数据的
	public List<AchievementData>AchiData;
	public List<DailyData>DayData;
	public List<BoxData>Box_data;
	//-------------关卡奖励
	public List<BonusData>firstbonusdata;
	public List<BonusData>bonusdata;
	public List<LevelBox>levelboxdata;
	void Awake () {
		if (instance == null)
		{
			instance = this;
		}
	}
	public void list_join()
	{
		join_level_star();
	}
	/// <summary>
	/// Replaces each level's star IDs in place with their index in starinfo, keeping -1 entries.
	/// After the first run the entries are indices, so a second run would look them up as IDs
	/// again.
	/// </summary>
	public void join_level_star()
	{
		for (int lv=0; lv<levelinfo.Count; ++lv) {
			for (int s=0; s<levelinfo[lv].starid.Count; ++s) {
				if(levelinfo[lv].starid[s]==-1)
					continue;
				for (int k=0; k<starinfo.Count; ++k) {
					if(levelinfo[lv].starid[s]==starinfo[k].ID){
						levelinfo[lv].starid[s]=k;
						break;
					}
					// Logs only when the last entry is reached without a match; an empty starinfo
					// logs nothing.
					if(k==starinfo.Count-1)
						Debug.Log(" can not find the ID:level--star");
				}
			}
		}
	}
	void OnDestroy()
	{
		if(instance != null)
		{
			instance =null;
		}
	}
	/// <summary>
	/// Adds the gun's attack at its current upgrade level, plus the long and multiple missile
	/// attacks when equipped; -1 means no such weapon.
	/// </summary>
	public int Getplane_atk(int curplane)
	{
		MenuPlayerprefs mp=MenuPlayerprefs.instance;
		int atk=0;
		int weapontype=mp.DS_Plane[curplane].guntype;
		atk+=MachineGunData[weapontype].att[mp.gunlock[weapontype].curlv];
		weapontype=mp.DS_Plane[curplane].longtype;
		if(weapontype!=-1){
			atk+=longmissileData[weapontype].att[mp.longlock[weapontype].curlv];
		}
		weapontype=mp.DS_Plane[curplane].multipletype;
		if(weapontype!=-1){
			atk+=MultipleData[weapontype].att[mp.multiplelock[weapontype].curlv];
		}
		return atk;
	}
	/// <summary>
	/// Base plane HP plus the equipped armour's HP at its upgrade level.
	/// </summary>
	public int Getplane_def(int curplane)
	{
		int armour=MenuPlayerprefs.instance.DS_Plane[curplane].armourtype;
		return PlaneData[curplane].hp+ArmourData[armour].hp[MenuPlayerprefs.instance.armourlock[armour].curlv];
	}
	public void SetGlobalWeapon(int curplane)
	{
		MenuPlayerprefs mp=MenuPlayerprefs.instance;
		int type=mp.DS_Plane[curplane].armourtype;
		int lv=mp.armourlock[type].curlv;
		GlobalInf.CurPlayerAtt.curheal.maxhp=PlaneData[curplane].hp+ArmourData[type].hp[lv];
		GlobalInf.CurPlayerAtt.curheal.def=ArmourData[type].def[lv];

		type=mp.DS_Plane[curplane].guntype;
		lv=mp.gunlock[type].curlv;
		GlobalInf.CurPlayerAtt.curweapon.machgun=MachineGunData[type].att[lv];
		GlobalInf.CurPlayerAtt.curweapon.machgun_pen=MachineGunData[type].pen[lv];
		GlobalInf.CurPlayerAtt.curweapon.machgun_max=MachineGunData[type].maxnum[lv];
		GlobalInf.CurPlayerAtt.curweapon.machgun_fill_time=MachineGunData[type].time[lv];

		type=mp.DS_Plane[curplane].longtype;
		// With no long missile only missile_max is reset to 0, so the other missile fields keep
		// earlier values; the multiple branch works the same way.
		if(type==-1){
			GlobalInf.CurPlayerAtt.curweapon.missile_max=0;
		}else{
			lv=mp.longlock[type].curlv;
			GlobalInf.CurPlayerAtt.curweapon.missile=longmissileData[type].att[lv];
			GlobalInf.CurPlayerAtt.curweapon.missile_pen=longmissileData[type].pen[lv];
			GlobalInf.CurPlayerAtt.curweapon.missile_max=longmissileData[type].maxnum[lv];
			GlobalInf.CurPlayerAtt.curweapon.missile_fill_time=longmissileData[type].time[lv];
		}

		type=mp.DS_Plane[curplane].multipletype;
		if(type==-1){
			GlobalInf.CurPlayerAtt.curweapon.missile_duo_max=0;
		}else{
			lv=mp.multiplelock[type].curlv;
			GlobalInf.CurPlayerAtt.curweapon.missile_duo=MultipleData[type].att[lv];
			GlobalInf.CurPlayerAtt.curweapon.missile_duo_pen=MultipleData[type].pen[lv];
			GlobalInf.CurPlayerAtt.curweapon.missile_duo_max=MultipleData[type].maxnum[lv];
			GlobalInf.CurPlayerAtt.curweapon.missile_duo_fill_time=MultipleData[type].time[lv];
		}

		type=mp.DS_Plane[curplane].misstype;
		if(type==-1){
			GlobalInf.CurPlayerAtt.curweapon.youdaodan=0;
		}else{
			GlobalInf.CurPlayerAtt.curweapon.youdaodan=YoudaodanData[type].num;
		}
	}
	/// <summary>
	/// Linear search by templateid, returning null when no piece matches; Getdroppiece indexes by
	/// list position instead.
	/// </summary>
	public PieceData Getpiece(int id)
	{
		foreach(PieceData piece in piecedata){
			if(piece.templateid==id)
				return piece;
		}
		return null;
	}
	public PieceData Getdroppiece(int id)
	{
		if(id<piecedata.Count)
			return piecedata[id];
		print("not found piece!");
		return null;
	}
	public List<BoxData> Getboxdata()
	{
		return Box_data;
	}
	/// <summary>
	/// Lists each level whose first or second drop is the piece; it is locked when the player's
	/// curgamelevel is below that level.
	/// </summary>
	public List<gotoinfo> Getpiecelevel(int pieceindex)
	{
		List<gotoinfo> result=new List<gotoinfo>();
		gotoinfo info=new gotoinfo();
		for (int lv=0; lv<levelinfo.Count; ++lv) {
			if(levelinfo[lv].dropitem[0].dropid==pieceindex || levelinfo[lv].dropitem[1].dropid==pieceindex){
				info.curlv=lv;
				info.islock=MenuPlayerprefs.instance.curgamelevel<lv;
				result.Add(info);
			}
		}
		return result;
	}
	/// <summary>
	/// Checks the first three entries of each challenge mode, adding at most one result per mode.
	/// curlv marks the mode as -1 for dtb, -2 for ffa, -3 for sur and -4 for tdm.
	/// </summary>
	public List<gotoinfo> Getpiecechallenge(int pieceindex)
	{
		List<gotoinfo> result=new List<gotoinfo>();
		gotoinfo info=new gotoinfo();
		int curgamelevel=MenuPlayerprefs.instance.curgamelevel;
		for (int i=0; i<3; ++i) {
			if(dtbdata[i].challdata.dropitem.dropid==pieceindex){
				info.curlv=-1;
				info.islock=curgamelevel<dtbdata[i].challdata.openlevel;
				result.Add(info);
				break;
			}
		}
		for (int i=0; i<3; ++i) {
			if(ffadata[i].challdata.dropitem.dropid==pieceindex){
				info.curlv=-2;
				info.islock=curgamelevel<ffadata[i].challdata.openlevel;
				result.Add(info);
				break;
			}
		}
		for (int i=0; i<3; ++i) {
			if(surdata[i].challdata.dropitem.dropid==pieceindex){
				info.curlv=-3;
				info.islock=curgamelevel<surdata[i].challdata.openlevel;
				result.Add(info);
				break;
			}
		}
		for (int i=0; i<3; ++i) {
			if(tdmdata[i].challdata.dropitem.dropid==pieceindex){
				info.curlv=-4;
				info.islock=curgamelevel<tdmdata[i].challdata.openlevel;
				result.Add(info);
				break;
			}
		}
		return result;
	}
	/// <summary>
	/// Ids 6 to 9 pick the sur, tdm, dtb or ffa table. Their distinct drop ids are kept in
	/// first-seen order and used as indices into piecedata. Any other id gives an empty list.
	/// </summary>
	public List<PieceData> GetChallgePiece(int id)
	{
		List<PieceData> result=new List<PieceData>();
		List<int> dropids=new List<int>();
		int dropid;
		switch(id){
		case 6:
			foreach(SurData data in surdata){
				dropid=data.challdata.dropitem.dropid;
				if(!dropids.Contains(dropid))
					dropids.Add(dropid);
			}
			break;
		case 7:
			foreach(TDMData data in tdmdata){
				dropid=data.challdata.dropitem.dropid;
				if(!dropids.Contains(dropid))
					dropids.Add(dropid);
			}
			break;
		case 8:
			foreach(DTBData data in dtbdata){
				dropid=data.challdata.dropitem.dropid;
				if(!dropids.Contains(dropid))
					dropids.Add(dropid);
			}
			break;
		case 9:
			foreach(FFAData data in ffadata){
				dropid=data.challdata.dropitem.dropid;
				if(!dropids.Contains(dropid))
					dropids.Add(dropid);
			}
			break;
		}
		foreach(int index in dropids){
			result.Add(piecedata[index]);
		}
		return result;
	}
}
