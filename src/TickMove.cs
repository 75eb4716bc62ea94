/*
 * Rotates a gauge needle from a value and shows only the ticks within 30 degrees of it; isspeed
 * picks the scale, direction and tick layout.
 */
using UnityEngine;

public class TickMove : MonoBehaviour {

	public Transform m_transform;
	public UISprite[] ticks;
	
	public float rotationZ;
	public float maxval;
	
	public bool isspeed;
	
	void Start () {
		m_transform = transform;
	}
	

	public void scrollmove(float val){
		if(val < 0) { return; }

		if(isspeed){
			
			// Speed mode: val equal to 8 times maxval turns the needle 50 degrees. Tick i sits at
			// -20+10i degrees, so at 0 degrees ticks 0 to 4 are shown.
			rotationZ = val/8/maxval*50;
			m_transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotationZ));

			for(int i = 0;i < ticks.Length;i ++){
				if(Mathf.Abs(rotationZ - (-20 + 10*i)) < 30){
					ticks[i].enabled = true;
				}else{
					ticks[i].enabled = false;
				}
			}

		}else{

            // In the other mode, the rotation runs the opposite way and four times faster: val
            // equal to 2 times maxval gives -50 degrees. Tick i sits at -80+10i degrees.
            rotationZ = -val / 2 / maxval * 50;
			m_transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, rotationZ));

			for(int i = 0;i < ticks.Length;i ++){

				if(Mathf.Abs(rotationZ - (-80 + 10*i)) < 30){
					ticks[i].enabled = true;
				}else{
					ticks[i].enabled = false;
				}
			}
		}
	}
}
