//操作方式 0 摇杆 1 重力 (PlayerPrefs "controltype")
public enum PLANECTRLTYPE
{
	BUTTON = 0,
	GRAVITY = 1
}
