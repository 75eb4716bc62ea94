//一架飞机的战绩
[System.Serializable]
public class FightInfo {
	public int killnum_plane;
	public int killnum_ship;
	public int killnum_build;
	public int diednum;

	//按被击毁单位的类型记一次击杀
	public void addkill(AI_TYPE type){
		switch(type){
			case AI_TYPE.aiplane:
				killnum_plane ++;
				break;
			case AI_TYPE.aiship:
				killnum_ship ++;
				break;
			// Any type other than aiplane and aiship, such as building, aibunker or aiboss, is
			// counted in killnum_build.
			default:
				killnum_build ++;
				break;
		}
	}
}
