// The garage camera on Resources "obj/garage" (missing from the sources). The 3D view is a blank
// placeholder: it keeps whether the free look runs and puts the view back on ResetRotate.
using UnityEngine;

public class JikuCamera : MonoBehaviour {

	public bool isfree = false;

	private Vector3 startpos;
	private Quaternion startrot;

	void Awake(){
		startpos = transform.localPosition;
		startrot = transform.localRotation;
	}

	public void startfun(){
		isfree = true;
	}

	public void ResetRotate(){
		isfree = false;
		transform.localPosition = startpos;
		transform.localRotation = startrot;
	}
}
