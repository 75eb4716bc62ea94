/*
 * A weapon upgrade screen for one plane, with five tab buttons mapped to indexes 0 to 4.
 * init_ui_info refreshes every WeaponItem for the plane, greys tab labels beyond the plane's
 * weapon count, then selects tab 0. change_item shows one content object and flag by index and
 * resets that item's scroll.
 */
using System.Diagnostics;
using UnityEngine;

public class UpgradeUI : MonoBehaviour {

	private GameObject uiobj;

	public UIEventListener armourbtn;
	public UIEventListener machinebtn;
	public UIEventListener multiplemissilebtn;
	public UIEventListener longmissilebtn;
	public UIEventListener missilelurebtn;

	public UISprite[]		btnitemflag;
	public UISprite[]		btnsprite;
	public GameObject[]		itemobj;

	public WeaponItem[] weaponitem;

	private int CurPlane;
	public UILabel[] weaponname;

	/// <summary>
	/// -1 means no tab is shown. disable restores this so the next enable does not return early
	/// when selecting tab 0.
	/// </summary>
	private int curitemnum = -1;


	void Start(){
		UnityEngine.Debug.Log("!! UpgradeUI Start ===========");
		armourbtn.onClick = clickarmour;
		machinebtn.onClick = clickmachine;
		multiplemissilebtn.onClick = clickmultiple;
		longmissilebtn.onClick = clicklong;
		missilelurebtn.onClick = clickmissilelure;

		// Sets this label text only when the fixed child path exists under this transform.
		if(transform.Find("scal/infoarea/right/item1_armour/bg/yellowbg/infoarea/right/att1/attname")){
			transform.Find("scal/infoarea/right/item1_armour/bg/yellowbg/infoarea/right/att1/attname").GetComponentInChildren<UILabel>().text = "血量";

		}

	}

	public void init_ui_info(int planeindex){
		for(int i=0;i<weaponitem.Length;i++){
			weaponitem[i].enable(planeindex);
			// Tab i counts as available while i+1 <= weapons; with weapons = 3, tabs 3 and 4 turn
			// grey.
			if(i+1<= MenuDataController.instance.PlaneData[planeindex].weapons){
				btnsprite[i].spriteName  = "QH_biaoQianWeiXuanZhong";
				weaponname[i].color = Color.white;
			}else{
				btnsprite[i].spriteName  = "QH_biaoQianWeiXuanZhongHui";
				weaponname[i].color = Color.gray;
			}
		}
		change_item(0);
	}


	public void clickarmour(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		change_item(0);

	}
	public void clickmachine(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		change_item(1);

	}
	
	public void clickmultiple(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		change_item(2);

	}
	public void clicklong(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		change_item(3);

	}

	public void clickmissilelure(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);		
		change_item(4);
		
	}


	public void change_item(int itemnum){

		// Clicking the tab already shown does nothing, not even a scroll reset.
		if(curitemnum == itemnum){
			return ;
		}
		curitemnum = itemnum;

		// btnitemflag, itemobj and weaponitem are all indexed the same way, by itemnum.
		for(int i=0;i<btnitemflag.Length;i++){
			if(i == itemnum){
				btnitemflag[i].enabled = true;
				NGUITools.SetActive(itemobj[i], true);
			}else{
				btnitemflag[i].enabled = false;
				NGUITools.SetActive(itemobj[i], false);
			}
		}
		weaponitem[itemnum].resetScroll();
	}

	public void enable(int planeindex){
		if(uiobj == null){
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		CurPlane = planeindex;
		init_ui_info(CurPlane);
	}
	
	public void disable (){
		curitemnum = -1;
		NGUITools.SetActive(uiobj, false);
	}

	/// <summary>
	/// Recursively logs each descendant's name with its parent's name, depth first.
	/// </summary>
	private void OnShowChild(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i ++)
		{
			UnityEngine.Debug.Log("!!父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
			OnShowChild(parent.GetChild(i));
		}
	}

	/// <summary>
	/// Logs the parent name, name and text of every active UILabel at or below transform.
	/// </summary>
	private void OnShowText(Transform transform)
	{
		UILabel[] labellist = transform.GetComponentsInChildren<UILabel>();
		for(int i=0; i<labellist.Length; i++)
		{
			UnityEngine.Debug.Log("!!字体父对象的名字是："+labellist[i].transform.parent.name +"字体的名字是："+labellist[i].transform.name + "字体是"+labellist[i].text);
			
		}
	}

}
