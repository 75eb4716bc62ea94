//签到奖励 (a login bonus day: type 0 diamonds, 1 coins, 3 item [num 4 = 3 pieces of piece 0, 131 = multiple missile])
[System.Serializable]
public class BonusData {
	public int type;
	public int num;
}
