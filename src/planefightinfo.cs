//排行表中的一架飞机: planeindex 为名字序号 (-1 为玩家)
[System.Serializable]
public class planefightinfo {
	public int planeindex;
	public FightInfo selfinfo;

	/// <summary>
	/// Stores both values as given; Battle passes a new FightInfo for each unit.
	/// </summary>
	public planefightinfo(int index, FightInfo info){
		planeindex = index;
		selfinfo = info;
	}
}
