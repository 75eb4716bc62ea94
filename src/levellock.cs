//岛屿解锁 (an island of the battle map: stars shown as its requirement, price in coins)
[System.Serializable]
public class levellock {
	/// <summary>
	/// Serialized by name; renaming either field loses stored values.
	/// </summary>
	public int maxstar;
	public int moneybuy;
}
