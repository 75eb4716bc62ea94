/*
 * Edit-mode tools that copy scene object transforms into the DataController's step and level data.
 * Each component acts only when isrunflag is ticked: it finds the object named "DataController",
 * renames its own object and calls readinfo. editsteppos looks up the step whose ID equals stepid
 * and records the destination position plus enemy and friend spawn positions and rotations, read
 * from named child groups. editlevel writes the player start, the centre, base ids and an island
 * choice into DataLevel, indexed directly by level. PosRot is the serializable record holding one
 * spawn position and rotation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class NpcData{
	public int ID = 0;
	public int npctype=0;
	public int npcmode=0;
	public int attribute_id=0;
}
[System.Serializable]
public class PosRot{
	public Vector3 pos;
	public Vector3 rot;

}
[ExecuteInEditMode]
public class editsteppos:MonoBehaviour{
	public DataController alldata;
	public bool isrunflag=false;
	public int stepid=0;
	PosRot tempposrot;
	int curstep=0;
	void Update () {
		// isrunflag works as a one-shot inspector button: it is set by hand and cleared after one
		// read.
		if(isrunflag){
			alldata=GameObject.Find("DataController").GetComponent<DataController>();

			transform.name="step"+stepid;
			readinfo();
			isrunflag=false;
		}
	}

	/// <summary>
	/// Children whose names are not in this table are ignored. enemy1 to enemy6 map to slots 0 to 5
	/// of enemy_id_num, and fri1 to fri6 map to slots 0 to 5 of fri_id_num.
	/// </summary>
	static Dictionary<string, int> stepChildIndex = new Dictionary<string, int>(13) {
		{"despos", 0},
		{"enemy1",1},
		{"enemy2",2},
		{"enemy3",3},
		{"enemy4",4},
		{"enemy5",5},
		{"enemy6",6},
		{"fri1",7},
		{"fri2",8},
		{"fri3",9},
		{"fri4",10},
		{"fri5",11},
		{"fri6",12}
	};

	public void readinfo(){
		// The step is found by searching for a matching ID rather than by using stepid as an
		// index; when no step matches, nothing is written.
		curstep=-1;
		for(int j=0;j<alldata.DataStep.Count;j++){
			if(alldata.DataStep[j].ID==stepid){
				curstep=j;
				break;
			}			
		}
		if(curstep==-1) return;

		foreach(Transform par in transform){
			int childIndex;
			if (stepChildIndex.TryGetValue(par.name, out childIndex)) {
				switch (childIndex) {
				case 0:
					// Each grandchild overwrites despos in turn, so the last one wins; a despos
					// group with no children leaves despos unchanged.
					foreach(Transform tr in par){
						alldata.DataStep[curstep].despos=tr.transform.position;
					}
					break;
				case 1:
					// For example, a child named "enemy3" maps to case 3 and writes
					// enemy_id_num[2].
					addpos(true,0,par);
					break;
				case 2:
					addpos(true,1,par);
					break;	
				case 3:
					addpos(true,2,par);
					break;	
				case 4:
					addpos(true,3,par);
					break;		
				case 5:
					addpos(true,4,par);
					break;		
				case 6:
					addpos(true,5,par);
					break;	
				case 7:
					addpos(false,0,par);
					break;	
				case 8:
					addpos(false,1,par);
					break;	
				case 9:
					addpos(false,2,par);
					break;	
				case 10:
					addpos(false,3,par);
					break;	
				case 11:
					addpos(false,4,par);
					break;	
				case 12:
					addpos(false,5,par);
					break;	
				}
			}
		}
		Debug.Log("READ OVER!!!  "+stepid+"  : step");
	}
	public void addpos(bool isenemy,int ind,Transform par){
		if(isenemy){
			// A slot index at or beyond the list's count is skipped; the list is never grown here.
			if(ind<alldata.DataStep[curstep].enemy_id_num.Count){
				// The slot's list is cleared and rebuilt in child order, one PosRot per child,
				// using world position and euler angles.
				alldata.DataStep[curstep].enemy_id_num[ind].pos_rot.Clear();

				foreach(Transform tr in par){
					tempposrot=null;
					tempposrot=new PosRot();
					tempposrot.pos=tr.position;
					tempposrot.rot=tr.eulerAngles;
					alldata.DataStep[curstep].enemy_id_num[ind].pos_rot.Add(tempposrot);
				}			
			}
		}else{
			if(ind<alldata.DataStep[curstep].fri_id_num.Count){
				alldata.DataStep[curstep].fri_id_num[ind].pos_rot.Clear();
				foreach(Transform tr in par){
					tempposrot=null;
					tempposrot=new PosRot();
					tempposrot.pos=tr.position;
					tempposrot.rot=tr.eulerAngles;
					alldata.DataStep[curstep].fri_id_num[ind].pos_rot.Add(tempposrot);
				}			
			}
		}
	}
}


[ExecuteInEditMode]
public class editlevel:MonoBehaviour{
	public DataController alldata;
	public bool isrunflag=false;
	public int level=0;
	void Update () {
		if(isrunflag){
			isrunflag=false;
			alldata=GameObject.Find("DataController").GetComponent<DataController>();

			transform.name="level"+level;
			readinfo();

		}
	}

	static Dictionary<string, int> levelChildIndex = new Dictionary<string, int>(11) {
		{"00_player", 0},
		{"center",1},
		{"AI_JD_1",2},
		{"AI_JD_2",3},
		{"Fri_JD_1",4},
		{"Fri_JD_2",5},
		{"AI_JD_3",6},
		{"AI_JD_4",7},
		{"bigisland_single",8},
		{"qundao_single",9},
		{"island_double",10}
	};
	public void readinfo(){
		// These three fields are reset to -1 first, so a level with no matching child keeps -1.
		alldata.DataLevel[level].jidi1id=-1;
		alldata.DataLevel[level].jidi2id=-1;
		alldata.DataLevel[level].island=-1;
		foreach(Transform child in transform){
			int childIndex;
			if (levelChildIndex.TryGetValue(child.name, out childIndex)) {
				switch (childIndex) {
				case 0:
					alldata.DataLevel[level].start_pr.pos=child.position;
					alldata.DataLevel[level].start_pr.rot=child.eulerAngles;
					break;
				case 1:
					alldata.DataLevel[level].center=child.position;
					break;
				case 2:
					// AI_JD children set jidi2id and Fri_JD children set jidi1id to fixed ids.
					// When several map to the same field, the later child in hierarchy order wins:
					// AI_JD_1 followed by AI_JD_3 leaves jidi2id at 4.
					alldata.DataLevel[level].jidi2id=0;
					break;	
				case 3:
					alldata.DataLevel[level].jidi2id=1;
					break;	
				case 4:
					alldata.DataLevel[level].jidi1id=2;
					break;		
				case 5:
					alldata.DataLevel[level].jidi1id=3;
					break;	
				case 6:
					alldata.DataLevel[level].jidi2id=4;
					break;	
				case 7:
					alldata.DataLevel[level].jidi2id=5;
					break;	
				case 8:
					alldata.DataLevel[level].island=0;
					break;	
				case 9:
					alldata.DataLevel[level].island=1;
					break;	
				case 10:
					alldata.DataLevel[level].island=2;
					break;	
				}
			}
		}
		Debug.Log("edit level:"+level+"  over!");

	}
}
