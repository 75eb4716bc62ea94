//掉落 (a drop of a level or a challenge: piece index and chance in percent)
[System.Serializable]
public class DropItem {
	public int dropid=-1;//index of piecedata (= PieceData.id), -1 = none
	public int gailv;//1..100
}
