/// <summary>
/// 时间文本 (time texts)
/// </summary>
public class MyMath
{
	/// <summary>
	/// 秒 -> "mm:ss"
	/// </summary>
	public static string TimeSet(float sec)
	{
		int t=(int)sec;
		if(t<0)
			t=0;
		return string.Format("{0:D2}:{1:D2}",t/60,t%60);
	}
	/// <summary>
	/// 秒 -> "hh:mm:ss" (sale 48 h, challenge 4 h)
	/// </summary>
	public static string longtimeset(int sec)
	{
		if(sec<0)
			sec=0;
		return string.Format("{0:D2}:{1:D2}:{2:D2}",sec/3600,sec/60%60,sec%60);
	}
}
