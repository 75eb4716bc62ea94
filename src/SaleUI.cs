/*
 * A pop-up sale offer that scales in on enable and plays its animation backward on close. The
 * window deactivates only after the clip length has passed. isshow guards both directions, so
 * repeated enable or close calls do nothing while already in that state. The label shows a
 * countdown from MainUI.caltime every frame.
 */
using UnityEngine;

public class SaleUI : MonoBehaviour {

	private GameObject		uiobj;
	public UIEventListener  buybtn;
	public UIEventListener	closebtn;

	public Animation		scaleanima;


	public UILabel			timelabel;

	private bool			isshow = false;

	void Start(){
		
		buybtn.onClick = OnClickbuyBtn;
		closebtn.onClick = OnClickcloseBtn;
	
	}

	void Update(){
		timelabel.text = MyMath.longtimeset(MainUI.caltime);

	}

	public void OnClickbuyBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);			
		// saleid 0 buys item 12 and saleid 2 buys item 13; any other value shows the
		// already-bought toast.
		if(MenuPlayerprefs.instance.saleid == 0){
			Platform.Billing(12);
		}else if(MenuPlayerprefs.instance.saleid == 2){
			Platform.Billing(13);
		}else{
			Platform.ToastShort("You've already bought it!");
		}
	}

	public void init_ui_info(){
		if(isshow){
			return ;
		}
		isshow = true;
		scaleanima.Stop();
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		// Playback starts about two frames' time after the scale is reset to 0.1.
		Invoke("animplay",Time.deltaTime*2.0f);
	}

	public void animplay(){
		scaleanima["PopWinAnimation"].time = 0;
		scaleanima["PopWinAnimation"].speed = 1;
		scaleanima.Play();
	}

	public void enable(){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		init_ui_info();
		NGUITools.SetActive(uiobj, true);
	}

	public void OnClickcloseBtn(GameObject btn){
		if(!isshow){
			return ;
		}
		isshow = false;
		
		// Passing a null btn closes the window without the click sound.
		if(btn != null){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);			
		}
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void disable (){
		isshow = false;
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj, false);
	}
	
}
