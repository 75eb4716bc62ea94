/*
 * Shows a revive offer. enable freezes time and shows the diamond count. Yes spends five diamonds
 * to reset the player, and no reports game over to TasksController. A successful yes and no both
 * close through disable, which restores time scale and the game UI state.
 */
using UnityEngine;

public class ReliveUI : MonoBehaviour {
	private GameObject uiobj;
	
	public UIEventListener yesbtn;
	public UIEventListener nobtn;
	
	private bool isshow = false;
	
	public UILabel ownlabel;
	
	public UIWidget hintwi;
	
	void Start () {
		Debug.Log("!! ReliveUI Start =====");
		yesbtn.onClick = OnClickyesBtn;
		nobtn.onClick = OnClicknoBtn;
		
		nobtn.GetComponentInChildren<UILabel>().text = "否";
		yesbtn.GetComponentInChildren<UILabel>().text = "是";
	}
	
	public void OnClickyesBtn(GameObject btn){
		if(GamePlayerprefs.instance.DecDiamond(5)){
			plane_smothfollow.instance.Reset_posrot();
			disable();
            Platform.HideFeatureView();
			Platform.flurryEvent_level(GlobalInf.CurrentLevel, 10);
		}else{
			// Not enough diamonds: the hint becomes visible and the panel stays open.
			hintwi.alpha = 1.0f;
		}
	}
	
	public void enable(){
		if(uiobj == null){
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		isshow = true;
		Time.timeScale = 0;
		ownlabel.text = "你所拥有的 " + GamePlayerprefs.instance.alldiamond;
		hintwi.alpha = 0f;
        Platform.ShowFeatureView();
	}
	
	public void OnClicknoBtn(GameObject btn){
		// isshow makes repeated clicks act only once per showing.
		if(!isshow){return;}
		isshow = false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		TasksController.instance.gameover_relive();
		plane_smothfollow.instance.target = null;
		disable();
	}
	
	public void disable(){
		if(uiobj == null){
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,false);
		gamebackctl.instance.BackGameUIstate();
		Time.timeScale = 1;
	}
}
