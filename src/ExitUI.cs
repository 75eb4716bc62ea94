/*
 * Runs the quit confirmation dialog. Start wires the yes, no and more-games buttons, hides the
 * more-games button and sets the yes and no texts. init_ui_info spreads the two halves of the
 * dialog around a full-screen small ad when one is ready and ads are not removed; otherwise it
 * places them close together.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour {
	
	public UIEventListener yesbtn,moregamebtn,nobtn;
	public Transform uptra,downtra;
	private GameObject uiobj;
	
	// Use this for initialization
	void Start () {
		
		Debug.Log ("!! ExitUI Start ========");
		
		yesbtn.onClick = onclickYesBtn;
		moregamebtn.onClick = onclickmoregameBtn;
		nobtn.onClick = onclicknoBtn;
		
		moregamebtn.gameObject.SetActive(false);
		
		yesbtn.GetComponentInChildren<UILabel>().text = "是" ;
		nobtn.GetComponentInChildren<UILabel>().text = "否" ;
	}
	
	public void init_ui_info()
	{
		if(Platform.IsFullScreenSmallReady()==true && Platform.IsAdsFree() == false)
		{
			Platform.ShowFullScreenExitSmall();
			
			uptra.localPosition = new Vector3(0,167,0);
			downtra.localPosition = new Vector3(0,-182,0);
		}
		else
		{
			uptra.localPosition = new Vector3(0,40,0);
			downtra.localPosition = new Vector3(0,-30,0);
		}
	}
	
	public void onclickYesBtn(GameObject btn)
	{
		// Platform's quit handler runs before Application.Quit.
		Platform.Instance.OnApplicationQuit();
		Application.Quit();
	}
	
	public void onclickmoregameBtn(GameObject btn)
	{
		Platform.ShowMoreGames();
	}
	
	public void onclicknoBtn(GameObject btn)
	{
		disable();
		// Hides the ad that init_ui_info may have shown.
		if(Platform.IsFullScreenSmallShowing())
		{
			Platform.HideFullScreenSmall();
		}
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
	}
	
	/// <summary>
	/// Same compact positions as the no-ad branch of init_ui_info.
	/// </summary>
	public void setclosepos()
	{
		uptra.localPosition = new Vector3(0,40,0);
		downtra.localPosition = new Vector3(0,-30,0);
	}
	
	
	public void enable()
	{
		if(uiobj == null)
		{
			uiobj = this.gameObject;
		}
		// Layout and ad are set up before the panel is activated.
		init_ui_info();
		NGUITools.SetActive(uiobj,true);
	}
	
	public void disable()
	{
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj,false);
	}
}
