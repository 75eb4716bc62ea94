/*
 * Lists daily tasks and scrolls to the first one whose enable(i) returns true. hintenable runs the
 * same check without scrolling and reports whether any item returned true.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


public class DailyUI : MonoBehaviour {
	
	public daily_item[] items;
	public UIScrollBar barbarbar;
	public int showitem;

	public void enable()
	{
		showitem = -1;
		MenuPlayerprefs.instance.readdailytask();
		for(int i = 0;i<items.Length;i++)
		{
			if(items[i].enable(i) && showitem == -1)
			{
				showitem = i;
			}
		}
		StartCoroutine(setbegin());
	}
	
	public bool hintenable()
	{
		bool ishint= false;
		showitem = -1;
		MenuPlayerprefs.instance.readdailytask();
		for(int i = 0;i<items.Length;i++)
		{
			if(items[i].enable(i) && showitem == -1)
			{
				showitem = i;
				ishint = true;
			}
		}
		return ishint;
	}


	IEnumerator setbegin()
	{
		
		for(int i = 0;i<2;i++)
		{
			yield return 0;
		}
		// Waits two frames, then scrolls with (showitem-2)/(items.Length-3); for example, 10 items
		// with showitem 5 give 3/7.
		barbarbar.value = (float)(showitem-2)/(items.Length-3);
	}
}
