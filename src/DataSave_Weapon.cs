/// <summary>
/// 武器存档 (upgrade level of one weapon type)
/// </summary>
[System.Serializable]
public class DataSave_Weapon
{
	public int curlv;
}
