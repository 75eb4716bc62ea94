// The game's level list of an island (prefab "UI/menuui/LevelUI"): 6 level_item_ui.
using UnityEngine;

public class LevelUI : MonoBehaviour {

	private GameObject uiobj;

	public UILabel titlelabel;
	public level_item_ui[] levelitems;

	private int curisland;

	/// <summary>
	/// Re-reads level progress from PlayerPrefs so stars earned since the last visit show.
	/// </summary>
	public void init_ui_info(){
		MenuPlayerprefs.instance.readAllLevel();
		int curlevel = MenuPlayerprefs.instance.curgamelevel;
		// Dropping the 1000000 unlock flag leaves one star digit per level, lowest digit first:
		// 1000321 gives item 0 one star, item 1 two, item 2 three, the rest none.
		int stars = MenuPlayerprefs.instance.biglevelinfo[curisland] % 1000000;
		titlelabel.text = "岛屿 " + (curisland + 1);

		for(int i = 0; i < levelitems.Length; i++){
			// Item i of island n is level n*6+i, e.g. island 2 item 3 is level 15.
			levelitems[i].levelnum = curisland * 6 + i;
			levelitems[i].battletype = MenuDataController.instance.levelinfo[levelitems[i].levelnum].battletype;
			//上锁时星星会被隐藏，重新显示
			for(int j = 0; j < levelitems[i].starobj.Count; j++){
				NGUITools.SetActive(levelitems[i].starobj[j], true);
			}
			levelitems[i].showUI(stars % 10, curlevel);
			stars = stars / 10;
		}
	}

	public void enable(int island){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		curisland = island;
		init_ui_info();
	}

	public void disable(){
		NGUITools.SetActive(uiobj, false);
	}
}
