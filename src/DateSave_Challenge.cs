/// <summary>
/// 挑战存档 (chances left 0..3, and the ticks when the 4 h countdown started; "" = never)
/// </summary>
[System.Serializable]
public class DateSave_Challenge
{
	public int challengenum=3;
	public string challengetime=string.Empty;
}
