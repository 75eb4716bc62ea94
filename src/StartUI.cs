/*
 * A level start panel. init_ui_info reads saved progress for one level and lights the star icons.
 * It also writes the three star goal texts, the energy cost and rewards, and up to two drop
 * pieces. The start button spends the level's energy and loads the level scene, or opens the
 * energy charge panel when DecEnergy fails.
 */
using System.Diagnostics;
using UnityEngine;

public class StartUI : MonoBehaviour {

	private GameObject		uiobj;
	
	public UILabel          titlename;
	public UISprite[]		bigstar;
	public UISprite[]		smallstar;
	public UILabel[]		starinfo;
	public UIEventListener  startbtn;

	public UILabel energylabel;
	public UILabel explabel;
	public UILabel moneylabel;

	public GameObject[]		getobj;
	public Piece_item[]		getpieceitem;

	private level_info	curlevelinfo;
	private int			levelnum;

	/// <summary>
	/// When this is 1, starting logs an extra event with 0 and calls SetLevel_first.
	/// </summary>
	private int			islevelfirst;

	void Start(){
		UnityEngine.Debug.Log("!! StartUI Start =========");
		startbtn.GetComponentInChildren<UILabel>().text = "开始";

		startbtn.onClick += OnClickstartBtn;
	
	}

	public void init_ui_info(int lvnum){
		levelnum = lvnum;

		MenuPlayerprefs.instance.readAllLevel();
		islevelfirst = MenuPlayerprefs.instance.getlevel_first(lvnum);
		int levelstarnum = MenuPlayerprefs.instance.levelstar[lvnum];
		int dostarnum =0 ;
		
		// The saved star value holds one decimal digit per star, lowest digit first. For example,
		// 101 lights small stars 0 and 2 and counts 2.
		for(int i=0;i< 3 ;i++){
			if(levelstarnum % 10 != 0){
				dostarnum ++;
				smallstar[i].enabled = true;
			}else{
				smallstar[i].enabled = false;
			}
			levelstarnum = levelstarnum /10;
		}
		
		// Big stars fill from the left by count alone, so 101 lights big stars 0 and 1.
		for(int i=0 ;i < 3;i++){
			if(i < dostarnum){
				bigstar[i].enabled = true;
			}else{
				bigstar[i].enabled = false;
			}
		}

		curlevelinfo = MenuDataController.instance.levelinfo[lvnum];
		LevelStar	tempstar = new LevelStar();
		for(int i=0;i<3;i++){
			// Each starid indexes the global star table. type picks the text and sontype gives its
			// parameter or subcase; unlisted values leave only the "n. " prefix.
			tempstar = MenuDataController.instance.starinfo[curlevelinfo.starid[i]];
			starinfo[i].text = (i+1)+". ";
			switch(tempstar.type){
				case 1:
					starinfo[i].text += "完成这一关";
					break;
				case 2:
					starinfo[i].text += "至少剩 "+tempstar.sontype+"% 血量";
					break;
				case 3:
					switch(tempstar.sontype){
						case 0:
							starinfo[i].text += "杀死所有的敌人";
							break;
						case 1:
							starinfo[i].text += "击落所有战斗机";
							break;
						case 2:
							starinfo[i].text += "摧毁所有建筑物";
							break;
						case 3:
							starinfo[i].text += "消灭所有战舰";
							break;
					}
					break;
				case 4:
					switch(tempstar.sontype){
						case 0:
							starinfo[i].text += "保护所有友方单位";
							break;
						case 1:
							starinfo[i].text += "保护所有友军战士";
							break;
						case 2:
							starinfo[i].text += "保护所有友好楼宇";
							break;
						case 3:
							starinfo[i].text += "保护所有友军战舰";
							break;
					}
					break;
				case 5:
					// sontype is in seconds here, and integer division truncates it, so 150 shows
					// as 2.
					starinfo[i].text += ""+tempstar.sontype/60 + " 分钟完成关卡";
					break;
				case 6:
					starinfo[i].text += "潜伏任务成功";
					break;
				case 7:
					starinfo[i].text += "成功竞速";
					break;

			}
		}

		energylabel.text = "-"+curlevelinfo.energy;
		explabel.text = ""+curlevelinfo.success_exp;
		moneylabel.text = string.Empty+curlevelinfo.success_gold;

		// Levels are grouped six per chapter and numbered from 1, so lvnum 7 shows 2-2.
		titlename.text = "关卡"+(lvnum/6+1)+"-"+(lvnum%6+1);


		for(int i=0 ;i<2;i++){
			// A dropid of -1 hides that slot. Only the first two dropitem entries are read.
			if(curlevelinfo.dropitem[i].dropid != -1){
				PieceData pd = MenuDataController.instance.Getdroppiece(curlevelinfo.dropitem[i].dropid);
				
				NGUITools.SetActive(getobj[i], true);
				getpieceitem[i].enable(pd);
				
			}else{
				NGUITools.SetActive(getobj[i], false);
			}
		}

	}
	
	public void OnClickstartBtn(GameObject btn){
		// Energy is deducted only when DecEnergy returns true; otherwise the charge panel opens.
		if(MenuPlayerprefs.instance.DecEnergy(curlevelinfo.energy)){
			if(islevelfirst == 1){
				Platform.flurryEvent_level(levelnum,0);
				MenuPlayerprefs.instance.SetLevel_first(levelnum);
			}
			Platform.flurryEvent_level(levelnum,1);

			GlobalInf.gamemode = TASKMODE.level;
			GlobalInf.CurrentLevel = levelnum;
			MenuUIController.instance.nextscene();
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);				
			MenuUIController.instance.enable_chargeui((int)CHARGE.ENERGY);
		}

	}

	public void enable(int curlv){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj, true);

		init_ui_info(curlv);
	}

	public void disable (){
		NGUITools.SetActive(uiobj, false);
	}
}
