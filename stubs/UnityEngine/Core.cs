// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
// The player loop behind them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		string objName = "";
		int id = ++nextId;
		internal bool isDestroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// a destroyed object compares equal to null, as in Unity
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.isDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && isDestroyed); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		// active scene objects only
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Scene())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.comps) if (type.IsInstanceOfType(c) && !c.isDestroyed) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; if (go != null) Engine.Refresh(go, false); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live, ticksReady;
		internal Action update, lateUpdate;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Engine.CallForEnumerator(this, methodName, value);
			return e == null ? null : Engine.StartCoroutine(this, e);
		}
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool selfActive = true, isAsset;
		Transform trans;

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			comps.Add(trans);
			Engine.Created(this);
		}

		public Transform transform { get { return trans; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = trans; (object)t != null; t = t.parentT)
					if (!t.go.selfActive) return false;
				return !isAsset && !isDestroyed;
			}
		}
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			Engine.Refresh(this, true);
		}
		public void SetActiveRecursively(bool value)
		{
			SetAll(trans, value);
			Engine.Refresh(this, true);
		}
		static void SetAll(Transform t, bool v)
		{
			t.go.selfActive = v;
			foreach (Transform c in t.children.ToArray()) SetAll(c, v);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Engine.NewComponent(this, type);
			Engine.Refresh(this, false);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T && !c.isDestroyed) return (T)(object)c;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> l = new List<T>();
			foreach (Component c in comps) if (c is T && !c.isDestroyed) l.Add((T)(object)c);
			return l.ToArray();
		}
		// depth first, self first; only active objects unless includeInactive
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> l = new List<Component>();
			Collect(trans, includeInactive, l);
			List<T> r = new List<T>();
			foreach (Component c in l) if (c is T) r.Add((T)(object)c);
			return r.ToArray();
		}
		static void Collect(Transform t, bool inactive, List<Component> l)
		{
			if (!inactive && !t.go.activeInHierarchy) return;
			foreach (Component c in t.go.comps) if (!c.isDestroyed) l.Add(c);
			foreach (Transform ch in t.children) Collect(ch, inactive, l);
		}

		// finds an active scene object by name, or by a path "a/b/c" ("/a/b" starts at a root)
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.Scene())
			{
				if (go.name != first || !go.activeInHierarchy || (rooted && go.transform.parent != null)) continue;
				if (slash < 0) return go;
				Transform t = go.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lpos, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { lrot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 lossyScale { get { return parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lrot * Vector3.Scale(lscale, p) + lpos;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = (parentT == null ? p : parentT.InverseTransformPoint(p)) - lpos;
			v = Quaternion.Inverse(lrot) * v;
			return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
		public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; (object)t != null; t = t.parentT) if (t == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (go.isAsset && p != null && !p.go.isAsset) Engine.ToScene(this);
			Engine.Refresh(go, true);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// child by name, or by a path "a/b/c"; inactive children too
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		/// <summary>
		/// Enumerates a copy of the children, so children added or removed during a foreach do not
		/// change it; Unity's enumerator reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
