// The game's box help popup.
using UnityEngine;

public class boxinfoUI : MonoBehaviour {

	public UIEventListener closebtn;
	public Animation scaleanima;
	public UILabel infolabel;

	private GameObject objui;
	/// <summary>
	/// Blocks repeat close clicks while the reverse animation plays.
	/// </summary>
	private bool isshow;

	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable(){
		if(objui == null){ objui = this.gameObject; }
		NGUITools.SetActive(objui, true);
		isshow = true;

		infolabel.text = "1.宝箱可以开出钻石,金币,体力和碎片。\n2.每开10个宝箱必得一个碎片。\n3.碎片可以解锁新的战机。";

		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
	}

	public void OnClickcloseBtn(GameObject btn){
		if(!isshow){ return; }
		isshow = false;

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		// Plays the pop animation backward from its end. disable is scheduled for when that
		// playback finishes.
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable", scaleanima.clip.length);
	}

	public void disable(){
		// Clears any pending scheduled call, so a direct call does not run disable twice.
		CancelInvoke("disable");
		isshow = false;
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(objui, false);
	}
}
