/*
 * Records the player's kills, deaths and best kill streak for the round. It also stores the player
 * plane's spawn position and rotation at Start and puts the plane back there on respawn. Start
 * reads PlaneMoveController.instance, so that object must have woken by then.
 */
using UnityEngine;

//跟随玩家飞机的镜头: 这里只有玩家的战绩和复活位置
public class plane_smothfollow : MonoBehaviour {
	public static plane_smothfollow instance;

	//跟随的飞机
	public Transform target;

	//玩家战绩
	public FightInfo fightinfo = new FightInfo();

	//本局最高连杀
	public int contikill;

	//当前连杀
	private int curkill;

	//出生位置
	private Vector3 startpos;
	private Quaternion startrot;

	void Awake () {
		instance = this;
	}

	void Start () {
		target = PlaneMoveController.instance.transform;
		startpos = target.position;
		startrot = target.rotation;
	}

	public planefightinfo GetPlayerFightinfo(){
		return new planefightinfo(-1, fightinfo);
	}

	//玩家击毁一个单位
	public void addkill(AI_TYPE type){
		fightinfo.addkill(type);
		curkill ++;
		if(curkill > contikill){
			contikill = curkill;
		}
	}

	//玩家被击落
	public void adddied(){
		fightinfo.diednum ++;
		// A death ends the current streak, while contikill keeps the best streak reached so far.
		curkill = 0;
	}

	//复活: 回到出生位置
	public void Reset_posrot(){
		target = PlaneMoveController.instance.transform;
		target.position = startpos;
		target.rotation = startrot;
		PlaneMoveController.instance.isdied = false;
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
