//宝箱掉落 (0 diamonds, 1 coins, 2 energy with amount min..max; then one per piece, id = its templateid; gailv = weight)
[System.Serializable]
public class BoxData {
	/// <summary>
	/// For a piece row, id is the piece's templateid, not its place in the list.
	/// </summary>
	public int id;
	public int gailv;
	public int minnum;
	public int maxnum;
}
