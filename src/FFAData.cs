//挑战模式 (a difficulty of the challenge mode)
[System.Serializable]
public class FFAData {
	/// <summary>
	/// This has the same shape as DTBData: all settings live in ChallengeData.
	/// </summary>
	public ChallengeData challdata;
}
