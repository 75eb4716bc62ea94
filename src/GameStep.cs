/*
 * Serializable data for one step of a battle script: its trigger or timer, its spawn position, and
 * the enemy and friendly NPC groups, each with a count and a list of positions and rotations.
 */
using UnityEngine;
//----------------游戏进程
[System.Serializable]
public class GameStep{
	public int ID;//序号
	public int steptype;//0是触发式 1是时间式
	public string hitinfo;//触发信息
	public Vector3 despos;//出现坐标
	public System.Collections.Generic.List<NPC_ID_num>enemy_id_num=new System.Collections.Generic.List<NPC_ID_num>();//放路线
	public System.Collections.Generic.List<NPC_ID_num>fri_id_num=new System.Collections.Generic.List<NPC_ID_num>();//放路线
	public float timelimit;//间隔时间
}

[System.Serializable]
public class NPC_ID_num{
	public int ID;//敌人1是1 2是2
	public int num;
	public System.Collections.Generic.List<PosRot>pos_rot=new System.Collections.Generic.List<PosRot>();
}
