using UnityEngine;

/// <summary>
/// 战斗画面 加载系统
/// </summary>
public class GameLoad : MonoBehaviour {

	/// <summary>
	/// 当前进度 0-100
	/// </summary>
	private int curprogress;

	private bool isloading;

	/// <summary>
	/// 进度百分比标签
	/// </summary>
	public UILabel percentlabel;

	/// <summary>
	/// 提示标签
	/// </summary>
	public UILabel tipslabel;

	/// <summary>
	/// 进度条贴图
	/// </summary>
	public UISprite slidersp;

	/// <summary>
	/// 开启
	/// </summary>
	public void enable(){
		curprogress = 0;
		isloading = true;
		tipslabel.text = "提示:" + GlobalInf.tips[MenuLoad.tipsindex];
		NGUITools.SetActive(gameObject, true);
	}

	void Update(){
		if(!isloading){
			return;
		}
		curprogress += 2;
		if(curprogress > 100){
			curprogress = 100;
		}
		percentlabel.text = curprogress + "%";
		slidersp.fillAmount = (float)curprogress / 100;
		if(curprogress == 100){
			disable();
		}
	}

	/// <summary>
	/// 加载完成: 回到正常状态 显示主界面 开始战斗
	/// </summary>
	public void disable(){
		isloading = false;
		gamebackctl.instance.BackGameUIstate();
		GameUIController.instance.showmainui();
		TasksController.instance.startgame();
		//第一次战斗 引导
		if(GlobalInf.gamefirst){
			GameGuideUI guide = GameUIController.instance.gameguideui;
			guide.stepstart();
			guide.step1();
			guide.curstepindex = 1;
		}
		NGUITools.SetActive(gameObject, false);
	}
}
