//生存模式 (a difficulty of survival: rewards per finished wave, index = wave)
[System.Serializable]
public class SurData {
	public ChallengeData challdata;
	public int[] explist;
	public int[] moneylist;
	public int[] gemlist;
	public int[] piecelist;//piece index, -1 = none
	public int[] gailvlist;
}
