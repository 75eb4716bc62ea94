//每日任务 (a daily task: goal, reward type 0 diamonds / 1 coins, reward amount, text)
[System.Serializable]
public class DailyData {
	/// <summary>
	/// Progress is kept in MenuPlayerprefs.daytask_item, not here.
	/// </summary>
	public int num;
	public int rewardtype;
	public int rewardnum;
	public string description;
}
