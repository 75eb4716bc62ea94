//碎片 (a piece; id = its index in piecedata and in piecenum)
[System.Serializable]
public class PieceData {
	public int id;
	public int templateid;//what it builds: plane_buy.id for a plane piece
	public int type;//0 plane, 1 armour, 2 gun, 3 long missile, 4 multiple missile, 5 lure
	public string description;
}
