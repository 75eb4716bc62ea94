//战斗界面状态 (battle screen states; normal = flying)
public enum GameUIState
{
	normal,
	loading,
	pauselevel,
	pausetdm,
	pausedtb,
	pauseffa,
	pausesur,
	option,
	result,
	piece,
	rank,
	rate,
	inter,
	relive
}
