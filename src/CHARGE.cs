//充值界面标签 0 金币 1 钻石 2 体力 (shop tabs)
public enum CHARGE
{
	MONEY = 0,
	DIAMOND = 1,
	ENERGY = 2
}
