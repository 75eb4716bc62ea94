/*
 * Drives the island selection screen. Each of eight islands covers six levels and has a saved
 * value whose millions digit marks it unlocked and whose lower digits sum to its stars.
 * init_ui_info reloads that data and draws every island through changelevel, and the arrow buttons
 * start a timed scroll that Update advances each frame. Clicking an unlocked island opens its
 * level screen; a reachable locked island opens a purchase popup, and the buy and close handlers
 * share conformindex and isshowconform.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUI : MonoBehaviour {
	GameObject uiobj;
	
	public UIScrollView scrollview;
	public UIScrollBar scrollbar;
	public UIEventListener lastbtn;
	public UIWidget lastwi;
	public UIEventListener nextbtn;
	public UIWidget nextwi;
	public UILabel allstarlabel;
	public List<UIEventListener> islandbtns;
	public List<UITexture> islandflags;
	public List<UIWidget> starwis;
	public List<UILabel> starlabels;
	public List<UIWidget> requirewi;
	public List<UILabel> requirelabel;
	public UIWidget confirmwi;
	public Animation confirmani;
	public UIEventListener buybtn;
	public UIEventListener closebtn;
	public UILabel reqlabel;
	public UILabel spendnumlabel;
	
	private int[] levelinfo;
	private List<levellock> levellockinfo;
	private Color lockcolor = new Color(0.39215687f,0.39215687f,0.39215687f);
	private int cur_level_num;
	private int next_level;
	private float scrollstep = 0.2f;
	
	/// <summary>
	/// Scroll bar position for each island, indexed by current level / 6: level 20 is island 3,
	/// which gives 0.21.
	/// </summary>
	private float[] initbar = new float[8]{0f,0.04f,0.04f,0.21f,0.446f,0.627f,1f,1f};
	private bool scrollmoveflag;
	private float starttime;
	private float intaltime;
	private float endval;
	private float scrollrate;
	
	// Use this for initialization
	void Start () {
		for (int i = 0;i < islandbtns.Count;i++){
			islandbtns[i].onClick += OnClickisland;
		}
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
		buybtn.onClick = OnClickbuyBtn;
		closebtn.onClick = OnClickcloseBtn;
		// Delayed by twice the current frame time before the bar is positioned.
		Invoke("initscroll",Time.deltaTime*2);
	
	}
	
	public void initscroll(){
		// Assigning -1 first makes the real assignment a change from the current value, even when
		// the bar already sits at the target.
		scrollbar.value = -1;
		scrollbar.value = initbar[cur_level_num/6];
	}
	// Update is called once per frame
	void Update () {
		if (scrollmoveflag){
			// Pressing the scroll view stops the animated scroll at once.
			if (scrollview.isbepress){
				scrollmoveflag = false;
				return;
			}
			
			// Moves at scrollrate per second until intaltime has passed, then snaps to endval; 0.4
			// per second over 0.5 s covers one scrollstep of 0.2.
			if (Time.time - starttime < intaltime){
				scrollbar.value += Time.deltaTime * scrollrate;
			} else {
				scrollbar.value = endval;
				scrollmoveflag = false;
			}
		}
	}
	
	public void init_ui_info(){
		MenuPlayerprefs.instance.readAllLevel();
		
		levelinfo = new int[8];	
		levelinfo = MenuPlayerprefs.instance.biglevelinfo;
		cur_level_num = MenuPlayerprefs.instance.curgamelevel;
		next_level = MenuPlayerprefs.instance.nextlevel;
		
		levellockinfo = MenuDataController.instance.levellockinfo;
		
		for (int i = 0;i < 8;i++){
			changelevel(i);
		}
		
		scrollbar.value = initbar[cur_level_num/6];
		
		allstarlabel.text = string.Empty + MenuPlayerprefs.instance.GetAllstar();
	}
	
	public void changelevel(int id){
		// There are three states. An unlocked island shows its star count, a reachable one
		// (current level at least id*6) shows the requirement in white, and any other shows the
		// requirement greyed.
		if (levelinfo[id] / 1000000 >= 1){ 
			islandflags[id].color = Color.white;
			requirewi[id].alpha = 0f;
			starwis[id].alpha = 1f;
			starlabels[id].text = string.Empty + callevel_star(levelinfo[id]) + "/18";
			return;
		}
		
		if ( cur_level_num >= id*6){
			islandflags[id].color = Color.white;
			requirewi[id].alpha = 1f;
			starwis[id].alpha = 0f;
			requirelabel[id].text = "需要 " + levellockinfo[id].maxstar;
			return;
		}
		
		islandflags[id].color = lockcolor;
		requirewi[id].alpha = 1f;
		starwis[id].alpha = 0f;
		requirelabel[id].text = "需要 "+levellockinfo[id].maxstar;
	}
	
	public void AutoEnterLevel(){
		// Here only a millions digit of exactly 1 counts as unlocked, unlike the >= 1 test in
		// changelevel.
		if (levelinfo[next_level/6] / 1000000 == 1){
			island_click(next_level/6);
		}
	}
	
	public void AutoEnterFexLevel(int levelid){
		if (levelinfo[levelid/6] / 1000000 == 1){
			island_click(levelid/6);
		}
	}
	
	/// <summary>
	/// Stars are the digit sum below the millions place: 1000232 gives 232 and 2+3+2 = 7. Values
	/// under 10 are returned as they are.
	/// </summary>
	public int callevel_star(int num){
		num %= 1000000;
		if (num < 10) return num;
		
		int tmp = 0;
		while(num > 0){
			tmp += num % 10;
			num /= 10;
		}
		
		return tmp;
	}
	
	public void ChangeScroll(){
		// Hides each arrow when the bar is within 0.01 of its end of the range.
		if (scrollbar.value < 0.01f){
			lastwi.alpha = 0f;
		} else if (lastwi.alpha != 1f){
			lastwi.alpha = 1f;
		}
		
		if (scrollbar.value > 0.99f){
			nextwi.alpha = 0f;
		} else if (nextwi.alpha != 1f){
			nextwi.alpha = 1f;
		}
	}
	
	public void OnClicklastBtn(GameObject btn){
		if (scrollmoveflag || scrollbar.value == 0f) return;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
		
		scrollmoveflag = true;	
		starttime = Time.time;
		intaltime = 0.5f;
		scrollrate = -0.4f;
		endval = scrollbar.value - scrollstep;
		// Near the start the move is shortened in proportion: a value of 0.1 gives 0.1/0.2*0.5 =
		// 0.25 s and an endval of 0.
		if (scrollbar.value < scrollstep){
			intaltime = scrollbar.value/scrollstep*intaltime;
			endval = 0f;
		}
	}
	
	public void OnClicknextBtn(GameObject btn){
		if (scrollmoveflag || scrollbar.value == 1f) return;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
		
		scrollmoveflag = true;
		starttime = Time.time;
		intaltime = 0.5f;
		scrollrate = 0.4f;
		endval = scrollbar.value + scrollstep;
		if (1f-scrollbar.value < scrollstep){
			intaltime = (1f-scrollbar.value)/scrollstep*intaltime;
			endval = 1.0f;
		}
	}
	
	public void OnClickisland(GameObject btn){
		for (int i = 0;i < islandbtns.Count;i++){
			// Buttons are matched by GameObject name, with btn1 for index 0, so the island buttons
			// must be named in list order.
			if (btn.name.Equals("btn"+(i+1))){
				island_click(i);
				break;
			}
		}
	}
	
	public void island_click(int island){
		if (levelinfo[island] / 1000000 == 0){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			// A locked island within reach opens the purchase popup, plays its animation from the
			// start and stores the island in conformindex for the buy button.
			if (cur_level_num >= island*6){
				conformindex = island;
				isshowconform = true;
				confirmwi.alpha = 1f;
				confirmani["PopWinAnimation"].time = 0f;
				confirmani["PopWinAnimation"].speed = 1;
				confirmani.Play();
				MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_unlocklevel);
				
				reqlabel.text = "需要 " + levellockinfo[island].maxstar;
				spendnumlabel.text = "第 " + levellockinfo[island].moneybuy;
				return;
			}
			MenuUIController.instance.enable_hitinfoui(hitinfoid.battlelock);
			return;
		}
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.instance.enable_levelui(island);
		disable();
	}
	
	int conformindex;
	public void OnClickbuyBtn(GameObject btn){
		if (MenuPlayerprefs.instance.DecMoney(levellockinfo[conformindex].moneybuy)){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			MenuPlayerprefs.instance.Setlevelunlock();
			// Adds the unlock digit locally so changelevel redraws the island as unlocked without
			// reloading saved data.
			levelinfo[conformindex] += 1000000;
			changelevel(conformindex);
			MenuBackController.instance.BackMenuUIstate();
			
			Platform.flurryEvent_buylevel(conformindex);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			MenuUIController.instance.enable_chargeui((int)CHARGE.MONEY);
		}
		
		confirmwi.alpha = 0f;
	}
	
	public void OnClickcloseBtn(GameObject btn){
		// The flag stops a second close while the reverse animation is still pending.
		if (!isshowconform) return;
		isshowconform = false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		// Plays the popup animation backwards from its end; confirmClose hides the popup once the
		// clip length has passed.
		confirmani["PopWinAnimation"].time = confirmani.clip.length;
		confirmani["PopWinAnimation"].speed = -1;
		confirmani.Play();
		
		Invoke("confirmClose",confirmani.clip.length);
	}
	
	public void confirmClose(){
		confirmwi.alpha = 0f;
		MenuBackController.instance.BackMenuUIstate();
	}
	
	bool isshowconform;
	
	public void enable(){
		// The GameObject is cached on the first enable, so disable depends on enable having run
		// once.
		if (uiobj == null){
			uiobj= gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		
		init_ui_info();
	}

	public void disable(){
		NGUITools.SetActive(uiobj,false);
	}
}
