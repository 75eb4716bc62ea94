//军衔经验 (rank from exp, GamePlayerprefs.GetExp)
[System.Serializable]
public class expdata {
	/// <summary>
	/// Unity serializes fields by name, so renaming one drops stored values.
	/// </summary>
	public int allexp;
	public int level;
	public string name;
	public int curexp;
	public int maxexp;
	public string nextname;
}
