//碎片去处 (where a piece drops: level index, or -1 DTB, -2 FFA, -3 survival, -4 TDM, -5 boxes; a struct, added by value)
[System.Serializable]
public struct gotoinfo {
	public int curlv;
	public bool islock;
}
