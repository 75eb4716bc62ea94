// Stand-in for the Unity engine: the player loop (Engine), Time, Application, Resources, coroutines.
// Engine is not a Unity class: the host and the tests drive the game with it (Reset, Frame, Run, Roots).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;
		internal int waitFrame;
		internal double waitUntil = -1;
		internal object waitFor;
	}

	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public static class Application
	{
		internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static int pendingLevel = -1;
		public static int loadedLevel { get; internal set; }

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }
		// the level is loaded at the end of the frame
		public static void LoadLevel(int index) { pendingLevel = index; }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
		internal static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();

		// the prefab is built (in asset mode: no Awake, not in the scene) on its first Load
		public static void Register(string path, Func<GameObject> build) { builders[path] = build; built.Remove(path); }
		public static Object Load(string path)
		{
			GameObject go;
			if (built.TryGetValue(path, out go) && go) return go;
			Func<GameObject> build;
			if (!builders.TryGetValue(path, out build)) return null;
			go = Engine.BuildAsset(build);
			built[path] = go;
			return go;
		}
	}

	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static bool QuitRequested;
		// exceptions thrown by the game's callbacks: written to Debug.Output and kept here, as Unity logs them and goes on
		public static readonly List<string> Errors = new List<string>();

		const double Eps = 1e-4;
		static List<GameObject> scene = new List<GameObject>();
		static List<GameObject> assets = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Invocation> invokes = new List<Invocation>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		static List<KeyValuePair<Object, double>> timedDestroy = new List<KeyValuePair<Object, double>>();
		static int deferAwake;
		static bool assetMode, quitSent;

		class Invocation
		{
			public MonoBehaviour b;
			public string name;
			public double due;
			public float repeat;
			public bool cancelled;
		}

		// ---------------------------------------------------------------- host API
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) if (go.transform.parentT == null) DestroyNow(go);
			foreach (GameObject go in assets.ToArray()) if (go.transform.parentT == null) DestroyNow(go);
			scene.Clear(); assets.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear();
			toDestroy.Clear(); timedDestroy.Clear();
			deferAwake = 0; assetMode = false; quitSent = false; QuitRequested = false;
			Application.scenes.Clear(); Application.pendingLevel = -1; Application.loadedLevel = 0;
			Resources.builders.Clear(); Resources.built.Clear();
			PlayerPrefs.DeleteAll();
			Time.now = 0; Time.timeScale = 1; Time.frameCount = 0;
			Time.deltaTime = FrameTime;
			Input.Clear();
			// Reset restarts Random from the same seed every time, where Unity seeds it
			// differently at each launch.
			Random.seed = 0;
			Errors.Clear();
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Each frame advances game time by a fixed 1/30 s scaled by timeScale, where Unity
			// uses the measured frame time; at timeScale 0 the clock stops, as in Unity.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.BeginFrame();

			// The loop sends only Start, Update, Invoke calls, coroutine steps and LateUpdate,
			// then runs destroys and level loads; FixedUpdate, physics and rendering messages are
			// never sent, unlike Unity.
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.isDestroyed && !b.started) CallStart(b);
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b.live || b.isDestroyed) continue;
				if (!b.started) CallStart(b);
				if (b.live && !b.isDestroyed) Tick(b, false);
			}
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.isDestroyed) Tick(b, true);
			ProcessDestroys();
			if (Application.pendingLevel >= 0)
			{
				int level = Application.pendingLevel;
				Application.pendingLevel = -1;
				LoadNow(level);
			}
			if (QuitRequested) Quit();
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static List<GameObject> Roots()
		{
			return scene.FindAll(g => !g.isDestroyed && g.transform.parentT == null);
		}

		// sends OnApplicationQuit once and sets QuitRequested
		public static void Quit()
		{
			QuitRequested = true;
			if (quitSent) return;
			quitSent = true;
			SendAll("OnApplicationQuit", null);
		}

		// the app gains or loses the focus: OnApplicationFocus(bool) to the active behaviours
		public static void Focus(bool focus) { SendAll("OnApplicationFocus", new object[] { focus }); }

		static void SendAll(string method, object[] args)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.isDestroyed && b.go.activeInHierarchy) Call(b, method, args);
		}

		// ---------------------------------------------------------------- objects
		internal static List<GameObject> Scene() { return scene; }

		internal static void Created(GameObject go)
		{
			if (assetMode) { go.isAsset = true; assets.Add(go); }
			else scene.Add(go);
		}

		internal static Component NewComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.comps.Add(c);
			if (c is MonoBehaviour && !go.isAsset) behaviours.Add((MonoBehaviour)c);
			return c;
		}

		// an asset object put under a scene object becomes part of the scene
		internal static void ToScene(Transform t)
		{
			if (!t.go.isAsset) return;
			t.go.isAsset = false;
			assets.Remove(t.go);
			scene.Add(t.go);
			foreach (Component c in t.go.comps) if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (Transform ch in t.children) ToScene(ch);
		}

		internal static GameObject BuildAsset(Func<GameObject> build)
		{
			bool was = assetMode;
			assetMode = true;
			try { return build(); }
			finally { assetMode = was; }
		}

		// brings the behaviours of go (and its children when hierarchy) in line with their active/enabled state:
		// Awake once when first active, OnEnable/OnDisable on change, coroutines stop when the object goes inactive
		internal static void Refresh(GameObject go, bool hierarchy)
		{
			if (deferAwake > 0 || go.isAsset || go.isDestroyed) return;
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour && !c.isDestroyed) RefreshOne((MonoBehaviour)c);
			if (hierarchy)
				foreach (Transform t in go.transform.children.ToArray()) Refresh(t.go, true);
		}

		static void RefreshOne(MonoBehaviour b)
		{
			if (!b.awoken && b.go.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			bool act = !b.isDestroyed && b.go.activeInHierarchy;
			bool shouldLive = b.awoken && act && b.enabledFlag;
			if (shouldLive && !b.live) { b.live = true; Call(b, "OnEnable", null); }
			else if (!shouldLive && b.live) { b.live = false; Call(b, "OnDisable", null); }
			if (!b.go.activeInHierarchy) StopCoroutines(b, c => true);
		}

		// ---------------------------------------------------------------- Instantiate
		internal static Object Instantiate(Object original, Transform parent)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> srcComps = new List<Component>();
			GameObject copy;
			deferAwake++;
			try
			{
				copy = CopyObject(src, parent, map, srcComps);
				copy.name = src.name + "(Clone)";
				if ((object)parent == null)
				{
					copy.transform.position = src.transform.position;
					copy.transform.rotation = src.transform.rotation;
				}
				foreach (Component c in srcComps) CopyFields(c, (Component)map[c], map);
			}
			finally { deferAwake--; }
			if ((object)parent != null && parent.go.isAsset != copy.isAsset) ToScene(copy.transform);
			Refresh(copy, true);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> srcComps)
		{
			GameObject go = new GameObject(src.name);
			go.selfActive = src.selfActive;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if ((object)parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.isDestroyed) continue;
				map[c] = NewComponent(go, c.GetType());
				srcComps.Add(c);
			}
			foreach (Transform ch in src.transform.children) CopyObject(ch.go, go.transform, map, srcComps);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			// Copies every instance field, private and unmarked ones included, where Unity's
			// Instantiate copies only serialized fields and leaves the rest at their initial
			// values.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			if (src is Behaviour) ((Behaviour)dst).enabledFlag = ((Behaviour)src).enabledFlag;
		}

		// references into the copied hierarchy go to the copies; arrays, lists and the game's [Serializable] classes are copied
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object m;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Delegate)
			{
				Delegate r = null;
				foreach (Delegate d in ((Delegate)v).GetInvocationList())
					r = Delegate.Combine(r, d.Target is Object && map.TryGetValue(d.Target, out m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d);
				return r;
			}
			if (depth > 8) return v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				if (a.Rank == 1 && !t.GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) l.Add(CopyValue(o, map, depth + 1));
				return l;
			}
