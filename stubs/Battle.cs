// Stand-in for the battle's missing flight, AI and shooting (this is not the game's code).
// One Battle component sits in scene 2 (the host puts it there, with its fields minimap, speedtick,
// heighttick). Nothing flies: the units are records with a fixed place around the player.
// TasksController asks it to spawn a level's step (DataController.DataStep: enemy_id_num / fri_id_num,
// NPC_ID_num.ID read as the AI_TYPE value, num units), a survival wave (wave+2 enemy planes) or the
// sides of a challenge (TDM 5 enemy planes and 4 friends, DTB the same plus 3 enemy buildings,
// FFA 9 enemy planes; the planes of these modes are back at once after being shot down, the buildings
// are not). When no enemy that stays down is left, TasksController.enemyclear() goes on (next step, next
// wave, DTB won). A kill also counts as a death of that enemy plane; the player's death as a kill of one.
// Planes are registered in AIPool / FriendPool; each unit gets its minimap mark; the dials get a fixed
// speed and height. The first battle's guide goes on by time, as if the player flew, steered and shot;
// when the battle ends first, the rest of the guide runs at once (it saves gamefirst 0).
// The host's `kill TYPE` calls Battle.Kill(type), `die` calls Battle.Die(); both return false and print
// one line when nothing fits.
using UnityEngine;
using System.Collections.Generic;

public class Battle : MonoBehaviour {
	public static Battle instance;

	public minimapcontroller minimap;
	public TickMove speedtick;
	public TickMove heighttick;

	//飞行速度和高度 (what the dials show)
	public float speed = 400f;
	public float height = 500f;

	class Unit {
		public AI_TYPE type;
		public bool isfri;
		public bool respawn;
		public bool isdied;
		public planefightinfo info;
		public int flag;
		public Vector3 pos;
	}

	List<Unit> units = new List<Unit>();
	//next minimap mark: enemy plane, ship, building, then the friendly ones
	int[] flagnum = new int[6];
	int ainum;
	int frinum;
	float guidetime;

	void Awake () {
		instance = this;
	}

	void Start () {
		minimap.initinfo(PlaneMoveController.instance.transform);
		minimap.findlist_init();
	}

	void Update () {
		if(!TasksController.instance.isstart){
			return;
		}
		bool isdied = PlaneMoveController.instance.isdied;
		if(speedtick.m_transform != null){
			speedtick.scrollmove(isdied ? 0 : speed);
		}
		if(heighttick.m_transform != null){
			heighttick.scrollmove(isdied ? 0 : height);
		}
		if(GlobalInf.gamefirst){
			guide();
		}
	}

	//first battle: the next guide step every 3 s (GameLoad shows step 1)
	void guide(){
		GameGuideUI g = GameUIController.instance.gameguideui;
		if(g.curstepindex < 1 || g.curstepindex > 5){
			return;
		}
		guidetime += Time.deltaTime;
		//the battle is over: the rest of the guide at once (a win needs the shooting the guide teaches)
		if(guidetime < 3f && !TasksController.instance.is_gameover){
			return;
		}
		guidetime = 0;
		g.disappear_finger();
		switch(g.curstepindex){
			case 1:
				g.step2();
				break;
			case 2:
				g.disappear_dir();
				g.step3();
				break;
			case 3:
				g.step4_gun();
				break;
			case 4:
				g.step4_missile();
				break;
			case 5:
				g.step4();
				NGUITools.SetActive(g.pauseobj, true);
				NGUITools.SetActive(g.setobj, true);
				g.disable();
				GamePlayerprefs.instance.setgamefirst();
				break;
		}
		g.curstepindex ++;
		if(TasksController.instance.is_gameover){
			guide();
		}
	}

	//a level's step; returns the number of enemies
	public int spawnstep(GameStep step){
		int num = 0;
		newbatch();
		foreach(NPC_ID_num npc in step.enemy_id_num){
			for(int i=0;i<npc.num;i++){
				spawn(npctype(npc.ID), false, false);
				num ++;
			}
		}
		foreach(NPC_ID_num npc in step.fri_id_num){
			for(int i=0;i<npc.num;i++){
				spawn(npctype(npc.ID), true, false);
			}
		}
		return num;
	}

	public void spawnwave(int wave){
		newbatch();
		for(int i=0;i<wave+2;i++){
			spawn(AI_TYPE.aiplane, false, false);
		}
	}

	public void spawnmode(int id){
		for(int i=0;i<(id == 9 ? 9 : 5);i++){
			spawn(AI_TYPE.aiplane, false, true);
		}
		if(id == 9){
			return;
		}
		for(int i=0;i<4;i++){
			spawn(AI_TYPE.aiplane, true, true);
		}
		if(id == 8){
			for(int i=0;i<3;i++){
				spawn(AI_TYPE.building, false, false);
			}
		}
	}

