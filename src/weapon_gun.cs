//机枪/导弹表 (a gun or missile type; one entry per upgrade level)
[System.Serializable]
public class weapon_gun {
	public string name;
	/// <summary>
	/// att.Length sets the number of levels; the other arrays share its index.
	/// </summary>
	public int[] att;
	public int[] pen;
	public int[] maxnum;
	public float[] time;
	public int[] price;//coins to upgrade from level i to i+1 (last = 0, max level)
}
