/*
 * Keeps the player's persistent progress (currencies, energy, experience, daily task and
 * achievement counters, pieces, survival best waves and level stars) in fields mirrored to
 * PlayerPrefs under string keys. Other code reaches it through the static instance. Each add, save
 * or dec method changes the field first and then writes the same value to storage. Scalars load in
 * a coroutine about one second after Start, while the arrays fill on demand, some only once behind
 * a flag. save_level_info packs star counts into decimal digits of one integer per group of six
 * levels, and losing focus schedules local notifications through Platform.
 */
using UnityEngine;
using System.Collections;

public class GamePlayerprefs : MonoBehaviour 
{
	public static GamePlayerprefs instance;//单例模式 实例化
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
	public int showrate;
	[HideInInspector]
	public int levelfirst_win;
	[HideInInspector]
	public int levelfirst_lose;
	[HideInInspector]
	public int falsefirst;
	[HideInInspector]
	public int saleid;
	[HideInInspector]
	public string SaleStartTime;
	public int[]piecenum;
	public int[]ds_item_achi;//ds为数据
	public int[]daytask_item;//每日任务
	public int[]surbestwave;
	//玩家经验表
	public static int[] playerExp=new int[]{
		160,
		307,
		1010,
		1502,
		1983,
		3866,
		4892,
		5882,
		6837,
		10549,
		15364,
		13926,
		15291,
		16573,
		22399,
		19154,
		20167,
		21095
	};
	/// <summary>
	/// Rank names indexed by GetExp; it has one entry more than playerExp, so rankindex+1 stays in
	/// range until the last rank.
	/// </summary>
	public static string[] rankname = new string[]
	{
		"三等兵",
		"二等兵",
		"一等兵",
		"下士",
		"中士",
		"上士",
		"二级准尉",
		"一级准尉",
		"少尉",
		"中尉",
		"上尉",
		"少校",
		"中校",
		"上校",
		"准将",
		"少将",
		"中将",
		"上将",
		"元帅"
	};
	
	/// <summary>
	/// One-time load flags for surbestwave, achievement slot 17 and piecenum, so PlayerPrefs is
	/// read only on the first call.
	/// </summary>
	private bool bestwaveflag;
	private bool readlandachi;
	private bool pieceflag;
	/// <summary>
	/// Only the first instance is kept; a later copy leaves the static reference untouched.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}
	private bool islostfocus;
	// Use this for initialization
	void  Start ()
	{
		// The arrays exist only after Start, so any method indexing them before then fails on
		// null.
		piecenum=new int[10];
		ds_item_achi=new  int[18];
		daytask_item=new int[7];
		surbestwave=new int[3];
		StartCoroutine( FirstRead());
	}
	/// <summary>
	/// Waits until about one second of frame time has accumulated before loading, so the scalar
	/// fields hold 0 or null until then.
	/// </summary>
	IEnumerator FirstRead()
	{
		float waittime=0;
		while(waittime<1f){
		yield return 0;
			waittime+=Time.deltaTime;
		}
		allmoney=PlayerPrefs.GetInt("coin",200);
		alldiamond=PlayerPrefs.GetInt("diamond",20);
		allenergy=PlayerPrefs.GetInt("energy",30);
		allexp=PlayerPrefs.GetInt("exp",0);
		maxenergy=PlayerPrefs.GetInt("maxenergy",30);
		showrate=PlayerPrefs.GetInt("showrate",0);
		// Slot 6 of the daily tasks is loaded here because readdailytask stops one short of the
		// end and never reads it.
		daytask_item[6]=PlayerPrefs.GetInt("daytask"+6);
		saleid=PlayerPrefs.GetInt("saleid",0);
		SaleStartTime=PlayerPrefs.GetString("salestarttime","1");

		// First-win, first-lose and falsefirst values are loaded only when the current mode is a
		// level.
		if(GlobalInf.gamemode==TASKMODE.level){
			levelfirst_win=getlevel_first_win(GlobalInf.CurrentLevel);
			levelfirst_lose=getlevel_first_lose(GlobalInf.CurrentLevel);
			falsefirst=PlayerPrefs.GetInt("falsefirst",1);
		}
	}
	/// <summary>
	/// 菜单新手提示
	/// </summary>
	public void setmenufirst(){
		falsefirst=0;
		PlayerPrefs.SetInt("falsefirst",0);
		PlayerPrefs.SetInt("menufirst",2);
	}
	/// <summary>
	/// 打折
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void save_sale(int id)
	{
		saleid=id;
		// The sale start is stored as DateTime ticks in text; the "1" default read in FirstRead
		// means no sale has been saved.
		SaleStartTime=System.DateTime.Now.Ticks.ToString();
		PlayerPrefs.SetInt("saleid",saleid);
		PlayerPrefs.SetString("salestarttime",SaleStartTime);

		PlayerPrefs.SetInt("popsaleflag",1);
	}
	public void set_popsaleflag(){
		PlayerPrefs.SetInt("popsaleflag",1);
	}

