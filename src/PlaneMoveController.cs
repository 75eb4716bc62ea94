/*
 * Exposes the player plane's died flag through a static instance, which is cleared when that
 * instance is destroyed.
 */
using UnityEngine;

//玩家飞机的飞行控制 (飞行本身由 stubs/Battle.cs 代替)
public class PlaneMoveController : MonoBehaviour {
	public static PlaneMoveController instance;

	//被击落或游戏结束
	public bool isdied;

	void Awake () {
		instance = this;
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
