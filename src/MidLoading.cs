using UnityEngine;

/// <summary>
/// 场景1 中间加载 (scene 1: goes on to scene loadlevel, 0 menu or 2 battle)
/// </summary>
public class MidLoading : MonoBehaviour
{
	public static int loadlevel;

	void Start()
	{
		//换一条提示 (MenuLoad and GameLoad show GlobalInf.tips[MenuLoad.tipsindex])
		MenuLoad.tipsindex=(MenuLoad.tipsindex+1)%GlobalInf.tips.Length;
		// Only the menu's loading screen restarts its progress at zero.
		if(loadlevel==(int)LOADLEVEL.HOME){
			//菜单的加载界面从0开始
			MenuLoad.curprogress=0;
		}
		Application.LoadLevel(loadlevel);
	}
}
