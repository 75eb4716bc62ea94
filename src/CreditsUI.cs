/*
 * Shows a credits panel. Start wires the close button and writes fixed texts into labels found by
 * child path, skipping any path that is missing. enable activates the panel and sets isshow.
 * disable is reached through the close button after a click sound; it returns the menu state and
 * reopens the options UI. OnShowChild and OnShowText log the child hierarchy and label texts.
 */
using UnityEngine;

public class CreditsUI : MonoBehaviour {
	private GameObject uiobj;
	public UIEventListener	closebtn;
	
	
	private bool isshow;
	
	// Use this for initialization
	void Start () {
		
		Debug.Log ("!! CreditsUI Start ======");
		
		closebtn.onClick = OnClickcloseBtn;
		
		
		if(transform.Find ("Panel/widgetscal/dibg/title/name"))
		{
			transform.Find ("Panel/widgetscal/dibg/title/name").GetComponentInChildren<UILabel>().text = "看板";
		}
		
		if(transform.Find ("Panel/widgetscal/label1"))
		{
			transform.Find ("Panel/widgetscal/label1").GetComponentInChildren<UILabel>().text = "制片人经理:林晓";
		}
		
		if(transform.Find ("Panel/widgetscal/label2"))
		{
			transform.Find ("Panel/widgetscal/label2").GetComponentInChildren<UILabel>().text = "工程师:王明";
		}
		
		if(transform.Find ("Panel/widgetscal/label3"))
		{
			transform.Find ("Panel/widgetscal/label3").GetComponentInChildren<UILabel>().text = "";
		}
		
		if(transform.Find ("Panel/widgetscal/label4"))
		{
			transform.Find ("Panel/widgetscal/label4").GetComponentInChildren<UILabel>().text = "";
		}
	}
	
	public void enable()
	{
		if(uiobj == null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		
		isshow = true ;
	}
	
	public void disable()
	{
		// isshow stops a second close from repeating the back navigation and reopening the options
		// UI.
		if(isshow == false)
			return;
		
		isshow = false ;
		
		NGUITools.SetActive(uiobj,false);
		
		MenuBackController.instance.BackMenuUIstate();
		
		MenuUIController.instance.enable_optionui();
	}
	
	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		disable();
	}
	/// <summary>
	/// Recurses depth-first, logging each parent and child name pair.
	/// </summary>
	void OnShowChild(Transform parent)
	{
		for(int i = 0;i<parent.childCount;i++)
		{
			Debug.Log ("!!父对象的名字是"+parent.name+"子对象的名字是"+parent.GetChild(i).name);
			
			OnShowChild(parent.GetChild(i));
		}
	}
	
	void OnShowText(Transform transform)
	{
		UILabel[] listlabels= transform.GetComponentsInChildren<UILabel>();
		for(int i = 0;i<listlabels.Length;i++)
		{
			Debug.Log ("!!字体父对象的名字是：" + listlabels[i].transform.parent.name + "字体的名字是：" + listlabels[i].transform.name + "字体是" + listlabels[i].text);
		}
	}
}
