//场景序号 (scene index: 0 menu, 2 battle)
public enum LOADLEVEL
{
	HOME = 0,
	LEVEL = 2
}
