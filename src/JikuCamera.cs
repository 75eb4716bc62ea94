// The garage camera on Resources "obj/garage". The 3D view is a blank
// placeholder: it puts the view back on ResetRotate.
using UnityEngine;

public class JikuCamera : MonoBehaviour {

	private Vector3 startpos;
	private Quaternion startrot;

	void Awake(){
		// The starting pose is taken in Awake, before anything can move the camera, so ResetRotate
		// always returns to the prefab's pose.
		startpos = transform.localPosition;
		startrot = transform.localRotation;
	}

	public void startfun(){
	}

	public void ResetRotate(){
		transform.localPosition = startpos;
		transform.localRotation = startrot;
	}
}
