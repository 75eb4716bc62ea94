using UnityEngine;

/// <summary>
/// 全局信息 (game-wide globals shared by the menu and the battle)
/// </summary>
public static class GlobalInf
{
	//---------------设置 (settings, saved by optionUI)
	public static bool ismusic = true;
	public static bool issfx = true;
	public static bool isinverty = false;
	public static PLANECTRLTYPE PlaneCtrlType = PLANECTRLTYPE.BUTTON;
	public static QUALITY CurrentQuality = QUALITY.HIGH;
	//---------------屏幕 (800 = reference width; screen pixels per UI unit)
	public static int screenRatioWidth = 800;
	public static float ratioReltoUI = 1f;
	//---------------新手 (first-launch guides)
	public static bool menuuifirst = false;
	public static bool gamefirst = false;
	//---------------加载 (loading)
	public static bool loading_over = false;
	public static string[] tips = new string[]{
		"击落敌机可以获得金币和经验",
		"升级武器可以提高飞机的攻击力",
		"收集碎片可以解锁新的飞机",
		"每隔5分钟恢复1点体力",
		"挑战模式每4小时恢复一次机会"
	};
	//---------------当前战斗 (the battle being started)
	public static TASKMODE gamemode = TASKMODE.level;
	public static int CurrentLevel;
	public static int chanllengeid;
	public static int chanllenge_mode;
	public static bool gameover;
	public static PlayerAtt CurPlayerAtt = new PlayerAtt();
	//---------------战斗名单 (display names of the other planes, by planeindex)
	public static string[] ai_names = new string[]{
		"Viper", "Cobra", "Raven", "Wolf", "Shark", "Ghost", "Hornet", "Jackal", "Scorpion", "Vulture"
	};
	public static string[] fri_names = new string[]{
		"Eagle", "Falcon", "Hawk", "Lion", "Tiger", "Phoenix", "Dragon", "Thunder", "Arrow", "Storm"
	};

	/// <summary>
	/// 读取设置 (loads the settings that optionUI saves)
	/// </summary>
	public static void SetBegin()
	{
		ismusic = PlayerPrefs.GetInt("ismusic", 1) == 1;
		issfx = PlayerPrefs.GetInt("issfx", 1) == 1;
		isinverty = PlayerPrefs.GetInt("isinverty", 0) == 1;
		PlaneCtrlType = PlayerPrefs.GetInt("controltype", 0) == 1 ? PLANECTRLTYPE.GRAVITY : PLANECTRLTYPE.BUTTON;
		gamefirst = PlayerPrefs.GetInt("gamefirst", 1) == 1;
	}

	//玩家飞机属性 (the chosen plane's values, set by MainUI / MenuDataController.SetGlobalWeapon)
	public class PlayerAtt
	{
		public int planeindex;
		public PlayerHeal curheal = new PlayerHeal();
		public PlayerWeapon curweapon = new PlayerWeapon();
	}
	public class PlayerHeal
	{
		public float maxhp;
		public float def;
	}
	public class PlayerWeapon
	{
		public float machgun;
		public float machgun_pen;
		public float machgun_max;
		public float machgun_fill_time;
		public float missile;
		public float missile_pen;
		public float missile_max;
		public float missile_fill_time;
		public float missile_duo;
		public float missile_duo_pen;
		public float missile_duo_max;
		public float missile_duo_fill_time;
		public float youdaodan;
	}
}
