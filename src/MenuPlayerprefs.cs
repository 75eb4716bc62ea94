/*
 * Keeps the menu's save data in fields loaded from PlayerPrefs at Awake, and writes each change
 * straight back under the same key, so the fields and the stored values stay in step. Currencies,
 * energy, experience, levels and stars, planes and their weapon levels, pieces, boxes,
 * achievements, daily tasks and challenge chances each have read and save methods. Money, diamond
 * and energy changes also refresh the top bar when the menu UI exists. Awake must create the
 * per-plane and per-challenge objects before the reads fill them, and readStoreData reads plane
 * ownership before the weapon defaults, which depend on it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 菜单存档 (the menu's save; the same PlayerPrefs keys and defaults as GamePlayerprefs)
/// </summary>
public class MenuPlayerprefs : MonoBehaviour 
{
	public static MenuPlayerprefs instance;//单例模式 实例化
	public static bool IsDiamondADReward;//视频奖励 true 1钻石 false 100金币
	[HideInInspector]
	public int allmoney;
	[HideInInspector]
	public int alldiamond;
	[HideInInspector]
	public int allexp;
	[HideInInspector]
	public int allenergy;
	[HideInInspector]
	public int maxenergy;
	[HideInInspector]
	public int energylimittimes;//体力上限购买次数
	[HideInInspector]
	public string EnergyStartTime;//体力恢复开始时间 ticks
	[HideInInspector]
	public int saleid;
	[HideInInspector]
	public string SaleStartTime;
	[HideInInspector]
	public int popsaleflag;
	[HideInInspector]
	public int menufirst;
	[HideInInspector]
	public int firstshowgame;
	[HideInInspector]
	public int bonusisfirst;
	//关卡
	[HideInInspector]
	public int curgamelevel;
	[HideInInspector]
	public int nextlevel;
	/// <summary>
	/// One value per island, filled by readAllLevel; with 6 levels per island, the 8 islands match
	/// the 48 levelstar entries.
	/// </summary>
	public int[]biglevelinfo=new int[8];
	public int[]levelstar=new int[48];
	//飞机 武器
	public DataSave_Plane[]DS_Plane=new DataSave_Plane[10];
	/// <summary>
	/// Upgrade levels indexed by weapon type, one array per kind; curlv -1 marks a weapon not yet
	/// unlocked, 0 and up its level.
	/// </summary>
	public DataSave_Weapon[]gunlock=new DataSave_Weapon[10];
	public DataSave_Weapon[]longlock=new DataSave_Weapon[10];
	public DataSave_Weapon[]multiplelock=new DataSave_Weapon[10];
	public DataSave_Weapon[]armourlock=new DataSave_Weapon[10];
	/// <summary>
	/// 1 until set_planehint clears it; plane 0 starts at 0 because it is owned from the start.
	/// </summary>
	public int[]planehint=new int[10];
	[HideInInspector]
	public int StartPlane;
	//碎片 宝箱
	public int[]piecenum=new int[10];
	/// <summary>
	/// Set to 1 by savepieceflag; read with a default of 0.
	/// </summary>
	public int[]pieceflag=new int[10];
	[HideInInspector]
	public int haveboxnum;
	[HideInInspector]
	public int allopenboxnum;
	//成就 每日任务 挑战
	public int[]ds_item_achi=new int[18];
	public int[]ds_star_achi=new int[18];
	public int[]daytask_item=new int[7];
	/// <summary>
	/// The slots start null and are filled in Awake before readChallenge writes into them.
	/// </summary>
	public DateSave_Challenge[]DS_Challenge=new DateSave_Challenge[4];
	public int[]challengehint=new int[12];

	//玩家经验表和军衔名 (GamePlayerprefs)
	int[] playerExp=GamePlayerprefs.playerExp;
	string[] rankname=GamePlayerprefs.rankname;

	void Awake()
	{
		// Only the first instance becomes the singleton, yet every instance still builds and reads
		// its own fields below.
		if (instance == null)
		{
			instance = this;
		}
		// One loop fills all five arrays by DS_Plane.Length, so they must keep the same length;
		// each read below writes into these objects and would fail on a null slot.
		for (int i=0; i<DS_Plane.Length; ++i) {
			DS_Plane[i]=new DataSave_Plane();
			gunlock[i]=new DataSave_Weapon();
			longlock[i]=new DataSave_Weapon();
			multiplelock[i]=new DataSave_Weapon();
			armourlock[i]=new DataSave_Weapon();
		}
		for (int i=0; i<DS_Challenge.Length; ++i) {
			DS_Challenge[i]=new DateSave_Challenge();
		}
		//场景开始时读取 (the menu reads on its first frame)
		readBaseData();
		readAllLevel();
		readStoreData();
		readstartplane();
		readpiece();
		readbox();
		readachievement();
		readdailytask();
		readChallenge();
		readchall_hint();
	}
	void OnDestroy()
	{
		if(instance == this)
		{
			instance =null;
		}
	}
	/// <summary>
	/// 刷新顶栏 (top bar; effect = a flying icon will refresh it on arrival)
	/// </summary>
	void infoUpdate(bool effect)
	{
		// When no menu UI exists yet, changes are still saved but nothing is redrawn.
		if(MenuUIController.instance!=null && MenuUIController.instance.uplineui!=null)
			MenuUIController.instance.uplineui.infoUpdate(effect);
	}
	//---------------------------------------货币 体力
	public void readBaseData()
	{
		// Defaults for a fresh save: 200 coins, 20 diamonds, 30 of 30 energy, the energy timer
		// starting now, menufirst 1 so the first-launch guide runs.
		allmoney=PlayerPrefs.GetInt("coin",200);
		alldiamond=PlayerPrefs.GetInt("diamond",20);
		allenergy=PlayerPrefs.GetInt("energy",30);
		allexp=PlayerPrefs.GetInt("exp",0);
		maxenergy=PlayerPrefs.GetInt("maxenergy",30);
		energylimittimes=PlayerPrefs.GetInt("energylimittimes",0);
		EnergyStartTime=PlayerPrefs.GetString("energystarttime",System.DateTime.Now.Ticks.ToString());
		saleid=PlayerPrefs.GetInt("saleid",0);
		SaleStartTime=PlayerPrefs.GetString("salestarttime","1");
		popsaleflag=PlayerPrefs.GetInt("popsaleflag",0);
		menufirst=PlayerPrefs.GetInt("menufirst",1);
		firstshowgame=PlayerPrefs.GetInt("firstshowgame",0);
		bonusisfirst=PlayerPrefs.GetInt("bonusisfirst",1);
		curgamelevel=PlayerPrefs.GetInt("curlevel",0);
	}
	public bool DecMoney(int num)
	{
		// On a short balance nothing changes and false is returned, e.g. 150 coins and a cost of
		// 200.
		if(allmoney>=num){
			allmoney-=num;
			PlayerPrefs.SetInt("coin",allmoney);
			infoUpdate(false);
			return true;
		}
		return false;
	}
	public bool DecDiamond(int num)
	{
		if(alldiamond>=num){
			alldiamond-=num;
			PlayerPrefs.SetInt("diamond",alldiamond);
			infoUpdate(false);
			return true;
		}
		return false;
	}
	/// <summary>
	/// 减体力 满体力减少时开始恢复计时
	/// </summary>
	public bool DecEnergy(int num)
	{
		if(allenergy>=num){
			// The recovery timer starts only when energy drops from full to below the maximum:
			// 30/30 spending 5 starts it now, while 25/30 spending 5 keeps the one already
			// running.
			if(allenergy>=maxenergy && allenergy-num<maxenergy)
				SetEnergyStarttime(System.DateTime.Now.Ticks.ToString());
			allenergy-=num;
			PlayerPrefs.SetInt("energy",allenergy);
			infoUpdate(false);
			return true;
		}
		return false;
	}
	public void AddMoney(int num,bool effect)
	{
		// No upper limit; effect is passed to the top bar refresh.
		allmoney+=num;
		PlayerPrefs.SetInt("coin",allmoney);
		infoUpdate(effect);
	}
	public void AddDiamod(int num,bool effect)
	{
		alldiamond+=num;
		PlayerPrefs.SetInt("diamond",alldiamond);
		infoUpdate(effect);
	}
	public void AddEnergy(int num,bool effect)
	{
		// Unlike recoverEnergy, this does not clamp, so energy can go above maxenergy.
		allenergy+=num;
		PlayerPrefs.SetInt("energy",allenergy);
		infoUpdate(effect);
	}
	/// <summary>
	/// 增加体力上限 (bought with diamonds, at most 3 times)
	/// </summary>
	public void SetMaxenergy(int num,bool effect)
	{
		// Raising the cap while energy is full leaves it below the new cap, so the timer starts:
		// 30/30 with num 5 starts it at 30/35.
		if(allenergy>=maxenergy && allenergy<maxenergy+num)
			SetEnergyStarttime(System.DateTime.Now.Ticks.ToString());
		maxenergy+=num;
		// Counts every call, whatever num is.
		++energylimittimes;
		PlayerPrefs.SetInt("maxenergy",maxenergy);
		PlayerPrefs.SetInt("energylimittimes",energylimittimes);
		infoUpdate(effect);
	}
	/// <summary>
	/// 恢复体力 返回是否已满 (UplineUI counts the 300 s)
	/// </summary>
	public bool recoverEnergy(int num)
	{
		// Clamps to the cap, e.g. 29/30 plus 5 gives 30; when already full nothing is written and
		// true is returned.
		if(allenergy<maxenergy){
			allenergy+=num;
			if(allenergy>maxenergy)
				allenergy=maxenergy;
			PlayerPrefs.SetInt("energy",allenergy);
			if(MenuUIController.instance!=null && MenuUIController.instance.uplineui!=null)
				MenuUIController.instance.updateenergy();
		}
		return allenergy>=maxenergy;
	}
	public void SetEnergyStarttime(string ticks)
	{
		EnergyStartTime=ticks;
		PlayerPrefs.SetString("energystarttime",ticks);
	}
	public float GetEnergyrota()
	{
		// Can exceed 1 after AddEnergy has gone past the cap.
		return allenergy/(float)maxenergy;
	}
	//---------------------------------------经验 军衔
	/// <summary>
	/// 根据经验值 转换成 玩家数据 (stops at the first step that doesn't fit)
	/// </summary>
	public expdata GetExp(){
		int expnum=allexp;
		expdata edata=new expdata();
		edata.allexp=expnum;
		edata.level=0;
		int rankindex=0;
		// Subtracts each step's cost while it fits; e.g. with steps 100 and 200 and 250 exp: 100
		// fits (150 left, rankindex 1), 200 does not, so the result is level 2 with 150 of 200.
		for (int i=0; i<playerExp.Length; ++i) {
			if(expnum-playerExp[i]>=0){
				expnum-=playerExp[i];
				rankindex=i+1;				
			}else{
				break;
			}
		}		
		// level is 1-based; since rankindex can reach playerExp.Length, rankname needs one more
		// entry than playerExp.
		edata.level=rankindex+1;
		edata.name=rankname[rankindex];
		edata.curexp=expnum;
		// Past the last step there is no next rank; maxexp 0 and a null nextname mark the top.
		if(rankindex>=playerExp.Length){
			edata.maxexp=0;
			edata.nextname=null;
		}else{
			edata.maxexp=playerExp[rankindex];
			edata.nextname=rankname[rankindex+1];
		}
		return edata;
	}
	public string getplayername(int index)
	{
		return rankname[index];
	}
	//---------------------------------------关卡
	/// <summary>
	/// biglevel = 1000000(岛已解锁) + 每关星数一位; levelstar = 每个星目标一位
	/// </summary>
	public void readAllLevel()
	{
		curgamelevel=PlayerPrefs.GetInt("curlevel",0);
		nextlevel=PlayerPrefs.GetInt("nextlevel",0);
		for (int i=0; i<biglevelinfo.Length; ++i) {
			biglevelinfo[i]=getbiglevel(i);
		}
		for (int i=0; i<levelstar.Length; ++i) {
			levelstar[i]=PlayerPrefs.GetInt("levelstar"+i,0);
		}
	}
	int getbiglevel(int island)
	{
		// Island 0 defaults to 1000000, unlocked with no stars; the other islands default to 0,
		// locked.
		return PlayerPrefs.GetInt("biglevel"+island,island==0?1000000:0);
	}
	public int GetAllstar()
	{
		// Adds every star digit of every island, e.g. 1000321 contributes 1+2+3 = 6.
		int all=0;
		for (int i=0; i<biglevelinfo.Length; ++i) {
			int stars=biglevelinfo[i]%1000000;
			while(stars>0){
				all+=stars%10;
				stars/=10;
			}
		}
		return all;
	}
	/// <summary>
	/// 买下刚到达的岛 (only the save: BattleUI adds the flag to its array itself)
	/// </summary>
	public void Setlevelunlock()
	{
		// The island comes from the current level, e.g. level 13 is island 2; the flag is added
		// only once, keeping the star digits.
		int island=curgamelevel/6;
		int info=getbiglevel(island);
		if(info<1000000)
			PlayerPrefs.SetInt("biglevel"+island,info+1000000);
	}
	public int getlevel_first(int lv)
	{
		// 1 until SetLevel_first stores 0 for that level.
		return PlayerPrefs.GetInt("levelfirst"+lv,1);
	}
	public void SetLevel_first(int lv)
	{
		PlayerPrefs.SetInt("levelfirst"+lv,0);
	}
	//---------------------------------------飞机 武器
	/// <summary>
	/// 飞机和武器 (weapon level -1 = not unlocked; the weapons on owned planes start unlocked)
	/// </summary>
	public void readStoreData()
	{
		for (int i=0; i<DS_Plane.Length; ++i) {
			//默认武器来自飞机表 (default weapons from the plane table)
			plane_buy pb=null;
			// Without the menu data controller or a matching row, the defaults are gun and armour
			// type 0 and no other weapons.
			if(MenuDataController.instance!=null && MenuDataController.instance.PlaneData!=null && i<MenuDataController.instance.PlaneData.Count)
				pb=MenuDataController.instance.PlaneData[i];
			// Plane 0 defaults to owned, all others locked.
			DS_Plane[i].islock=PlayerPrefs.GetInt("planelock"+i,i==0?0:1);
			DS_Plane[i].armourtype=PlayerPrefs.GetInt("planearmour"+i,pb==null?0:pb.armourtype);
			DS_Plane[i].guntype=PlayerPrefs.GetInt("planegun"+i,pb==null?0:pb.guntype);
			DS_Plane[i].multipletype=PlayerPrefs.GetInt("planemultiple"+i,pb==null?-1:pb.multipletype);
			DS_Plane[i].longtype=PlayerPrefs.GetInt("planelong"+i,pb==null?-1:pb.longtype);
			DS_Plane[i].misstype=PlayerPrefs.GetInt("planemiss"+i,pb==null?-1:pb.misstype);
			planehint[i]=PlayerPrefs.GetInt("planehint"+i,i==0?0:1);//the first plane is owned from the start
		}
		// Uses gunlock.Length for all four kinds; a weapon with no saved level starts at 0 if any
		// owned plane equips it, else -1, so DS_Plane must already be filled above.
		for (int k=0; k<gunlock.Length; ++k) {
			for (int kind=0; kind<4; ++kind) {
				getlock(kind)[k].curlv=PlayerPrefs.GetInt(lockname[kind]+k,isequip(kind,k)?0:-1);
			}
		}
	}
	public void saveStoreData()
	{
		// Writes every plane and every weapon level, then updates the unlock achievements.
		for (int i=0; i<DS_Plane.Length; ++i) {
			PlayerPrefs.SetInt("planelock"+i,DS_Plane[i].islock);
			PlayerPrefs.SetInt("planearmour"+i,DS_Plane[i].armourtype);
			PlayerPrefs.SetInt("planegun"+i,DS_Plane[i].guntype);
			PlayerPrefs.SetInt("planemultiple"+i,DS_Plane[i].multipletype);
			PlayerPrefs.SetInt("planelong"+i,DS_Plane[i].longtype);
			PlayerPrefs.SetInt("planemiss"+i,DS_Plane[i].misstype);
		}
		for (int k=0; k<gunlock.Length; ++k) {
			for (int kind=0; kind<4; ++kind) {
				PlayerPrefs.SetInt(lockname[kind]+k,getlock(kind)[k].curlv);
			}
		}
		//成就 解锁的机枪 远程导弹 多目标导弹
		saveachi(3,countunlock(gunlock));
		saveachi(4,countunlock(longlock));
		saveachi(5,countunlock(multiplelock));
	}
	//kind: 0 装甲 1 机枪 2 多目标导弹 3 远程导弹 4 导弹诱饵 (UpgradeUI tabs)
	string[] lockname=new string[]{"armourlock","gunlock","multiplelock","longlock"};
	public DataSave_Weapon[] getlock(int kind)
	{
		// Any kind other than 0..2 gives longlock.
		switch(kind){
		case 0: return armourlock;
		case 1: return gunlock;
		case 2: return multiplelock;
		}
		return longlock;
	}
	public int getequip(DataSave_Plane ds,int kind)
	{
		// Any kind other than 0..3 gives misstype.
		switch(kind){
		case 0: return ds.armourtype;
		case 1: return ds.guntype;
		case 2: return ds.multipletype;
		case 3: return ds.longtype;
		}
		return ds.misstype;
	}
	bool isequip(int kind,int k)
	{
		foreach(DataSave_Plane ds in DS_Plane){
			// Only owned planes (islock 0) count.
			if(ds.islock==0 && getequip(ds,kind)==k)
				return true;
		}
		return false;
	}
	int countunlock(DataSave_Weapon[] locks)
	{
		int num=0;
		foreach(DataSave_Weapon w in locks){
			if(w.curlv>=0)
				++num;
		}
		return num;
	}
	void saveachi(int index,int num)
	{
		// Keeps the highest value: a stored 3 with a new count of 2 stays 3.
		if(ds_item_achi[index]<num){
			ds_item_achi[index]=num;
			PlayerPrefs.SetInt("item_achi"+index,num);
		}
	}
	public List<int> GetUnlockPlane()
	{
		List<int> result=new List<int>();
		for (int i=0; i<DS_Plane.Length; ++i) {
			if(DS_Plane[i].islock==0)
				result.Add(i);
		}
		return result;
	}
	/// <summary>
	/// 买下飞机 连同它的武器 (the plane's weapons are unlocked with it)
	/// </summary>
	public void save_plane_lock(int index)
	{
		// Kinds 0..3 only: each equipped weapon still at -1 goes to level 0, existing levels stay,
		// and empty slots (-1) are skipped.
		DS_Plane[index].islock=0;
		for (int kind=0; kind<4; ++kind) {
			int k=getequip(DS_Plane[index],kind);
			if(k>=0 && getlock(kind)[k].curlv<0)
				getlock(kind)[k].curlv=0;
		}
		saveStoreData();
		//成就 拥有飞机数
		saveachi(2,GetUnlockPlane().Count);
	}
	public void set_planehint(int index)
	{
		planehint[index]=0;
		PlayerPrefs.SetInt("planehint"+index,0);
	}
	public void readstartplane()
	{
		StartPlane=PlayerPrefs.GetInt("startplane",0);
	}
	public void savestartplane(int index)
	{
		StartPlane=index;
		PlayerPrefs.SetInt("startplane",index);
	}
	public bool getmultipleisunlock()
	{
		return countunlock(multiplelock)>0;
	}
	/// <summary>
	/// 每日奖励 多目标导弹 (daily bonus 131 unlocks the first multi-target missile)
	/// </summary>
	public void save_multiple_bonus()
	{
		// Unlocks only weapon type 0 and only if it is still locked, then saves all plane and
		// weapon data.
		if(multiplelock[0].curlv<0){
			multiplelock[0].curlv=0;
			saveStoreData();
		}
	}
	/// <summary>
	/// 导弹诱饵 (an owned plane carries a missile lure)
	/// </summary>
	public bool getmissisunlock()
	{
		// Goes by the equipped lure type of owned planes; no lure level is kept.
		for (int i=0; i<DS_Plane.Length; ++i) {
			if(DS_Plane[i].islock==0 && DS_Plane[i].misstype!=-1)
				return true;
		}
		return false;
	}
	//---------------------------------------碎片 宝箱
	public void readpiece()
	{
		for (int i=0; i<piecenum.Length; ++i) {
			// With no stored value the count reads 0.
			piecenum[i]=PlayerPrefs.GetInt("piecenum"+i);
			pieceflag[i]=PlayerPrefs.GetInt("pieceflag"+i,0);
		}
	}
	public void addpiece(int index,int num)
	{
		// A zero amount returns before any write.
		if(num==0){
			return;
		}
		piecenum[index]+=num;
		PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
	}
	public bool DecPiece(int index,int num)
	{
		// Returns false and keeps the count when there are too few pieces.
		if(piecenum[index]>=num){
			piecenum[index]-=num;
			PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
			return true;
		}
		return false;
	}
	/// <summary>
	/// 更新碎片赠送标记 (the piece no longer drops from boxes)
	/// </summary>
	public void savepieceflag(int index)
	{
		pieceflag[index]=1;
		PlayerPrefs.SetInt("pieceflag"+index,1);
	}
	public void readbox()
	{
		haveboxnum=PlayerPrefs.GetInt("haveboxnum",0);
		allopenboxnum=PlayerPrefs.GetInt("allopenboxnum",0);
	}
	/// <summary>
	/// 宝箱数 +买 -开 (opening also counts the boxes opened)
	/// </summary>
	public void savebox(int num)
	{
		// A positive num adds bought boxes; a negative one opens them, e.g. -1 lowers haveboxnum
		// by 1 and raises allopenboxnum by 1.
		haveboxnum+=num;
		PlayerPrefs.SetInt("haveboxnum",haveboxnum);
		if(num<0){
			allopenboxnum-=num;
			PlayerPrefs.SetInt("allopenboxnum",allopenboxnum);
		}
	}
	//---------------------------------------成就 每日任务
	public void readachievement(){
		for (int i=0; i<ds_item_achi.Length; ++i) {
			ds_item_achi[i]=PlayerPrefs.GetInt("item_achi"+i);
			ds_star_achi[i]=PlayerPrefs.GetInt("starachi"+i);
		}
		// A fresh save reads 0 for these three counters; they start at 1 instead, and saveachi
		// only raises them from there.
		if(ds_item_achi[2]==0){
			ds_item_achi[2]=1;
		}
		if(ds_item_achi[3]==0){
			ds_item_achi[3]=1;
		}
		if(ds_item_achi[4]==0){
			ds_item_achi[4]=1;
		}
	}
	public void savestarachi(int index)
	{
		// Each call adds one step for that star achievement and saves it.
		++ds_star_achi[index];
		PlayerPrefs.SetInt("starachi"+index,ds_star_achi[index]);
	}
	/// <summary>
	/// 读每日任务 新的一天清零
	/// </summary>
	public void readdailytask(){
		// Compares the local date string with the stored one; on a new day every counter, -1
		// included, is reset to 0 before being read, then today's string is stored.
		string today=System.DateTime.Now.ToString("yyyyMMdd");
		bool newday=PlayerPrefs.GetString("daytaskday","")!=today;
		for (int i=0; i<daytask_item.Length; ++i) {
			if(newday)
				PlayerPrefs.SetInt("daytask"+i,0);
			daytask_item[i]=PlayerPrefs.GetInt("daytask"+i);
		}
		PlayerPrefs.SetString("daytaskday",today);
	}
	public void savedailytask(int index,int num=1){
		// A task whose value is -1 is left unchanged.
		if(daytask_item[index]==-1){
			return;
		}
		daytask_item[index]+=num;
		PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
	}
	//---------------------------------------每日奖励
	public void setbonusfirst(int num)
	{
		bonusisfirst=num;
		PlayerPrefs.SetInt("bonusisfirst",num);
	}
	//---------------------------------------挑战
	public void readChallenge()
	{
		for (int i=0; i<DS_Challenge.Length; ++i) {
			// Defaults: 3 chances and an empty start time.
			DS_Challenge[i].challengenum=PlayerPrefs.GetInt("challengenum"+i,3);
			DS_Challenge[i].challengetime=PlayerPrefs.GetString("challengetime"+i,string.Empty);
		}
	}
	public void saveChallenge(int index,DateSave_Challenge data)
	{
		// The array takes the caller's object itself, so later changes to data also change this
		// entry.
		DS_Challenge[index]=data;
		PlayerPrefs.SetInt("challengenum"+index,data.challengenum);
		PlayerPrefs.SetString("challengetime"+index,data.challengetime);
	}
	public void readchall_hint()
	{
		for (int i=0; i<challengehint.Length; ++i) {
			// Defaults to 0 until setchall_hint stores 1.
			challengehint[i]=PlayerPrefs.GetInt("challhint"+i,0);
		}
	}
	public void setchall_hint(int index)
	{
		challengehint[index]=1;
		PlayerPrefs.SetInt("challhint"+index,1);
	}
	//---------------------------------------打折 其他
	/// <summary>
	/// 打折 (as GamePlayerprefs.save_sale)
	/// </summary>
	public void save_sale(int id)
	{
		// Records the sale and its start time now, and sets popsaleflag so the menu shows the
		// sale.
		saleid=id;
		SaleStartTime=System.DateTime.Now.Ticks.ToString();
		PlayerPrefs.SetInt("saleid",saleid);
		PlayerPrefs.SetString("salestarttime",SaleStartTime);

		popsaleflag=1;
		PlayerPrefs.SetInt("popsaleflag",1);
	}
	/// <summary>
	/// 打折界面已弹出 (the menu calls it after popping the sale, so it clears the flag)
	/// </summary>
	public void set_popsaleflag(){
		// Cleared so the sale is not popped again.
		popsaleflag=0;
		PlayerPrefs.SetInt("popsaleflag",0);
	}
	public void Setfirstmoregame()
	{
		// Stored as 1 and never reset here.
		firstshowgame=1;
		PlayerPrefs.SetInt("firstshowgame",1);
	}
}
