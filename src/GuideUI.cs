// The game's first-launch guide in the menu.
// isone true (menufirst 1): main -> battle map -> first island -> first level -> start panel.
// isone false (menufirst 2, after the first defeat): garage -> upgrade.
// While it runs the back key is blocked (GlobalInf.menuuifirst) and the top bar's home and the garage's
// hot sale are hidden (their back loops can't pass a blocked back key); off the path it waits hidden,
// the back key free, until a screen of its path shows again; at its last step menufirst is cleared.
using UnityEngine;

public class GuideUI : MonoBehaviour {

	public UILabel guidelabel;
	public Transform fingertra;

	private GameObject uiobj;
	private bool isone;
	private bool isrun;
	private MenuUIState laststate;

	public void enable(bool one){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		isone = one;
		isrun = true;
		// loading is a state that never appears on the path, so the first Update always acts on
		// the state the menu is in now.
		laststate = MenuUIState.loading;
		NGUITools.SetActive(uiobj, true);
		if(isone){
			point(MenuUIController.instance.mainui.battlebtn, "点击战斗,开始你的第一场战斗");
		}else{
			point(MenuUIController.instance.garageui.upgradebtn, "点击升级,强化你的武器");
		}
	}

	void Update(){
		// The guide acts only when the menu state changes, not on every frame.
		if(!isrun || MenuBackController.instance.curstate == laststate){
			return;
		}
		MenuUIController mc = MenuUIController.instance;
		laststate = MenuBackController.instance.curstate;
		if(isone){
			switch(laststate){
				case MenuUIState.mainui:
					point(mc.mainui.battlebtn, "点击战斗,开始你的第一场战斗");
					return;
				case MenuUIState.battleui:
					point(mc.battleui.islandbtns[0], "选择第一个岛屿");
					return;
				case MenuUIState.levelui:
					point(mc.levelui.levelitems[0].levelbtn, "选择第一关");
					return;
				case MenuUIState.startui:
					// Reaching the start panel ends the first guide; the panel itself is never
					// pointed at.
					finish();
					return;
			}
		}else{
			switch(laststate){
				case MenuUIState.garageui:
					point(mc.garageui.upgradebtn, "点击升级,强化你的武器");
					return;
				case MenuUIState.upgradeui:
					finish();
					return;
			}
		}
		// Any other state is off the path: the guide hides and frees the back key, but it keeps
		// running and waits.
		setshow(false);
	}

	void point(UIEventListener target,string info){
		setshow(true);
		guidelabel.text = info;
		// The finger is moved to the button's world position.
		fingertra.position = target.transform.position;
		Debug.Log("!! GuideUI " + info);
	}

	//新手引导完成
	public void finish(){
		// Both the loaded value and the save are cleared, so the guide won't start again after a
		// reload.
		MenuPlayerprefs.instance.menufirst = 0;
		PlayerPrefs.SetInt("menufirst", 0);
		disable();
	}

	public void disable(){
		isrun = false;
		// Hiding before deactivating gives the back key and the hidden buttons back.
		setshow(false);
		NGUITools.SetActive(uiobj, false);
	}

	//引导中: 挡住返回键 (shown: the back key blocked; hidden off the path)
	void setshow(bool state){
		GlobalInf.menuuifirst = state;
		// The two are inverted: while the guide shows, home and hot sale are hidden, and while it
		// is hidden they return.
		setblock(!state);
		guidelabel.enabled = state;
		NGUITools.SetActive(fingertra.gameObject, state);
	}

	void setblock(bool state){
		NGUITools.SetActive(MenuUIController.instance.uplineui.homebtn.gameObject, state);
		NGUITools.SetActive(MenuUIController.instance.garageui.hotsalebtn.gameObject, state);
	}
}
