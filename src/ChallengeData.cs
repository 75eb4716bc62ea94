//挑战模式一个难度的配置 (rewards on win/loss, drop, energy cost, level that opens it)
[System.Serializable]
public class ChallengeData {
	public int exp;
	public int money;
	public int diamond;
	public int falseexp;
	public int falsemoney;
	public DropItem dropitem;
	public int energy;
	public int openlevel;//curgamelevel needed
}
