/*
 * Runs one battle's objectives. Start reads GlobalInf: in level mode it loads the level row, its
 * three star goals and its steps from DataController, and in challenge mode it points CurTask at
 * the ModeTask for chanllengeid 6 to 9. startgame, called once loading is done, sets isstart and
 * spawns the first step, the first survival wave or a challenge's sides through Battle. Update
 * adds to alltime and runs the countdown. Battle reports back through enemyclear and playerdied,
 * which lead to the next step or wave, a relive or gameover. gameover runs only once and opens the
 * result screen for the mode.
 */
using UnityEngine;
using System.Collections.Generic;

//战斗任务: 关卡的进程和星级, 挑战模式的计时和波次, 结束时显示结算界面
public class TasksController : MonoBehaviour {
	public static TasksController instance;

	//挑战模式的任务 倒计时 300 秒
	[System.Serializable]
	public class ModeTask {
		public float TimeCal = 300f;
	}

	//当前模式的任务 (关卡为 null)
	[System.NonSerialized]
	public ModeTask CurTask;
	/// <summary>
	/// These four fields are the ModeTask choices; Start picks survival for id 6, team deathmatch
	/// for 7, defend the base for 8 and free for all for 9.
	/// </summary>
	public ModeTask freeforall = new ModeTask();
	public ModeTask teamdeathmatch = new ModeTask();
	public ModeTask defendthebase = new ModeTask();
	public ModeTask survivalchanllenge = new ModeTask();

	//已用时间
	public float alltime;
	//生存模式当前波次 -1 为未开始
	public int curwave = -1;
	public int curlevelnum;
	public GameLevel curgamelevel;
	//三个星级任务
	public List<LevelStar> StarList = new List<LevelStar>();

	public bool isstart;
	public bool is_gameover;
	/// <summary>
	/// Set by gameover and read by check_star for the default star goals; it stays false when the
	/// level ends through gameover_relive.
	/// </summary>
	private bool issuc;

	//关卡的进程
	private List<GameStep> steps = new List<GameStep>();
	private int curstep;

	void Awake () {
		instance = this;
	}

	void Start () {
		curlevelnum = GlobalInf.CurrentLevel;
		if(GlobalInf.gamemode == TASKMODE.level){
			DataController data = DataController.instance;
			curgamelevel = data.DataLevel[curlevelnum];
			// curgamelevel.starid needs at least three entries, and each one is an index into
			// starinfo.
			for(int i=0;i<3;i++){
				StarList.Add(data.starinfo[curgamelevel.starid[i]]);
			}
			if(curgamelevel.stepid != null){
				foreach(int id in curgamelevel.stepid){
					steps.Add(data.DataStep[id]);
				}
			}
			return;
		}
		// A chanllengeid outside 6 to 9 leaves CurTask null, so Update runs no countdown.
		switch(GlobalInf.chanllengeid){
			case 6:
				CurTask = survivalchanllenge;
				break;
			case 7:
				CurTask = teamdeathmatch;
				break;
			case 8:
				CurTask = defendthebase;
				break;
			case 9:
				CurTask = freeforall;
				break;
		}
	}

	//加载完成 开始战斗
	public void startgame(){
		isstart = true;
		GlobalInf.gameover = false;
		if(GlobalInf.gamemode == TASKMODE.level){
			nextstep();
		}else if(GlobalInf.chanllengeid == 6){
			nextwave();
		}else{
			Battle.instance.spawnmode(GlobalInf.chanllengeid);
		}
	}

	void Update () {
		if(!isstart || is_gameover){
			return;
		}
		alltime += Time.deltaTime;
		if(CurTask != null){
			CurTask.TimeCal -= Time.deltaTime;
			//生存模式没有时限, 只记时
			if(CurTask.TimeCal <= 0 && CurTask != survivalchanllenge){
				CurTask.TimeCal = 0;
				gameover(true);
			}
		}
	}

