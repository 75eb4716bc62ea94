// The game's reward popup (MenuUIController.enable_getreward, state getreward).
// id: 0 diamonds, 1 coins, 2.. piece id-2; isone: a one-shot notice that closes itself.
using UnityEngine;

public class GetRewards : MonoBehaviour {

	public UIEventListener closebtn;
	public Animation scaleanima;
	public UISprite rewardflag;
	public UILabel infolabel;

	private GameObject objui;
	private bool isshow;

	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}

	/// <summary>
	/// Shows the popup and plays its scale animation forward from the start; with isone, closefun
	/// runs after 1.5 s and takes the same close path as the button.
	/// </summary>
	public void enable(int id,bool isone){
		if(objui == null){ objui = this.gameObject; }
		NGUITools.SetActive(objui, true);
		isshow = true;

		switch(id){
			case 0:
				rewardflag.spriteName = "GY_zuanShi_01";
				break;
			case 1:
				rewardflag.spriteName = "CZ_jinBi_02";
				break;
			// Any id from 2 up picks a piece sprite by id-2, e.g. id 5 shows GY_SP_3.
			default:
				rewardflag.spriteName = "GY_SP_" + (id - 2);
				break;
		}
		infolabel.text = "恭喜获得奖励!";

		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
		if(isone){
			Invoke("closefun", 1.5f);
		}
	}

	public void closefun(){
		OnClickcloseBtn(null);
	}

	public void OnClickcloseBtn(GameObject btn){
		// isshow lets only the first close run, and CancelInvoke drops a pending auto-close once
		// the button has already closed the popup.
		if(!isshow){ return; }
		isshow = false;
		CancelInvoke("closefun");

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		// Plays the clip backwards from its end; disable then restores the previous menu state
		// after the clip's length.
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable", scaleanima.clip.length);
	}

	public void disable(){
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(objui, false);
	}
}
