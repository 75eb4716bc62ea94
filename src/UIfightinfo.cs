//排行表中的一行
[System.Serializable]
public class UIfightinfo {
	/// <summary>
	/// Labels filled for one ranking row; bg is that row's sprite.
	/// </summary>
	public UILabel name;
	public UILabel kill;
	public UILabel death;
	public UILabel build;
	public UISprite bg;
}