	AI_TYPE npctype(int id){
		return id >= 0 && id <= (int)AI_TYPE.aiboss ? (AI_TYPE)id : AI_TYPE.aiplane;
	}

	//the enemies before are all gone: their minimap marks can be used again
	void newbatch(){
		if(!enemyleft()){
			flagnum[0] = flagnum[1] = flagnum[2] = 0;
		}
	}

	void spawn(AI_TYPE type, bool isfri, bool respawn){
		Unit u = new Unit();
		u.type = type;
		u.isfri = isfri;
		u.respawn = respawn;
		if(type == AI_TYPE.aiplane){
			if(isfri){
				u.info = new planefightinfo(frinum ++ % GlobalInf.fri_names.Length, new FightInfo());
				FriendPool.instance.addinfo(u.info);
			}else{
				u.info = new planefightinfo(ainum ++ % GlobalInf.ai_names.Length, new FightInfo());
				AIPool.instance.addinfo(u.info);
			}
		}
		u.flag = flagnum[kind(type) + (isfri ? 3 : 0)] ++;
		float a = units.Count * 0.9f;
		u.pos = PlaneMoveController.instance.transform.position + new Vector3(Mathf.Cos(a), 0, Mathf.Sin(a)) * (500 + 300 * (units.Count % 5));
		units.Add(u);
		showflag(u);
	}

	//0 plane, 1 ship, 2 building (the minimap's lists)
	int kind(AI_TYPE type){
		if(type == AI_TYPE.aiplane){
			return 0;
		}
		return type == AI_TYPE.aiship ? 1 : 2;
	}

	void showflag(Unit u){
		List<Transform>[] lists = { minimap.planeflag, minimap.shipflag, minimap.building,
			minimap.planeflag_fri, minimap.shipflag_fri, minimap.building_fri };
		if(u.flag >= lists[kind(u.type) + (u.isfri ? 3 : 0)].Count){
			return;
		}
		if(u.isfri){
			minimap.fri_show_flag(u.type, u.pos, 0, u.flag, u.isdied);
		}else{
			minimap.show_flag(u.type, u.pos, 0, u.flag, u.isdied);
		}
	}

	bool enemyleft(){
		foreach(Unit u in units){
			if(!u.isfri && !u.isdied && !u.respawn){
				return true;
			}
		}
		return false;
	}

	Unit find(AI_TYPE type){
		foreach(Unit u in units){
			if(!u.isfri && !u.isdied && u.type == type){
				return u;
			}
		}
		return null;
	}

	//the planes that come back take turns
	void tolast(Unit u){
		units.Remove(u);
		units.Add(u);
	}

	//units of a side by the star goals' sontype: 0 all, 1 planes, 2 buildings, 3 ships
	public int countunits(bool isfri, int sontype, bool isdied){
		int[] sons = { 1, 3, 2 };
		int n = 0;
		foreach(Unit u in units){
			if(u.isfri == isfri && u.isdied == isdied && (sontype == 0 || sontype == sons[kind(u.type)])){
				n ++;
			}
		}
		return n;
	}

	static bool playing(){
		string why = null;
		if(instance == null || TasksController.instance == null || !TasksController.instance.isstart){
			why = "no battle is running";
		}else if(TasksController.instance.is_gameover){
			why = "the battle is over";
		}else if(Time.timeScale == 0){
			why = "the battle is paused";
		}else if(PlaneMoveController.instance.isdied){
			why = "the player is shot down";
		}
		if(why != null){
			Debug.Log("battle: " + why);
		}
		return why == null;
	}

	//the player shoots down one opponent of that type
	public static bool Kill(AI_TYPE type){
		if(!playing()){
			return false;
		}
		Unit u = instance.find(type);
		if(u == null){
			Debug.Log("battle: no " + type + " to shoot down");
			return false;
		}
		plane_smothfollow.instance.addkill(type);
		if(u.info != null){
			u.info.selfinfo.diednum ++;
		}
		if(u.respawn){
			instance.tolast(u);
		}else{
			u.isdied = true;
			instance.showflag(u);
			if(!instance.enemyleft()){
				TasksController.instance.enemyclear();
			}
		}
		return true;
	}

	//the player is shot down (by an enemy plane, if there is one)
	public static bool Die(){
		if(!playing()){
			return false;
		}
		PlaneMoveController.instance.isdied = true;
		plane_smothfollow.instance.adddied();
		Unit u = instance.find(AI_TYPE.aiplane);
		if(u != null && u.info != null){
			u.info.selfinfo.killnum_plane ++;
			instance.tolast(u);
		}
		TasksController.instance.playerdied();
		return true;
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
