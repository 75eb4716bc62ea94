// Stand-in for NGUI 3's UISlider, UIScrollBar, UIScrollView and UIAnchor: state, and the slider's change notification.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	// called when the value changes (the scene wires it)
	public System.Action onChange;

	public float value
	{
		get { return mValue; }
		set {
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
			if (onChange != null) onChange();
		}
	}
}

public class UIScrollBar : UISlider
{
}

public class UIScrollView : MonoBehaviour
{
	// the project's own field in its modified NGUI: true while the view is pressed or dragged
	public bool isbepress;

	public void ResetPosition()
	{
	}
}

public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
	public Vector2 relativeOffset = Vector2.zero;
}
