/*
 * Moves a menu ship forward along its local x axis toward the next waypoint, turning it gradually.
 * The index advances once the ship is within 10 units and stops after the last waypoint. Tapping
 * the ship opens a hint.
 */
using UnityEngine;

public class UIship : MonoBehaviour {
	public Transform m_transform;
	public Vector3[] waypos;
	public int curwayindex ;
	private Vector3 dir;

	public UIEventListener shipbtn;

	void Start(){
		m_transform = this.transform;
		if(shipbtn != null){
			shipbtn.onClick = onclickme;
		}
	}

	void Update(){
		if(curwayindex == waypos.Length){
			return ;
		}
		m_transform.Translate((0.01f * Time.deltaTime),0,0,Space.Self);
		dir = waypos[curwayindex] - m_transform.transform.localPosition;
		if(dir.magnitude < 10){
			curwayindex ++;
		}else{
			m_transform.right = Vector3.Lerp(m_transform.right, dir, 0.005f * Time.deltaTime);
		}

	}

	public void onclickme(GameObject btn){
		MenuUIController.instance.enable_hitinfoui(hitinfoid.ship_click);
	}
}
