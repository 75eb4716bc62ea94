// Stand-in for NGUI 3's UICamera: only the touch being processed (the host may set it).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	static public MouseOrTouch currentTouch;
}
