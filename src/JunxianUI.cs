// The game's rank list: the 19 ranks, the player's marked, exp to the next.
using UnityEngine;

public class JunxianUI : MonoBehaviour {

	public UIEventListener closebtn;
	public Animation scaleanima;

	public UISprite[] rankflags;
	public UILabel[] ranknames;
	public Transform selecttra;

	public UILabel explabel;
	public UISprite expsp;
	public UILabel nextlabel;

	private GameObject objui;
	private bool isshow;
	private expdata curexpdata;

	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable(){
		if(objui == null){ objui = this.gameObject; }
		NGUITools.SetActive(objui, true);
		isshow = true;

		init_ui_info();

		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
	}

	/// <summary>
	/// Reads the exp data once, then names each flag sprite as its 1-based number, a dot and the
	/// rank name, e.g. index 2 gives "3." followed by that rank's name.
	/// </summary>
	public void init_ui_info(){
		curexpdata = MenuPlayerprefs.instance.GetExp();
		for(int i = 0; i < rankflags.Length; i++){
			string rankname = MenuPlayerprefs.instance.getplayername(i);
			rankflags[i].spriteName = string.Empty + (i + 1) + "." + rankname;
			ranknames[i].text = rankname;
			// level is 1-based, so the rank at index level-1 turns yellow and the selection marker
			// is reparented onto its flag at zero offset.
			if(i == curexpdata.level - 1){
				ranknames[i].color = Color.yellow;
				selecttra.parent = rankflags[i].transform;
				selecttra.localPosition = Vector3.zero;
			}else{
				ranknames[i].color = Color.white;
			}
		}

		// maxexp 0 is what GetExp returns for the top rank; that branch shows the bare exp and a
		// full bar, and it also keeps the division away from a zero divisor.
		if(curexpdata.maxexp > 0){
			explabel.text = curexpdata.curexp + "/" + curexpdata.maxexp;
			expsp.fillAmount = (float)curexpdata.curexp / curexpdata.maxexp;
			nextlabel.text = "下一军衔: " + curexpdata.nextname;
		}else{
			explabel.text = string.Empty + curexpdata.curexp;
			expsp.fillAmount = 1f;
			nextlabel.text = "最高军衔";
		}
	}

	/// <summary>
	/// isshow blocks a second close while the reverse animation is still running.
	/// </summary>
	public void OnClickcloseBtn(GameObject btn){
		if(!isshow){ return; }
		isshow = false;

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable", scaleanima.clip.length);
	}

	public void disable(){
		// CancelInvoke stops a pending delayed disable when this is called directly, so the menu
		// state is not restored twice.
		CancelInvoke("disable");
		isshow = false;
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(objui, false);
	}
}
