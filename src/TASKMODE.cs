//游戏模式 关卡 / 挑战 (level must be 0: GamePlayerprefs reads (int)gamemode==0)
public enum TASKMODE
{
	level = 0,
	chanllenge
}
