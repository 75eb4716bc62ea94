// Stand-in for NGUI 3's tweens (UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha):
// once enabled, the value moves linearly from `from` to `to` over `duration` (by Time.deltaTime) and the tween disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float mFactor = 0f;
	int mDirection = 1;

	// NGUI's editor sets from and to to the current value when a tween is added (Reset): a tween whose
	// from and to were left at their defaults keeps the current value, and waits to be played
	protected void Awake()
	{
		if (KeepCurrentIfUnset()) enabled = false;
	}

	protected abstract bool KeepCurrentIfUnset();

	protected void Update()
	{
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
		if ((mDirection > 0 && mFactor >= 1f) || (mDirection < 0 && mFactor <= 0f))
		{
			mFactor = mDirection > 0 ? 1f : 0f;
			OnUpdate(mFactor);
			enabled = false;
			return;
		}
		OnUpdate(mFactor);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mFactor = mDirection < 0 ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override bool KeepCurrentIfUnset()
	{
		if (!(from == Vector3.zero && to == Vector3.zero)) return false;
		from = to = transform.localPosition;
		return true;
	}

	protected override void OnUpdate(float f)
	{
		transform.localPosition = from * (1f - f) + to * f;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override bool KeepCurrentIfUnset()
	{
		if (!(from == Vector3.one && to == Vector3.one)) return false;
		from = to = transform.localScale;
		return true;
	}

	protected override void OnUpdate(float f)
	{
		transform.localScale = from * (1f - f) + to * f;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override bool KeepCurrentIfUnset()
	{
		if (!(from == Vector3.zero && to == Vector3.zero)) return false;
		from = to = transform.localEulerAngles;
		return true;
	}

	protected override void OnUpdate(float f)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - f) + to * f);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override bool KeepCurrentIfUnset()
	{
		if (!(from == 1f && to == 1f)) return false;
		UIWidget w = GetComponent<UIWidget>();
		UIPanel p = GetComponent<UIPanel>();
		from = to = w != null ? w.alpha : (p != null ? p.alpha : 1f);
		return true;
	}

	protected override void OnUpdate(float f)
	{
		float a = from * (1f - f) + to * f;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = a;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
	}
}
