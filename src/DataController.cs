//战斗配表 (the battle scene's config holder; Unity serialized these tables into the scene, here GameData.Load fills them from data/game.json)
using UnityEngine;
using System.Collections.Generic;

public class DataController : MonoBehaviour
{
	public static DataController instance;
	public List<GameLevel> levelinfo;//the level table, the same rows as MenuDataController.levelinfo
	public List<GameLevel> DataLevel { get { return levelinfo; } }
	public List<GameStep> DataStep;//ID = index; a level plays levelinfo[lv].stepid in order
	public List<LevelStar> starinfo;//ID = index
	public List<float> resultratio;//reward factor by rank 0..4
	public List<TDMData> tdmdata;
	public List<DTBData> dtbdata;
	public List<FFAData> ffadata;
	public List<SurData> surdata;
	public List<PieceData> piecedata;
	void Awake () {
		if (instance == null)
		{
			instance = this;
		}
	}
	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}
	//dropid -> piece (the menu's Getdroppiece)
	public PieceData Getpiece(int id)
	{
		foreach(PieceData piece in piecedata){
			if(piece.id==id)
				return piece;
		}
		return null;
	}
}