#pragma warning disable SYSLIB0050
			bool serializable = (t.Attributes & TypeAttributes.Serializable) != 0;
#pragma warning restore SYSLIB0050
			if (serializable && t.Assembly == typeof(Engine).Assembly)
			{
				object c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
				return c;
			}
			// Objects of other classes, dictionaries among them, stay shared between original and
			// copy, where Unity would not carry unserialized values over at all.
			return v;
		}

		// ---------------------------------------------------------------- Destroy
		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0) { timedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + t)); return; }
			if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			for (int i = timedDestroy.Count - 1; i >= 0; i--)
				if (Time.now >= timedDestroy[i].Value - Eps) { Destroy(timedDestroy[i].Key, 0); timedDestroy.RemoveAt(i); }
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject)
			{
				GameObject root = (GameObject)obj;
				List<GameObject> all = new List<GameObject>();
				Hierarchy(root.transform, all);
				foreach (GameObject g in all)
					foreach (Component c in g.comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Call((MonoBehaviour)c, "OnDisable", null); }
				foreach (GameObject g in all)
					foreach (Component c in g.comps.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.isDestroyed) Call((MonoBehaviour)c, "OnDestroy", null);
				if ((object)root.transform.parentT != null) root.transform.parentT.children.Remove(root.transform);
				foreach (GameObject g in all)
				{
					g.isDestroyed = true;
					foreach (Component c in g.comps) Gone(c);
				}
				scene.RemoveAll(g => g.isDestroyed);
				assets.RemoveAll(g => g.isDestroyed);
				behaviours.RemoveAll(b => b.isDestroyed);
			}
			else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else
			{
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.live) { b.live = false; Call(b, "OnDisable", null); }
				if (b != null && b.awoken) Call(b, "OnDestroy", null);
				c.go.comps.Remove(c);
				Gone(c);
				behaviours.Remove(b);
			}
		}

		static void Hierarchy(Transform t, List<GameObject> all)
		{
			all.Add(t.go);
			foreach (Transform c in t.children) Hierarchy(c, all);
		}

		static void Gone(Component c)
		{
			c.isDestroyed = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			b.live = false;
			StopCoroutines(b, x => true);
			CancelInvoke(b, null);
		}

		static void LoadNow(int level)
		{
			Action build;
			if (!Application.scenes.TryGetValue(level, out build))
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (GameObject go in scene.ToArray())
				if (!go.isDestroyed && go.transform.parentT == null) DestroyNow(go);
			toDestroy.Clear();
			timedDestroy.Clear();
			Application.loadedLevel = level;
			deferAwake++;
			try { build(); }
			catch (Exception e) { Report(e, "building level " + level); }
			finally { deferAwake--; }
			foreach (GameObject go in scene.ToArray()) Refresh(go, false);
		}

		// ---------------------------------------------------------------- calls by name
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int args)
		{
			(Type, string, int) key = (type, name, args);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethod) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// calls a message if the behaviour has it; exceptions are reported, not thrown
		static object Call(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = Find(b.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { Report(e.InnerException, b.GetType().Name + "." + name); }
			return null;
		}

		static void Report(Exception e, string where)
		{
			string msg = e.GetType().Name + ": " + e.Message + " (in " + where + ")\n" + e.StackTrace;
			Errors.Add(msg);
			Debug.Output.WriteLine(msg);
		}

		// Update and LateUpdate through delegates made once per behaviour
		static void Tick(MonoBehaviour b, bool late)
		{
			if (!b.ticksReady)
			{
				b.ticksReady = true;
				b.update = Bind(b, "Update");
				b.lateUpdate = Bind(b, "LateUpdate");
			}
			Action f = late ? b.lateUpdate : b.update;
			if (f == null) return;
			try { f(); }
			catch (Exception e) { Report(e, b.GetType().Name + (late ? ".LateUpdate" : ".Update")); }
		}

		static Action Bind(MonoBehaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name, 0);
			if (m == null) return null;
			if (m.ReturnType != typeof(void)) return () => Call(b, name, null);
			return (Action)Delegate.CreateDelegate(typeof(Action), b, m);
		}

		static void CallStart(MonoBehaviour b)
		{
			b.started = true;
			object r = Call(b, "Start", null);
			if (r is IEnumerator && !b.isDestroyed) StartCoroutine(b, (IEnumerator)r);
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name, value == null ? 0 : 1) ?? Find(b.GetType(), name, 1 - (value == null ? 0 : 1));
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			try { return (IEnumerator)m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { Report(e.InnerException, b.GetType().Name + "." + name); }
			return null;
		}

		// ---------------------------------------------------------------- Invoke (by game time)
		internal static void AddInvoke(MonoBehaviour b, string name, float time, float repeat)
		{
			invokes.Add(new Invocation { b = b, name = name, due = Time.now + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour b, string name)
		{
			foreach (Invocation i in invokes)
				if (i.b == (object)b && (name == null || i.name == name)) i.cancelled = true;
			invokes.RemoveAll(i => i.cancelled);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.cancelled || i.b.isDestroyed || Time.now < i.due - Eps) continue;
				if (i.repeat > 0) i.due += i.repeat;
				else i.cancelled = true;
				if (Find(i.b.GetType(), i.name, 0) == null)
					Debug.LogError("Trying to Invoke method: " + i.b.GetType().Name + "." + i.name + " couldn't be called.");
				else Call(i.b, i.name, null);
			}
			invokes.RemoveAll(i => i.cancelled || i.b.isDestroyed);
		}

		// ---------------------------------------------------------------- coroutines (by game time)
		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!b.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = b };
			c.stack.Add(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour b, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)b && !c.done && which(c)) c.done = true;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack[c.stack.Count - 1];
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.RemoveAt(c.stack.Count - 1);
					if (c.stack.Count == 0)
					{
						c.done = true;
						foreach (Coroutine w in coroutines.ToArray())
							if (w.waitFor == c && !w.done) Step(w);
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Add((IEnumerator)y); continue; }
				c.waitFrame = Time.frameCount;
				c.waitUntil = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : -1;
				c.waitFor = y is Coroutine ? y : null;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
			if (Time.frameCount <= c.waitFrame) return false;
			return c.waitUntil < 0 || Time.now >= c.waitUntil - Eps;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}
	}
}
