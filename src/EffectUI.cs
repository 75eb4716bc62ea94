/*
 * Flies an effect from a given position to a currency or box counter and refreshes that counter on
 * arrival. enable picks the target by type, places moveeffect at the start and restarts the
 * particles. Update then moves it each frame and ends the flight.
 */
using UnityEngine;

public class EffectUI : MonoBehaviour 
{

	public Vector3 startpos;
	public Vector3 endpos;
	public bool	showeffect;
	public Vector3 dir;
	
	/// <summary>
	/// 移动的对象
	/// </summary>
	public Transform moveeffect;
	public ParticleSystem particlesys;
	
	//0 金币  1 钻石  2 体力   3宝箱奖励
	private int type;
	public float speed;
	// Update is called once per frame
	void Update () {
		if(showeffect)
		{
			// Lerp covers a fraction Time.deltaTime*speed of the remaining gap, so the effect
			// slows near the target and stops within 0.02 units.
			moveeffect.position = Vector3.Lerp(moveeffect.position,endpos,Time.deltaTime*speed);
			if(Vector3.Distance(moveeffect.position,endpos) < 0.02f)
			{
				disable();
				showeffect = false;
				// Types 0 to 2 refresh the top bar; type 3 refreshes the reward box.
				if(type < 3)
				{
					MenuUIController.instance.uplineui.refershinfo();
				}
				else
				{
					MenuUIController.instance.rewardui.boxui.refershbox();
				}
			}
		}
	}
	
	public void enable(Vector3 start ,int effecttype)
	{
		// A new request is dropped while another is flying or when quality is below HIGH.
		if( showeffect ||GlobalInf.CurrentQuality < QUALITY.HIGH)       //只有最高才显示特效
		{
			return;
		}
		
		//是什么物体
		type = effecttype;
		
		startpos = start;
		showeffect = true;
		moveeffect.position = start;
		
		particlesys.Clear();
		particlesys.Stop();
		
		UnityVersionUtil .SetActiveRecursive(moveeffect.gameObject,true);
		switch(effecttype)
		{
		case 0:
			endpos = MenuUIController.instance.uplineui.moneybtn.transform.position;
			break;
		case 1:
			endpos = MenuUIController.instance.uplineui.diamondbtn.transform.position;
			break;
		case 2:
			endpos = MenuUIController.instance.uplineui.energybtn.transform.position;
			break;
		case 3:
			endpos = MenuUIController.instance.rewardui.boxui.shownumlabel.transform.position;
			break;
		}
		
		
		dir = endpos - startpos;
		dir = dir.normalized;
		
		particlesys.Play();
	}
	
	public void clear()
	{
		if(showeffect)
		{
			particlesys.Clear();
			particlesys.Stop();
		}
	}
	
	public void disable()
	{
		UnityVersionUtil .SetActiveRecursive(moveeffect.gameObject,false);
	}
}
