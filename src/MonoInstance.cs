using UnityEngine;

/// <summary>
/// 单例 (the scene's one T; created on a new GameObject when the scene has none)
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	public static T instance
	{
		get{
			if(_instance==null){
				_instance=(T)FindObjectOfType(typeof(T));
				if(_instance==null){
					GameObject obj=new GameObject(typeof(T).Name);
					_instance=obj.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
	void OnDestroy()
	{
		if(_instance==this)
		{
			_instance=null;
		}
	}
}
