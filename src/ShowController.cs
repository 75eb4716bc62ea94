// The game's 3D plane show on the main screen. The 3D view is a blank
// placeholder: it keeps which plane is shown, one (empty) object per plane.
using UnityEngine;

public class ShowController : MonoBehaviour {

	public static ShowController instance;

	public GameObject[] planes;
	public int curplane = 0;

	private GameObject objshow;

	void Awake(){
		// Only the first instance registers; a later duplicate is never reachable through
		// instance.
		if(instance == null){
			instance = this;
		}
	}

	public void enable(){
		if(objshow == null){ objshow = this.gameObject; }
		NGUITools.SetActive(objshow, true);
		showplane(curplane);
	}

	public void disable(){
		if(objshow == null){ objshow = this.gameObject; }
		NGUITools.SetActive(objshow, false);
	}

	public void showplane(int index){
		curplane = index;
		for(int i = 0; i < planes.Length; i++){
			// Exactly one plane ends up active; an index outside the array hides them all.
			NGUITools.SetActive(planes[i], i == index);
		}
	}

	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
