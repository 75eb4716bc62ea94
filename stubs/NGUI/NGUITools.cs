// Stand-in for NGUI 3's NGUITools: SetActive as NGUI does it.
using UnityEngine;

static public class NGUITools
{
	// Activating turns the object on, and its children too when none of them is on (NGUI's compatibility mode).
	static public void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
		{
			if (t.GetChild(i).gameObject.activeSelf) return;
		}
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}
}
