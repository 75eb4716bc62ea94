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
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// a destroyed object compares equal to null, as in Unity
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.isDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && isDestroyed); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Instantiate(original, null);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		public static Object Instantiate(Object original, Transform parent) { return Engine.Instantiate(original, parent); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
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
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
		public void SendMessage(string method, object value, SendMessageOptions options) { go.SendMessage(method, value, options); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; if (go != null) Engine.Refresh(go, false); }
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live, ticksReady;
		internal Action update, lateUpdate;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Engine.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Engine.CallForEnumerator(this, methodName, value);
			return e == null ? null : Engine.StartCoroutine(this, e, methodName);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.stack.Count > 0 && c.stack[0] == routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool selfActive = true, isAsset, keep;
		internal bool pendingDestroy;
		Transform trans;
		string goTag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.go = this;
			comps.Add(trans);
			Engine.Created(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return goTag; } set { goTag = value; } }
		public int layer;
		public bool CompareTag(string t) { return goTag == t; }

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
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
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
		public void SetActiveRecursive(bool value) { SetActiveRecursively(value); }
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
		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.isDestroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in comps) if (c.GetType().Name == type && !c.isDestroyed) return c;
			return null;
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
		public Component GetComponentInChildren(Type type)
		{
			List<Component> l = new List<Component>();
			Collect(trans, false, l);
			return l.Find(c => type.IsInstanceOfType(c));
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
		public T GetComponentInParent<T>()
		{
			for (Transform t = trans; (object)t != null; t = t.parentT)
			{
				T c = t.go.GetComponent<T>();
				if (c != null && t.go.activeInHierarchy) return c;
			}
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour && !c.isDestroyed && Engine.CallMessage((MonoBehaviour)c, method, value)) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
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
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Scene().FindAll(g => g.goTag == tag && g.activeInHierarchy).ToArray();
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
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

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
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space space) { Translate(new Vector3(x, y, z), space); }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 e) { Rotate(e, Space.Self); }
		public void Rotate(Vector3 e, Space space)
		{
			Quaternion q = Quaternion.Euler(e);
			if (space == Space.Self) lrot = lrot * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) { lrot = lrot * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 p) { rotation = Quaternion.LookRotation(p - position); }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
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
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
		public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }
		public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }
		public bool IsChildOf(Transform p) { for (Transform t = this; (object)t != null; t = t.parentT) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null, true); }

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
		public Transform FindChild(string path) { return Find(path); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
