//敌方/友方单位类型 (unit kinds on the minimap and in the kill counters)
public enum AI_TYPE
{
	aiplane,
	aiship,
	building,
	smallbuild,
	aibunker,
	aihgtw,
	aiboss
}
