//星级任务 (a star goal; type 1 finish, 2 hp>=sontype%, 3 kill all [sontype 0 all/1 planes/2 buildings/3 ships],
//4 protect all [same], 5 within sontype seconds, 6 stealth, 7 race)
[System.Serializable]
public class LevelStar {
	public int ID;
	public int type;
	public int sontype;
}
