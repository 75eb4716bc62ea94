//飞机表 (a plane of MenuDataController.PlaneData)
[System.Serializable]
public class plane_buy {
	public int id;//= PieceData.templateid of its piece
	public string name;
	public int level;
	public float star;//x.5 = half star
	public int hp;
	public int unlocklevel;//rank needed (1..19), -1 = starter plane
	public int unlocktype;//Type_LockPlane
	public int unlocknum;//price or number of pieces
	public int weapons;//weapon slots 1..5: armour, gun, multiple, long missile, lure
	public int armourtype, guntype, multipletype, longtype, misstype;//default weapons (-1 = none)
}