	/// <summary>
	/// 战斗新手提示
	/// </summary>
	public void setgamefirst()
	{
		PlayerPrefs.SetInt("gamefirst",0);
	}

	public void setrate()
	{
		showrate=1;
		PlayerPrefs.SetInt("showrate",1);
	}
	public int readsurbestwave(int mode)
	{
		// The first call loads all three best waves; later calls return the cached value for the
		// given mode.
		if(!bestwaveflag){
			bestwaveflag=true;
			for(int i=0;i<surbestwave.Length;++i)
				surbestwave[i]=PlayerPrefs.GetInt("surbestwave"+i,0);
		}
		return surbestwave[mode];
	}
	public void setsurbestwave(int mode,int wave)
	{
		// Only a higher wave is kept and written, comparing against the cache, whose entries stay
		// 0 until readsurbestwave has run.
		if(surbestwave[mode]<wave){
			surbestwave[mode]=wave;
			PlayerPrefs.SetInt("surbestwave"+mode,wave);
		}
	}
	public int GetDelEnergy()
	{
		// Energy missing from the maximum; for example, max 30 and current 26 gives 4, which
		// OnApplicationFocus uses for the notification choice.
		return maxenergy-allenergy;
	}
	/// <summary>
	/// 读每日任务
	/// </summary>
	public void readdailytask(){
		// Reads slots 0 to 5; slot 6 is read in FirstRead and grown on quit.
		for (int i=0; i<daytask_item.Length-1; ++i) {
			daytask_item[i]=PlayerPrefs.GetInt("daytask"+i);
		}
	}
	/// <summary>
	/// 保存每日任务
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="num">Number.</param>
	public void savedailytask(int index,int num=1){
		// An entry of -1 is left untouched, so it stops counting.
		if(daytask_item[index]==-1){
			return;
		}
		daytask_item[index]+=num;
		PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
	}
	public void adddailytask(int index,int num){
		if(num==0 ||daytask_item[index]==-1){
			return;
		}
		daytask_item[index]+=num;
		PlayerPrefs.SetInt("daytask"+index,daytask_item[index]);
	}
	/// <summary>
	/// 读成就
	/// </summary>
	public void readachievement(){
		// Reads slots 0 to 16; slot 17 is loaded separately by saveLandachi. Slots 2, 3 and 4 are
		// then raised to at least 1.
		for (int i=0; i<ds_item_achi.Length-1; ++i) {
			ds_item_achi[i]=PlayerPrefs.GetInt("item_achi"+i);
		}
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
	public void additemachi(int index,int num)
	{
		ds_item_achi[index]+=num;
		PlayerPrefs.SetInt("item_achi"+index,ds_item_achi[index]);
	}
	public void saveitemachi(int index,int num)
	{
		if(ds_item_achi[index]<num){
			ds_item_achi[index]=num;
			PlayerPrefs.SetInt("item_achi"+index,ds_item_achi[index]);
		}
	}
	public void saveFinishlevel(int curlv)
	{
		// (curlv+1)/6 counts fully passed groups of six levels; for curlv 11 that is 2, written to
		// both slot 0 and slot 1 only when it grows.
		if(ds_item_achi[0]<(curlv+1)/6){
			ds_item_achi[0]=(curlv+1)/6;
			ds_item_achi[1]=(curlv+1)/6;
			PlayerPrefs.SetInt("item_achi0",ds_item_achi[0]);
			PlayerPrefs.SetInt("item_achi1",ds_item_achi[1]);
		}
	}
	public void saveLandachi()
	{
		if(!readlandachi){
			ds_item_achi[17]=PlayerPrefs.GetInt("item_achi"+17);
			readlandachi=true;
		}
		++ds_item_achi[17];
		PlayerPrefs.SetInt("item_achi17",ds_item_achi[17]);
	}
	//游戏战斗结束保存统计信息
	public void savefightinfo()
	{
		// Adds the finished battle's kill and death counts to achievement slots 6 to 9, and plane
		// kills also to daily task 5, skipping zero counts.
		FightInfo fightinfo=plane_smothfollow.instance.fightinfo; 
		if(fightinfo.killnum_plane!=0){
			additemachi(6,fightinfo.killnum_plane);
			savedailytask(5,fightinfo.killnum_plane);
		}
		if(fightinfo.killnum_ship!=0){
			additemachi(7,fightinfo.killnum_ship);
		}
		if(fightinfo.killnum_build!=0){
			additemachi(8,fightinfo.killnum_build);
		}
		if(fightinfo.diednum!=0){
			additemachi(9,fightinfo.diednum);
		}
	}
	public void readpiece()
	{
		if(!pieceflag){
			pieceflag=true;
			for (int i=0; i<piecenum.Length; ++i) {
				piecenum[i]=PlayerPrefs.GetInt("piecenum"+i);
			}
		}
	}
	public void addpiece(int index,int num)
	{
		if(num==0){
			return;
		}
		piecenum[index]+=num;
		PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
	}
	/// <summary>
	/// 减体力
	/// </summary>
	/// <returns><c>true</c>, if enery was decd, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool DecEnergy(int num)
	{
		if(allenergy>=num){
			allenergy-=num;
			PlayerPrefs.SetInt("energy",allenergy);
			return true;
		}
		return false;
	}
	/// <summary>
	/// 减钻石
	/// </summary>
	/// <returns><c>true</c>, if Dia was decd, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool DecDiamond(int num)
	{
		if(alldiamond>=num){
			alldiamond-=num;
			PlayerPrefs.SetInt("diamond",alldiamond);
			return true;
		}
		return false;
	}
	/// <summary>
	/// 增加钱
	/// </summary>
	/// <param name="num">Number.</param>
	public void add_money(int num)
	{
		allmoney+=num;
		PlayerPrefs.SetInt("coin",allmoney);
	}
	public void add_exp(int num){
		allexp+=num;
		PlayerPrefs.SetInt("exp",allexp);
	}
	public void add_diamond(int num){
		alldiamond+=num;
		PlayerPrefs.SetInt("diamond",alldiamond);
	}
	/// <summary>
	/// star holds three flags. starnum counts the true ones and starset records them as decimal
	/// digits, so true, false, true gives starnum 2 and starset 101.
	/// </summary>
	public void save_level_info(bool[]star){
		int starnum=0,starset=0,t=1;
		for (int i=0; i<3; ++i) {
			if(star[i]){
				++starnum;
				starset+=t;
			}
			t*=10;
		}
		// curlevel is the furthest unlocked level; reaching it counts the level as newly passed.
		int curlv=PlayerPrefs.GetInt("curlevel");

		int starget=PlayerPrefs.GetInt("biglevel"+(GlobalInf.CurrentLevel/6));
		if(GlobalInf.CurrentLevel==curlv)
			saveFinishlevel(curlv);
		// Each biglevel value keeps one star-count digit per level of its group of six; 1000000 is
		// added on every write and stripped here before the digits are read.
		starget=starget%1000000;
		// t becomes 10 to the power of the level's position in its group, so level 8 gives
		// position 2 and t 100.
		int digit=GlobalInf.CurrentLevel%6;
		t=1;
		while(digit>0){
			digit--;
			t*=10;
		}
		// Compares the digits up to this level with the new count in this level's digit, so the
		// stored value only changes when the star count rises.
		if(starget%(t*10)<starnum*t){
			// Replaces one digit: with stored 123, t 100 and starnum 3, this gives (0*10+3)*100+23
			// = 323, then 1000323 after the flag is added.
			starget=((starget/(t*10))*10+starnum)*t+starget%t;
			starget+=1000000;

			if(GlobalInf.CurrentLevel==curlv){
				// curlevel and nextlevel are both capped at 47.
				if(curlv+1>47){
					PlayerPrefs.SetInt("curlevel",47);
				}else PlayerPrefs.SetInt("curlevel",curlv+1);
				// Passing into level 17 or beyond while sale 1 is active switches to sale 2, and
				// finishing each sixth level sets popsaleflag.
				if(curlv+1>=17 && saleid==1)
					save_sale(2);
				if((curlv+1)%6==0)
					GamePlayerprefs.instance.set_popsaleflag();
			}
			PlayerPrefs.SetInt("biglevel"+(GlobalInf.CurrentLevel/6),starget);
			PlayerPrefs.SetInt("levelstar"+GlobalInf.CurrentLevel,starset);
		}

		if(GlobalInf.CurrentLevel+1>47)
			PlayerPrefs.SetInt("nextlevel",47);
		else PlayerPrefs.SetInt("nextlevel",GlobalInf.CurrentLevel+1);
	}

	/// <summary>
	/// 根据可提供的经验值 转换成 玩家数据
	/// </summary>
	/// <returns>The exp.</returns>
	/// <param name="expnum">Expnum.</param>
	public expdata GetExp(int expnum){
		// A negative argument means use the player's own experience.
		if(expnum<0){
			expnum=allexp;			
		}
		expdata edata=new expdata();
		edata.allexp=expnum;
		edata.level=0;
		int rankindex=0;
		// Subtracts each rank's threshold in turn. For 500: 500-160=340, 340-307=33, and 33 is
		// below 1010, so rankindex is 2, level 3, curexp 33, maxexp 1010.
		for (int i=0; i<playerExp.Length; ++i) {
			if(expnum-playerExp[i]>=0){
				expnum-=playerExp[i];
				rankindex=i+1;				
			}else{
				break;
			}
		}		
		edata.level=rankindex+1;
		edata.name=rankname[rankindex];
		edata.curexp=expnum;
		// Passing all 18 thresholds gives the last rank, with maxexp 0 and no next name.
		if(rankindex>=playerExp.Length){
			edata.maxexp=0;
			edata.nextname=null;
		}else{
			edata.maxexp=playerExp[rankindex];
			edata.nextname=rankname[rankindex+1];
		}
		return edata;
	}
	//打一次附送美金
	public int getlevel_first_win(int lv)
	{
		// A value of 1 (the default) means the first-time reward for that level is still
		// available; the setters write 0.
		return PlayerPrefs.GetInt("levelfirst_win"+lv,1);
	}
	
	public void setlevel_first_win(int lv)
	{
		PlayerPrefs.SetInt("levelfirst_win"+lv,0);
	}
	public int getlevel_first_lose(int lv)
	{
		return PlayerPrefs.GetInt("levelfirst_lose"+lv,1);
	}
	public void setlevel_first_lose(int lv)
	{
		PlayerPrefs.SetInt("levelfirst_lose"+lv,0);
	}
	void OnDestroy()
	{
		if(instance != null)
		{
			instance =null;
		}
	}
	void OnApplicationQuit()
	{
		// Adds the session's elapsed seconds to daily task 6 unless it is -1 or the time rounds to
		// 0.
		adddailytask(6,(int)Time.time);
	}
	void OnApplicationFocus(bool isfocus)
	{
		if(isfocus){
			// Regaining focus cancels the scheduled notifications, but only after focus has been
			// lost once; the flag is never cleared.
			if(islostfocus)
			{
				Platform.cancleAllNotification();
			}
		}else
		{
			islostfocus=true;
			
			int delenergy=GetDelEnergy();
			if(System.DateTime.Now.Hour<19)
			{
				// Seconds left until 19:00 are compared with missing energy times 300; at 18:50:00
				// with 2 missing, 600 >= 600 picks notification text 1.
				if(((19-System.DateTime.Now.Hour)*60*60-System.DateTime.Now.Minute*60-System.DateTime.Now.Second)>=(delenergy*300) && delenergy>0)
				{
					Platform.setNotification(0,1,0,Platform.notification[1]);
				}else{
					Platform.setNotification(0,1,0,Platform.notification[0]);
				}
			}
			
			// Notifications 1 to 6 are scheduled on every loss of focus, while notification 0 is
			// set only before 19:00.
			Platform.setNotification(1,1,0,Platform.notification[2]);
			Platform.setNotification(2,1,0,Platform.notification[2]);
			Platform.setNotification(3,1,0,Platform.notification[1]);
			
			Platform.setNotification(4,1,0,Platform.notification[3]);
			Platform.setNotification(5,1,0,Platform.notification[3]);
			Platform.setNotification(6,1,0,Platform.notification[3]);
		}
	}
}
