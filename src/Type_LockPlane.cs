//飞机解锁方式 (plane_buy.unlocktype: 0 diamonds, 1 coins, 2 pieces)
public enum Type_LockPlane
{
	NEEDDAIMOND = 0,
	NEEDMONEY = 1,
	NEEDPIECE = 2
}
