/*
 * Refreshes every achievement row from saved data and finds the first one with a claimable tier,
 * either to scroll the list to it or to report that one exists.
 */
using UnityEngine;
using System.Collections;

public class AchievementUI : MonoBehaviour {

	public Achi_item[] items;
	public UIScrollBar barbarbar;
	public int showitem;
	
	public void enable (){
		showitem = -1;
		
		MenuPlayerprefs.instance.readachievement();
		
		for (int i = 0;i < items.Length;i++){
			if (items[i].enable(i) && showitem == -1)
				showitem = i;
		}	
		
		StartCoroutine(setbegin());
	}
	
	public bool hintenable(){
		bool result = false;
		showitem = -1;
		
		MenuPlayerprefs.instance.readachievement();
		
		for (int i = 0;i < items.Length;i++){
			if (items[i].enable(i) && showitem == -1){
				showitem = i;
				result = true;
			}
		}	
		
		return result;
	}
	
	/// <summary>
	/// Waits two frames, then places the bar: showitem 5 of 18 rows gives (5-2)/15 = 0.2.
	/// </summary>
	IEnumerator setbegin(){
		yield return 0;
		yield return 0;
		
		barbarbar.value = ((float)showitem - 2) / (items.Length - 3);
	}
}
