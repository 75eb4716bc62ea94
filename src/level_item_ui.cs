/*
 * Shows one level button in the level-select menu as unlocked or locked and routes its click.
 * showUI unlocks levels up to curlevel, giving them a coloured battle-type icon and starnum lit
 * stars; later levels get the grey icon, hidden stars and the lock mark. The click handler relies
 * on the islock value that showUI sets: a locked click plays a hint sound and shows the level-lock
 * message, while an unlocked click opens the start panel for levelnum.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
public class level_item_ui : MonoBehaviour {
	public int levelnum=0;
	public int battletype=0;
	public UIEventListener levelbtn;
	public UISprite battleflag;
	public UISprite lockflag;
	public List<GameObject> starobj; 
	public List<UISprite> startrueflag;
	private bool islock=false;
	public bool runflag=false;
	public UILabel namelabel;
	void Start () {
		levelbtn.onClick +=OnClicklevelBtn;
	}

	public void showUI(int starnum,int curlevel){
		// With curlevel 5, level 5 is unlocked and level 6 is locked.
		if(levelnum<=curlevel){
			islock=false;
			// battletype 1, 2 or 3 picks the icon; any other value leaves spriteName unchanged.
			switch(battletype){
				case 1:
					battleflag.spriteName="ZY_biaoZhiFeiJi";
					break;
				case 2:
					battleflag.spriteName="ZY_biaoZhiJianZhu";
					break;
				case 3:
					battleflag.spriteName="ZY_biaoZhiZhanJian";
					break;
			}
			// The first starnum star sprites are enabled: starnum 2 with three stars lights the
			// first two, and any starnum at or above the count lights all of them.
			for(int i=0;i<startrueflag.Count;i++){
				if(i<starnum){
					startrueflag[i].enabled=true;
				}else{
					startrueflag[i].enabled=false;
				}
			}
			lockflag.enabled=false;
		}else{
			Debug.Log("!! 解开小关卡");
			islock=true;
			switch(battletype){
				case 1:
					battleflag.spriteName="ZY_biaoZhiFeiJiHui";
					break;
				case 2:
					battleflag.spriteName="ZY_biaoZhiJianZhuHui";
					break;
				case 3:
					battleflag.spriteName="ZY_biaoZhiZhanJianHui";
					break;
			}
			// Locked levels deactivate the whole star objects rather than just disabling the lit
			// sprites.
			for(int i=0;i<starobj.Count;i++){
				NGUITools.SetActive(starobj[i],false);
			}
			lockflag.enabled=true;
		}


	}

	public void OnClicklevelBtn(GameObject btn){
		if(islock){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0);	
			MenuUIController.instance.enable_hitinfoui(hitinfoid.levellock,null);
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);	
			MenuUIController.instance.enable_startui(levelnum);
		}

	}
}
