//关卡表的一行 (a row of MenuDataController.levelinfo / DataController.levelinfo, serialized by Unity into the scenes)
using System.Collections.Generic;

[System.Serializable]
public class level_info {
	public List<int> starid;//3 star goals: ids of starinfo (id = index)
	public int energy;//energy to start (and to retry)
	public int success_exp;
	public int success_gold;
	public DropItem[] dropitem;//2 drops, dropid -1 = none
	public int battletype;//level list flag: 1 planes, 2 buildings, 3 ships
}
