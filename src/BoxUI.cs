/*
 * Runs the treasure box screen: diamond purchases add boxes, and opening draws rewards for every
 * stored box at once. initcalinfo must run first; it excludes pieces the player already owns and
 * sums the draw weights that openallfun uses. openallfun tallies fixed rewards in getfixnum and
 * drawn pieces in piecelist. saveGetreward then stores them and empties the box count, and
 * ShowReward lays out the reward icons before OpenBoxUI is enabled.
 */
using UnityEngine;
using System.Collections.Generic;


public class BoxUI : MonoBehaviour {
	/// <summary>
	/// Pack prices in diamonds, matched by index with getboxnum: 10 for 1 box, 45 for 5 and 85 for
	/// 10.
	/// </summary>
	private int[] spendnum = new int[3]{10,45,85};
	private int[] getboxnum = new int[3]{1,5,10};
	/// <summary>
	/// Totals of the three fixed rewards for one run; saveGetreward pays index 0 as diamonds, 1 as
	/// money and 2 as energy.
	/// </summary>
	private int[] getfixnum = new int[3]{0,0,0};
	
	private int curboxnum;
	private int allopennum;
	
	
	
	public OpenBoxUI openbox_fun;
	
	public UIEventListener buyonebtn;
	public UIEventListener buyfivebtn;
	public UIEventListener buytenbtn;
	public UIEventListener openallbtn;
	public UIEventListener helpbtn;
	public UILabel shownumlabel;
	
	public List<BoxData> Box_data;
	private List<BoxData> piecelist = new List<BoxData>();
	/// <summary>
	/// Sum of draw weights over the entries that are not excluded; fixedodds is the part that comes
	/// from the first three entries.
	/// </summary>
	private int allodds;
	private int fixedodds;
	private int oddsran;
	
	public int[] pieceflag;
	
