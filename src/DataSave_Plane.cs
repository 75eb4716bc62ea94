/// <summary>
/// 飞机存档 (one plane's save: owned or not, and the weapon type in each slot; -1 = none)
/// </summary>
[System.Serializable]
public class DataSave_Plane
{
	public int islock;//1 未解锁 0 已拥有
	public int guntype;
	public int armourtype;
	public int longtype;
	public int multipletype;
	public int misstype;
}
