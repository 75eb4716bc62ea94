//防具表 (an armour type; one entry per upgrade level)
[System.Serializable]
public class weaopn_armour {
	public string name;
	/// <summary>
	/// hp, def and price are parallel by level; hp.Length is the level count.
	/// </summary>
	public int[] hp;
	public int[] def;
	public int[] price;//coins to upgrade from level i to i+1 (last = 0, max level)
}