	public OpenBoxUI openboxui;
	public UIWidget[] fixitem;
	public UILabel[] fixlabel;
	public UIWidget[] pieceitemwi;
	public Piece_item[] pieceitem;
	public TweenPosition[] itemanimas;
	public UISprite boxbg;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("!! BoxUI Start ===============");
		buyonebtn.onClick = buyonefun;
		buyfivebtn.onClick = buyfivefun;
		buytenbtn.onClick = buytenfun;
		openallbtn.onClick = openallfun;
		helpbtn.onClick = helpfun;
	}
	
	public void enable(){
		MenuPlayerprefs.instance.readbox();
		curboxnum = MenuPlayerprefs.instance.haveboxnum;
		allopennum = MenuPlayerprefs.instance.allopenboxnum;
		
		shownumlabel.text = string.Empty + curboxnum;
		
		initcalinfo();
		
		openboxui.SetFalseObj();
		
	}
	public void buyonefun(GameObject btn){
		if (MenuPlayerprefs.instance.DecDiamond(spendnum[0])){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			curboxnum += getboxnum[0];
			MenuPlayerprefs.instance.savebox(getboxnum[0]);
			// Only below HIGH quality is the count label rewritten here; refershbox sets it from
			// curboxnum.
			if (GlobalInf.CurrentQuality < QUALITY.HIGH)
				shownumlabel.text = string.Empty + curboxnum;
			
			MenuUIController.instance.enable_effectui(buyonebtn.transform.position,3);
			
			Platform.flurryEvent_box(1);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			MenuUIController.instance.enable_chargeui(1);
		}
	}
	
	public void buyfivefun(GameObject btn){
		if (MenuPlayerprefs.instance.DecDiamond(spendnum[1])){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			curboxnum += getboxnum[1];
			MenuPlayerprefs.instance.savebox(getboxnum[1]);
			if (GlobalInf.CurrentQuality < QUALITY.HIGH)
				shownumlabel.text = string.Empty + curboxnum;
			
			MenuUIController.instance.enable_effectui(buyfivebtn.transform.position,3);
			
			Platform.flurryEvent_box(5);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			MenuUIController.instance.enable_chargeui(1);
		}
	}
	
	public void buytenfun(GameObject btn){
		if (MenuPlayerprefs.instance.DecDiamond(spendnum[2])){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY);
			curboxnum += getboxnum[2];
			MenuPlayerprefs.instance.savebox(getboxnum[2]);
			if (GlobalInf.CurrentQuality < QUALITY.HIGH)
				shownumlabel.text = string.Empty + curboxnum;
			
			MenuUIController.instance.enable_effectui(buytenbtn.transform.position,3);
			
			Platform.flurryEvent_box(10);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			MenuUIController.instance.enable_chargeui(1);
		}
	}
	
	public void refershbox(){
		shownumlabel.text = string.Empty + curboxnum;
	}
	
	public void initcalinfo(){
		Box_data = MenuDataController.instance.Getboxdata();
		
		pieceflag = MenuPlayerprefs.instance.pieceflag;
		
		// Entries from index 3 on are pieces, paired with pieceflag[i-3]. A flag of 1 sets id to
		// -1, which removes that piece from the weight sums and from every draw.
		for (int i = 3; i < Box_data.Count;i++){
			if (pieceflag[i-3] == 1){
				Box_data[i].id = -1;
			}
		}
		
		allodds = 0;
		fixedodds = 0;
		for (int i = 0; i < Box_data.Count;i++){
			if (Box_data[i].id != -1){
				allodds += Box_data[i].gailv;
				if ( i < 3){
					fixedodds += Box_data[i].gailv;
				}
			}
		}
	}
	
	public void openallfun(GameObject btn){
		for (int i = 0;i < 3;i++)
			getfixnum[i] = 0;
		piecelist.Clear();
		if (curboxnum <= 0){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.boxnull);
			return;
		}
		
		for (int i = 0; i < curboxnum; i++){
			allopennum++;
			
			// Range(0,10) returns 0 to 9, so half the boxes give one fixed reward and half give
			// two.
			if (UnityEngine.Random.Range(0,10) < 5){
				
				// Weighted pick: each weight is subtracted until the value drops below zero. With
				// weights 20, 50, 30, a roll of 60 stops at index 1. Amounts run from min to max
				// inclusive.
				oddsran = UnityEngine.Random.Range(0,fixedodds);
				for (int j = 0;j < 3;j++){
					oddsran -= Box_data[j].gailv;
					if (oddsran < 0){ 
						getfixnum[j] += UnityEngine.Random.Range(Box_data[j].minnum,Box_data[j].maxnum+1);
						break;
					}
				}	
			} else{
			
				oddsran = UnityEngine.Random.Range(0,fixedodds);
				for (int j = 0;j < 3;j++){
					oddsran -= Box_data[j].gailv;
					if (oddsran < 0){ 
						getfixnum[j] += UnityEngine.Random.Range(Box_data[j].minnum,Box_data[j].maxnum+1);
						
						// The second reward is the next fixed entry in cycle, so energy (2) pairs
						// with diamonds (0); break ends the loop after j changes.
						j = (j+1)%3;
						getfixnum[j] += UnityEngine.Random.Range(Box_data[j].minnum,Box_data[j].maxnum+1);
						break;
					}
				}
			}
			
			if (allodds == fixedodds)
				continue;
			
			// Every tenth box in the saved running count (allopennum 9, 19, ...) always yields a
			// piece, weighted among the remaining pieces.
			if (allopennum % 10 == 9){
				oddsran = UnityEngine.Random.Range(0,allodds-fixedodds);
				for (int j = 3;j < Box_data.Count; j++){
					if (Box_data[j].id != -1){
						oddsran -= Box_data[j].gailv;
						if (oddsran < 0){
							// Exclusions are refreshed only in initcalinfo, so one run can draw
							// the same piece more than once.
							piecelist.Add(Box_data[j]);
							break;
						}
					}
				}
				
				continue;
			}
			
			// Otherwise a roll over all weights gives a piece only if it lands past the fixed
			// part; subtracting fixedodds lines the roll up with the piece walk.
			oddsran = UnityEngine.Random.Range(0,allodds);
			if (oddsran < fixedodds){
				continue;
			}
			oddsran -= fixedodds;
			for (int j = 3;j < Box_data.Count; j++){
				if (Box_data[j].id != -1){
					oddsran -= Box_data[j].gailv;
					if (oddsran < 0){
						piecelist.Add(Box_data[j]);
						break;
					}
				}
			}
		}
		
		saveGetreward();
		ShowReward();
		
		openboxui.enable();
	}
	
	public void saveGetreward(){
		if (getfixnum[0] > 0){
			MenuPlayerprefs.instance.AddDiamod(getfixnum[0],false);
		}
		if (getfixnum[1] > 0){
			MenuPlayerprefs.instance.AddMoney(getfixnum[1],false);
		}
		if (getfixnum[2] > 0){
			MenuPlayerprefs.instance.AddEnergy(getfixnum[2],false);
		}
		
		PieceData tmp = new PieceData();
		for (int i = 0; i < piecelist.Count;i++){
			// Each drawn entry maps to its piece through the template id, and one piece is added
			// per draw.
			tmp = MenuDataController.instance.Getpiece(piecelist[i].id);
			MenuPlayerprefs.instance.addpiece(tmp.id,1);
		}
	
		// Opening uses up every stored box, so the saved count is reduced by the whole current
		// total.
		MenuPlayerprefs.instance.savebox(-curboxnum);
		curboxnum = 0;
		shownumlabel.text = "0";
		MenuPlayerprefs.instance.savedailytask(4);
	}
	
	public void ShowReward (){
		openbox_fun.clearlist();
		int num = 0;
		// Only rewards with a nonzero total take a slot, so num packs them without gaps.
		// itemanimas uses 0 to 2 for fixed rewards and i+3 for piece i.
		if (getfixnum[0] > 0){
			fixitem[0].alpha = 0f;
			fixlabel[0].text = string.Empty + getfixnum[0];
			fixitem[0].transform.localPosition = new Vector3(-200 + num * 70,34,0);
			itemanimas[0].to = new Vector3(-200 + num * 70,34,0);
			num++;
			
			openbox_fun.Additem(0);
		} else {
			fixitem[0].alpha = 0f;
		}
		
		if (getfixnum[1] > 0){
			fixitem[1].alpha = 0f;
			fixlabel[1].text = string.Empty + getfixnum[1];
			fixitem[1].transform.localPosition = new Vector3(-200 + num * 70,34,0);
			itemanimas[1].to = new Vector3(-200 + num * 70,34,0);
			num++;
			
			openbox_fun.Additem(1);
		} else {
			fixitem[1].alpha = 0f;
		}
		
		if (getfixnum[2] > 0){
			fixitem[2].alpha = 0f;
			fixlabel[2].text = string.Empty + getfixnum[2];
			fixitem[2].transform.localPosition = new Vector3(-200 + num * 70,34,0);
			itemanimas[2].to = new Vector3(-200 + num * 70,34,0);
			num++;
			
			openbox_fun.Additem(2);
		} else {
			fixitem[2].alpha = 0f;
		}
		
		int piecenum = 0;
		for (int i = 0; i < pieceitem.Length;i++){
			piecenum = 0;
			for (int j = 0;j < piecelist.Count;j++){
				// A piece's count is the number of drawn entries whose id equals its template id.
				if (MenuDataController.instance.piecedata[i].templateid == piecelist[j].id)
					piecenum++;
			}
			if (piecenum > 0){
				pieceitem[i].enable(MenuDataController.instance.piecedata[i],piecenum);
				// Slots 0 to 6 form the top row at y 34, 70 apart from x -200, and later slots
				// form a second row at y -34; slot 8 lands at x -130.
				if (num < 7){
					pieceitem[i].transform.localPosition = new Vector3(-200 + num * 70,34,0);
					itemanimas[i+3].to = new Vector3(-200 + num * 70,34,0);
					openbox_fun.Additem(i+3);
				}else{
					pieceitem[i].transform.localPosition = new Vector3(-200 + (num-7) * 70,-34,0);
					itemanimas[i+3].to = new Vector3(-200 + (num-7) * 70,-34,0);
					openbox_fun.Additem(i+3);
				}
				num++;
				pieceitemwi[i].alpha = 0f;
			} else {
				pieceitemwi[i].alpha = 0f;
			}
		}
		// num is the slot count. Up to seven icons get a one-row background of height 72 at y 34,
		// and more get 144 at the centre.
		if (num <= 7){
			boxbg.SetDimensions(boxbg.width,72);
			boxbg.transform.localPosition = new Vector3(0,34,0);
		} else {
			boxbg.SetDimensions(boxbg.width,144);
			boxbg.transform.localPosition = Vector3.zero;
		}
	}
	
	public void helpfun(GameObject btn){
		MenuUIController.instance.enable_boxinfoui();
	}
}
