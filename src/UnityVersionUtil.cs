using UnityEngine;

/// <summary>
/// Unity 3.5 / 4 兼容 (active state helpers)
/// </summary>
public static class UnityVersionUtil
{
	public static bool IsActive(this GameObject obj)
	{
		// False when any parent is inactive, even if the object itself is active.
		return obj.activeInHierarchy;
	}
	public static void SetActiveRecursive(GameObject obj,bool state)
	{
		obj.SetActiveRecursively(state);
	}
}
