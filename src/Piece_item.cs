/*
 * Shows one collectible piece as a tappable icon with an optional count label and a frame sprite.
 * Tapping it opens the piece detail panel of whichever scene is currently loaded.
 */
using UnityEngine;

public class Piece_item : MonoBehaviour {

	public UIEventListener  itembtn;

	public PieceData		curpiecedata;
	public UISprite			pieceflag;
	public UILabel			piecenumlabel;
	public UISprite			piecekuang;

	public void enable(PieceData pd, int num=1){
		curpiecedata = pd;
		pieceflag.spriteName = "GY_SP_"+pd.id;
		if(piecenumlabel != null){
			piecenumlabel.text = string.Empty+num;

		}

		// When no frame is assigned, it uses a UISprite on this object; if there is none, the
		// frame step is skipped.
		if(piecekuang == null){
			piecekuang = this.gameObject.GetComponent<UISprite>();
		}

		if(piecekuang == null){
			return;
		}
		// The frame sprite alternates by id parity, so id 4 gets the first name and id 7 the
		// second.
		if(pd.id%2 == 0){
			piecekuang.spriteName = "JS_jiangLi_Z";
		}else{
			piecekuang.spriteName = "JS_jiangLi_S";
		}

	}

	void Start(){
		itembtn.onClick = OnClickitembtn;

	}

	public void OnClickitembtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		if(MidLoading.loadlevel == (int)LOADLEVEL.LEVEL){
			GameUIController.instance.enable_pieceui(curpiecedata);			
		}else if(MidLoading.loadlevel == (int)LOADLEVEL.HOME){
			MenuUIController.instance.enable_pieceui(curpiecedata);			
		}

	}

}