	//关卡: 下一个有敌人的进程, 没有了就胜利
	void nextstep(){
		// Steps that spawn no enemies are skipped. With enemy counts 0, 0, 4, curstep goes from 0
		// to 2 and waits there; once every step is used, the level is won.
		while(curstep < steps.Count){
			if(Battle.instance.spawnstep(steps[curstep]) > 0){
				return;
			}
			curstep ++;
		}
		gameover(true);
	}

	//生存: 下一波
	void nextwave(){
		// curwave starts at -1, so the first call spawns wave 0.
		curwave ++;
		Battle.instance.spawnwave(curwave);
	}

	//当前的敌人全部消灭
	public void enemyclear(){
		if(is_gameover){
			return;
		}
		if(GlobalInf.gamemode == TASKMODE.level){
			curstep ++;
			nextstep();
		}else if(GlobalInf.chanllengeid == 6){
			//奖励表有几波 生存就有几波
			if(curwave + 1 < DataController.instance.surdata[GlobalInf.chanllenge_mode].explist.Length){
				nextwave();
			}else{
				gameover(true);
			}
		}else{
			//基地被摧毁
			gameover(true);
		}
	}

	//玩家被击落
	public void playerdied(){
		if(GlobalInf.gamemode == TASKMODE.level){
			GameUIController.instance.enable_reliveui();
		}else if(GlobalInf.chanllengeid == 6){
			gameover(false);
		}else{
			// The other challenges bring the player back after 3 s, and relive skips this if the
			// battle ended during the wait.
			Invoke("relive", 3f);
		}
	}

	void relive(){
		if(!is_gameover){
			plane_smothfollow.instance.Reset_posrot();
		}
	}

	//结束 显示结算界面 (只一次)
	public void gameover(bool issuc){
		if(is_gameover){
			return;
		}
		is_gameover = true;
		this.issuc = issuc;
		GlobalInf.gameover = true;
		// This makes Battle show 0 on its dials and reject further Kill and Die calls.
		PlaneMoveController.instance.isdied = true;
		if(GlobalInf.gamemode == TASKMODE.level){
			GameUIController.instance.enable_resultui_level(issuc);
			return;
		}
		switch(GlobalInf.chanllengeid){
			case 6:
				GameUIController.instance.enable_result_sur();
				break;
			case 7:
				GameUIController.instance.enable_result_tdm();
				break;
			case 8:
				GameUIController.instance.enable_result_dtb();
				break;
			case 9:
				GameUIController.instance.enable_result_ffa();
				break;
		}
	}

	//放弃复活 关卡失败 (复活界面先退回状态再显示失败界面)
	public void gameover_relive(){
		if(is_gameover){
			return;
		}
		// issuc stays false here and isdied is not set; the lose screen opens 0.1 s later.
		is_gameover = true;
		GlobalInf.gameover = true;
		Invoke("showlose", 0.1f);
	}

	void showlose(){
		GameUIController.instance.enable_resultui_level(false);
	}

	//完成的星级任务
	public bool[] check_star(){
		bool[] star = new bool[3];
		for(int i=0;i<3;i++){
			LevelStar ls = StarList[i];
			switch(ls.type){
				case 2:
					//没有被击落过
					star[i] = plane_smothfollow.instance.fightinfo.diednum == 0;
					break;
				case 3:
					// Type 3 needs no enemy of that sontype still standing, and type 4 needs no
					// friendly unit of that sontype lost. In Battle, sontype 0 means all, 1
					// planes, 2 buildings and 3 ships.
					star[i] = Battle.instance.countunits(false, ls.sontype, false) == 0;
					break;
				case 4:
					star[i] = Battle.instance.countunits(true, ls.sontype, true) == 0;
					break;
				case 5:
					// Here sontype is a limit in seconds: with 180, an alltime of 175.2 earns the
					// star.
					star[i] = alltime <= ls.sontype;
					break;
				default:
					//完成关卡 潜伏 竞速: 关卡胜利
					star[i] = issuc;
					break;
			}
		}
		return star;
	}

	//到达的进程 1 起
	public int GetTasknum(){
		return curstep + 1;
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
