// Stand-in for the publisher's SDK (billing, ads, analytics, notifications, daily bonus, server time).
// Billing answers unpaid, the rewarded video is always ready and rewards at once, the rest only prints a line.
using System;
using UnityEngine;

public class Platform
{
	public static Platform Instance = new Platform();

	// local notification texts
	public static string[] notification = new string[] {
		"体力已经恢复满了，快来战斗吧！",
		"飞行员，战机已准备就绪，快来战斗吧！",
		"今天的奖励还没有领取哦！",
		"好久不见，你的战机在等着你！"
	};

	// a test may set this to answer a purchase (e.g. call MainUI.sale_buyok(id)); unset, nothing is granted
	public static Action<int> BillingAnswer;

	const string BonusCountKey = "platform_bonus_count";   // claims so far
	const string BonusDateKey = "platform_bonus_date";     // day of the last claim

	public void OnApplicationQuit()
	{
		Debug.Log("Platform: OnApplicationQuit");
	}

	public static void Billing(int id)
	{
		Debug.Log("Platform: Billing " + id + " (unpaid)");
		if (BillingAnswer != null) BillingAnswer(id);
	}

	// ads
	public static bool IsAdsFree() { return false; }
	public static bool IsFullScreenSmallReady() { return false; }
	public static bool IsFullScreenSmallShowing() { return false; }
	public static void ShowFullScreenSmall() { Debug.Log("Platform: ShowFullScreenSmall"); }
	public static void ShowFullScreenExitSmall() { Debug.Log("Platform: ShowFullScreenExitSmall"); }
	public static void HideFullScreenSmall() { Debug.Log("Platform: HideFullScreenSmall"); }
	public static void ShowFeatureView() { Debug.Log("Platform: ShowFeatureView"); }
	public static void HideFeatureView() { Debug.Log("Platform: HideFeatureView"); }
	public static void ShowMoreGames() { Debug.Log("Platform: ShowMoreGames"); }
	public static void Rating() { Debug.Log("Platform: Rating"); }

	// rewarded video: always ready; watching it gives the reward at once; the videos carry
	// 100 coins and 1 diamond turn and turn about
	public static bool IsUnityAdsReady() { return true; }
	public static bool IsUnityAdsCanShow() { return true; }
	public static void ShowRewardVideoUnityAds()
	{
		Debug.Log("Platform: ShowRewardVideoUnityAds");
		MenuUIController.instance.enable_adreward();
		MenuPlayerprefs.IsDiamondADReward = !MenuPlayerprefs.IsDiamondADReward;
	}

	public static void ToastShort(string text) { Debug.Log("Toast: " + text); }
	public static void ToastLong(string text) { Debug.Log("Toast: " + text); }

	// notifications
	public static void cancleAllNotification() { Debug.Log("Platform: cancleAllNotification"); }
	public static void setNotification(int id, int days, int hours, string text)
	{
		Debug.Log("Platform: setNotification " + id + " " + days + " " + hours + " " + text);
	}

	// analytics
	public static void flurryEvent_main(int kind, int value) { Debug.Log("Flurry: main " + kind + " " + value); }
	public static void flurryEvent_level(int level, int code) { Debug.Log("Flurry: level " + level + " " + code); }
	public static void flurryEvent_challenge(int kind, int mode, int code) { Debug.Log("Flurry: challenge " + kind + " " + mode + " " + code); }
	public static void flurryEvent_ffa(int rank) { Debug.Log("Flurry: ffa " + rank); }
	public static void flurryEvent_sur(int wave) { Debug.Log("Flurry: sur " + wave); }
	public static void flurryEvent_box(int count) { Debug.Log("Flurry: box " + count); }
	public static void flurryEvent_buylevel(int index) { Debug.Log("Flurry: buylevel " + index); }
	public static void flurryEvent_guide_rate() { Debug.Log("Flurry: guide_rate"); }

	// server time: this machine's clock, in seconds since 1970
	public static long GetServerTime()
	{
		return DateTimeOffset.Now.ToUnixTimeSeconds();
	}

	static string Today()
	{
		return DateTime.Now.ToString("yyyy-MM-dd");
	}

	// today's claimable day 0..6, or -1 once claimed today
	public static int GetBonusCount()
	{
		if (PlayerPrefs.GetString(BonusDateKey, "") == Today()) return -1;
		return PlayerPrefs.GetInt(BonusCountKey, 0) % 7;
	}

	// the day of the last claim counted over all weeks (6 = the first week done), -1 before any
	public static int GetBonusAlreadyGot()
	{
		return PlayerPrefs.GetInt(BonusCountKey, 0) - 1;
	}

	public static void SetBonusCount()
	{
		if (PlayerPrefs.GetString(BonusDateKey, "") == Today()) return;
		PlayerPrefs.SetInt(BonusCountKey, PlayerPrefs.GetInt(BonusCountKey, 0) + 1);
		PlayerPrefs.SetString(BonusDateKey, Today());
	}
}
