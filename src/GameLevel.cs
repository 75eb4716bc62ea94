//战斗关卡 (a level as the battle reads it: the menu row plus its steps and the editor-set scene info)
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameLevel : level_info {
	public List<int> stepid;//DataStep ids played in order
	public int jidi1id=-1;//friendly base, -1 = none
	public int jidi2id=-1;//enemy base, -1 = none
	public int island=-1;//0 big island, 1 archipelago, 2 double island
	public PosRot start_pr=new PosRot();
	public Vector3 center;
}
