/*
 * Shows a popup describing one challenge mode (ids 6 to 9): its title, its rule text and up to
 * three reward pieces. enable fills the labels and piece slots, then plays the pop animation
 * forward. OnClickcloseBtn plays the same clip backward and schedules disable for when the clip
 * ends. disable then returns the menu state and hides the popup. The isshow flag ties these
 * together so that only one close runs per opening.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Chall_infoUI : MonoBehaviour {		
	public UIEventListener 	closebtn;
	public Animation		scaleanima;
	
	public UILabel name_label;
	public UILabel info_label;
	
	public Piece_item[] pieceitem;
	public GameObject[] pieceobj;
	
	private GameObject objui;

	/// <summary>
	/// Replaced with the list from MenuDataController on every enable call.
	/// </summary>
	private	List<PieceData> getpiecelist =new List<PieceData>();
	
	/// <summary>
	/// Indexed by challenge id minus 6, so the four entries belong to ids 6, 7, 8 and 9 in that
	/// order.
	/// </summary>
	private	string[] infocontent=new String[]{"1.敌人有20发子弹。\n 2。你能坚持多久就坚持多久。\n 3。你可以得到钻石，很多经验，甚至是棋子。",
			"1.这是团队竞争模式。\n 2。和你的队友一起战斗。\n 3。你可以得到钻石，很多经验，甚至是棋子。",
			"1.你的目标是敌人的建筑物。\n 2。摧毁敌人的建筑，保护你的。\n 3。你有5分钟。\n 4。你可以得到钻石，很多经验，甚至是棋子。",
			"1.所有的飞机都是敌人!\n 2。你还有5分钟的时间。\n 3。你可以得到钻石，很多经验，甚至是棋子。"};
	/// <summary>
	/// Set by enable and cleared on the first close click, so repeated clicks during the reverse
	/// animation schedule disable only once.
	/// </summary>
	private bool isshow;
	// Use this for initialization
	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}

	public void enable(int challindex)
	{
		if(objui==null)
		{
			objui =gameObject;
		}
		
		UnityVersionUtil.SetActiveRecursive(objui, true);
		
		// Time 0 and speed 1 restart the clip forward from its start, even if the last run played
		// it backward.
		scaleanima["PopWinAnimation"].time=0;
		scaleanima["PopWinAnimation"].speed=1;
		scaleanima.Play();


		switch(challindex)
		{
		case 6:
			name_label.text ="生存";
			break;
		case 7:
			name_label.text ="团队";
			break;
		case 8:
			name_label.text ="保护基地";
			break;
		case 9:
			name_label.text ="所有的";
			break;
		}
		// For example, challindex 8 reads infocontent[2].
		info_label.text=	infocontent[challindex-6];

		
		getpiecelist=MenuDataController.instance.GetChallgePiece(challindex);
		// There are three fixed slots. With two pieces, slots 0 and 1 are filled and shown and
		// slot 2 is hidden; pieces beyond the third are ignored.
		for (int i=0; i<3; i++) {
			if(i < getpiecelist.Count)
			{
				pieceitem[i].enable(getpiecelist[i],1);
				NGUITools.SetActive(pieceobj[i], true);
			}
			else
			{
				NGUITools.SetActive(pieceobj[i], false);
			}

		}
		isshow=true;
	}
	
	public void OnClickcloseBtn(GameObject btn)
	{
		if (!isshow)
			return;
		
		isshow=false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		
		// Starting at the clip's end with speed -1 plays the pop backward, and the Invoke delay of
		// one clip length hides the popup just as the shrink finishes.
		scaleanima["PopWinAnimation"].time=scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed=-1;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);

	}
	public void disable()
	{	
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		UnityVersionUtil.SetActiveRecursive(objui, false);
	}
	
}
