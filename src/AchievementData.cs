//成就 (3 tiers: goal, reward type 0 diamonds / 1 coins, reward amount)
[System.Serializable]
public class AchievementData {
	public int[] num;
	public int[] rewardtype;
	public int[] rewardnum;
}
