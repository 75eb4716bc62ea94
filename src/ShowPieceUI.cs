/*
 * Shows a popup for one piece: enable fills the icon, frame and name from PieceData and plays
 * PopWinAnimation forward. The close button plays it backward and, after the clip length, calls
 * disable. disable restores the game or menu UI state according to MidLoading.loadlevel and then
 * deactivates the popup. isshow guards against a second close.
 */
using UnityEngine;

public class ShowPieceUI : MonoBehaviour {
	
	public UIEventListener closebtn;
	public UILabel namelabel;
	public UILabel infolabel;
	public UISprite pieceflag;
	public Animation scaleanima;
	public UISprite piecekuang;
	
	private GameObject objui;
	private bool isshow;
	
	void Start () {
		closebtn.onClick = OnClickcloseBtn;    
	}
	
	
	public void enable( PieceData pd ){
		if(objui == null){ objui = this.gameObject; }
		UnityVersionUtil.SetActiveRecursive(objui, true);
		isshow = true;
		
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
		
		
		pieceflag.spriteName = "GY_SP_" + pd.id;
		// The frame sprite is chosen by id parity: even ids use one frame and odd ids the other.
		if(pd.id % 2 == 0){
			piecekuang.spriteName = "JS_jiangLi_Z";
		}else{
			piecekuang.spriteName = "JS_jiangLi_S";
		}
		
		// Types 0 to 5 get a name; any other type keeps the previous text.
		switch(pd.type){
			case 0: //战机
				namelabel.text = "战斗机碎片";
				break;
			case 1:	//防具
				namelabel.text = "防具碎片";
				break;
			case 2:	//机枪
				namelabel.text = "机枪碎片";
				break;
			case 3:
				namelabel.text = "远程导弹碎片";
				break;
			case 4:
				namelabel.text = "目标导弹碎片";
				break;
			case 5:
				namelabel.text = "导弹诱饵碎片";
				break;
		}
		
		Debug.Log("!! 置空啦其中一块用来解锁 \"" + pd.description + "\"");
		infolabel.text = "";
		
	}
	
	public void OnClickcloseBtn(GameObject btn){
		// The guard stops repeated clicks during the reverse play from scheduling disable more
		// than once.
		if(!isshow){ return;}
		isshow = false;

        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		// Starting at the clip length with speed -1 plays the clip backward to its start in one
		// clip length, matching the Invoke delay.
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		
		// 动到头以后，调用关掉界面的函数。
		base.Invoke("disable", scaleanima.clip.length);
	}
	
	public void disable(){
		if(MidLoading.loadlevel == (int)LOADLEVEL.LEVEL){
			gamebackctl.instance.BackGameUIstate();
		}else{
			MenuBackController.instance.BackMenuUIstate();
		}

        UnityVersionUtil.SetActiveRecursive(objui, false);
	}
}
