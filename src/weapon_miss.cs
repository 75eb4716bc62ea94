//诱导弹 (a missile lure type: number carried)
[System.Serializable]
public class weapon_miss {
	public string name;
	/// <summary>
	/// No per-level arrays: a lure has one level, so num never changes.
	/// </summary>
	public int num;
}
