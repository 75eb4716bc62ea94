/*
 * Drives a four-stop carousel by rotating scrollpoint about Y, with stops 50 degrees apart between
 * 0 and 150. A touch drag rotates it directly. When the finger lifts, Update picks the
 * neighbouring stop from the remainder past the last stop and the last drag direction, then
 * triggers the same eased move that the arrow buttons start. During an eased move, Update advances
 * rotationY at scrollrate until intaltime has passed and then snaps to endval. Each frame it also
 * fades the arrows out near either end.
 */
using UnityEngine;

public class ChallengeUI :MonoBehaviour  {
	
	private GameObject uiobj;
	public UIWidget lastwi;
	public UIWidget nextwi;
	public UIEventListener lastbtn;
	public UIEventListener nextbtn;
	public Transform scrollpoint;
	public Challenge_item[] challengeitem;
	
	public float rotationY;
	public float preRotationY;
	
	float sensitivityY = 0.5f;
	private float deltaposx;
	
	/// <summary>
	/// Degrees between neighbouring stops; a full step takes 0.8 seconds.
	/// </summary>
	private float scrollstep=50;
	private float starttime;
	private float intaltime;
	private float endval;
	private float scrollrate;
	
	private bool scrollmoveflag;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("!! ChallengeUI Start ==========");
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;

	}
	
	public void init_ui_info(int id)
	{
		// Starts the carousel at the requested stop, before the items are refreshed from saved
		// data.
		setbeginscroll(id);
		
		MenuPlayerprefs.instance.readChallenge();
		MenuPlayerprefs.instance.readAllLevel();
		for (int i=0; i<4; i++) {
			challengeitem[i].enable();
		}
		
		Platform.flurryEvent_challenge(0,3,0);
	}
	
	/// <summary>
	/// Returns the index of the first item whose enable reports an unseen difficulty, or -1 if none
	/// does. Items after that one are not refreshed on this call.
	/// </summary>
	public int  Gethintinfo()
	{
		MenuPlayerprefs.instance.readchall_hint();
		
		MenuPlayerprefs.instance.readChallenge();
		MenuPlayerprefs.instance.readAllLevel();
		for (int i=0; i<4; i++) {
			if(	challengeitem[i].enable())
				return i;
		}
		return -1;
	}
	
	//调整滑动位置，左右点击按钮用来显示偏转动画用的
	public void setbeginscroll(int num)
	{
		// For example, id 2 gives 100 degrees, the third stop.
		rotationY=num*50;
		scrollpoint.localRotation = Quaternion.AngleAxis(rotationY, Vector3.up);
	}
	
	void Update()
	{
	
		if (Input.touchCount >0)
		{
			Touch touch =Input.GetTouch(0);
			if(touch.phase==TouchPhase.Moved && 
			   MenuBackController.instance.curstate==MenuUIState.challengeui)
			{
				// A new drag cancels any eased move in progress.
				scrollmoveflag=false;
				preRotationY=rotationY;
				
				if(touch.deltaPosition.x!=0)
				{
					deltaposx= Input.GetTouch(0).deltaPosition.x;
				}
				
				// rotationY falls as the finger moves right: a drag of +20 px turns it by -10
				// degrees. The result is then clamped to 0..150.
				rotationY -= Input.GetTouch(0).deltaPosition.x * sensitivityY;
				
				if(rotationY <= 0) 
				{
					rotationY = 0;
				}
				
				if(rotationY >= 150) 
				{
					rotationY = 150;
				}
				
				scrollpoint.localRotation = Quaternion.AngleAxis(rotationY, Vector3.up);
				
			}
		}
		// deltaposx is cleared at the end of this block, so the snap runs only on the first frame
		// without touches after a drag.
		if (Input.touchCount ==0)
		{
			// The last drag went left, so rotation was rising. More than 8 degrees past a stop
			// advances to the next stop; anything less falls back. For example, 58 moves to 100
			// and 55 returns to 50.
			if(deltaposx<0)
			{
				// 再算出离转动预算停靠点差多少。
				
				if((int )rotationY%50 >8  )
				{
					OnClicknextBtn(null);
				}
				else if((int )rotationY%50 >0)
				{
					OnClicklastBtn(null);
				}
			}
			// The last drag went right, so rotation was falling. It goes up only when within 8
			// degrees of the stop above: 95 moves to 100, while 70 drops to 50.
			if(deltaposx>0)
			{
				if((int )rotationY%50 > 42)
				{
					OnClicknextBtn(null);
				}
				else if((int )rotationY%50 >0)
				{
					OnClicklastBtn(null);
				}
			}
			deltaposx=0;
		}
		
		if(scrollmoveflag)
		{
			if((Time.time- starttime < intaltime ))
			{
				rotationY += Time.deltaTime* scrollrate;
			}
			else
			{
				// Landing exactly on endval removes the drift that the per-frame Time.deltaTime
				// steps build up.
				rotationY =endval;
				scrollmoveflag=false;
			}
			scrollpoint.localRotation = Quaternion.AngleAxis(rotationY, Vector3.up);
			
		}
		
		
		
		///进行上下透明处理
		//小于20
		if(rotationY <20)
		{
		 	lastwi.alpha =0;
		}
		else
		{
			if(lastwi.alpha!=1)
			{
				lastwi.alpha =1;
			}
		 	
		}
		
		//大于130
		if(rotationY >130)
		{
		 	nextwi.alpha =0;
		}
		else
		{
			if(nextwi.alpha!=1)
			{
				nextwi.alpha =1;
			}
		 	
		}
	
	}
	
	public void OnClicklastBtn(GameObject btn)
	{
		
		// Returns without acting if a move is already running or the carousel is at the first
		// stop. A null btn marks an automatic snap, which plays no click sound.
		if(scrollmoveflag || rotationY<=0)
			return;
		if (btn != null) {
						MonoInstance<AudioController>.instance.play (AudioType.UI_BTN1, 0);
				}
		scrollmoveflag = true;
		
		starttime=Time.time;
		intaltime = 0.8f;
		
		scrollrate=-scrollstep/ intaltime;
		
		endval =getEndVal(false);
		// The duration scales with the remaining distance at 62.5 degrees per second. For example,
		// from 70 to endval 50 it takes 20/50*0.8 = 0.32 s.
		intaltime= (rotationY -endval)/scrollstep *intaltime;
		
	}
	
	public void OnClicknextBtn(GameObject btn)
	{
		
		if(scrollmoveflag || rotationY>=150)
			return;
		
		if (btn != null) {
			MonoInstance<AudioController>.instance.play (AudioType.UI_BTN1, 0);
		}
		scrollmoveflag = true;
		
		starttime=Time.time;
		intaltime = 0.8f;
		
		scrollrate=scrollstep/ intaltime;
		
		endval =getEndVal(true);
		
		// For example, from 58 to 100 it takes 42/50*0.8 = 0.672 s.
		intaltime= (endval -rotationY)/scrollstep *intaltime;
	}
	
	
	/// <summary>
	/// Going up, this returns the next multiple of 50 strictly above the truncated angle: 70 gives
	/// 100, and 100 gives 150. Going down, it floors to the stop below when off a stop (70 gives
	/// 50) and moves one full stop when on one (100 gives 50).
	/// </summary>
	public float getEndVal(bool isup)
	{
		if(isup)
			return (((int )rotationY/50)+1)*50;
		
		if((int)rotationY%50 >0)
			return ((int )rotationY/50)*50;
		
		return (((int )rotationY/50)-1)*50;
	}
	
	
	public  void enable(int startid)
	{
		if(uiobj==null)
		{
			uiobj =gameObject;
		}
		
		NGUITools.SetActive(uiobj, true);
		init_ui_info(startid);
		
	}
	
	public void disable()
	{	
		
		NGUITools.SetActive(uiobj, false);
		
	}
	
	void OnShowChild(Transform parent)
	{
		
		
		// Logs every descendant of parent depth-first by recursion.
		for(int i =0;i<parent.childCount;i++)
		{	
			Debug.Log("!!父对象的名字是"+ parent.name + "子对象的名字是"+ parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
			
		}
		
	}
	
	void OnShowText(Transform transform)
	{
		UILabel[] labellist = transform.GetComponentsInChildren<UILabel>();			//建筑物上面的子物体都取出来
		
		for (int i = 0; i < labellist.Length; i++) 
		{
			Debug.Log("!!字体父对象的名字是："+labellist[i].transform.parent.name + "字体的名字是：" + labellist[i].transform.name +"字体是"+labellist[i].text);
		}
	}
	
}
