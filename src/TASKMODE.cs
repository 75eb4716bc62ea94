//游戏模式 关卡 / 挑战
public enum TASKMODE
{
	level = 0,
	/// <summary>
	/// Value 1; TasksController treats every mode other than level as a challenge.
	/// </summary>
	chanllenge
}
