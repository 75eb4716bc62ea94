/*
 * Collects fight records through the instance that woke last; GetFightInfo returns a new list each
 * call, so callers may add and sort it freely.
 */
using UnityEngine;
using System.Collections.Generic;

//敌方飞机的战绩登记
public class AIPool : MonoBehaviour {
	public static AIPool instance;

	private List<planefightinfo> fightinfolist = new List<planefightinfo>();

	void Awake () {
		instance = this;
	}

	public void addinfo(planefightinfo info){
		fightinfolist.Add(info);
	}

	//每次返回新的列表 界面会加入玩家并排序
	public List<planefightinfo> GetFightInfo(){
		return new List<planefightinfo>(fightinfolist);
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
