// Stand-in for the Unity engine: Debug, PlayerPrefs (in memory), Input, Screen, attributes,
// and the components that only keep state here (Animation, ParticleSystem, AnimationCurve, colliders, Camera).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		// where Debug.Log writes: Console.Out unless the host or a test sets another writer
		public static TextWriter Output = Console.Out;
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Output.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogWarning(object message, Object context) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogError(object message, Object context) { Log(message); }
		public static void LogException(Exception e) { Log(e); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
		// not Unity: every pref as "key=value", sorted by key
		public static string[] All()
		{
			List<string> l = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs)
				l.Add(p.Key + "=" + (p.Value is float ? ((float)p.Value).ToString(CultureInfo.InvariantCulture) : p.Value.ToString()));
			return l.ToArray();
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// keys and touches that the host sets (SetKeyUp, SetKeyDown, SetTouches) count for the next frame only
	public static class Input
	{
		static HashSet<KeyCode> up = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextUp = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0], nextTouches;
		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled = true;

		public static void SetKeyUp(KeyCode k) { nextUp.Add(k); }
		public static void SetKeyDown(KeyCode k) { nextDown.Add(k); }
		public static void SetTouches(params Touch[] touches) { nextTouches = touches; }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKey(KeyCode k) { return down.Contains(k); }
		public static bool GetMouseButton(int b) { return false; }
		public static bool GetMouseButtonDown(int b) { return false; }
		public static bool GetMouseButtonUp(int b) { return false; }
		public static float GetAxis(string name) { return 0; }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int i) { return touchList[i]; }

		internal static void BeginFrame()
		{
			up = nextUp; down = nextDown;
			nextUp = new HashSet<KeyCode>(); nextDown = new HashSet<KeyCode>();
			touchList = nextTouches ?? new Touch[0];
			nextTouches = null;
		}
		internal static void EndFrame() { up.Clear(); down.Clear(); touchList = new Touch[0]; }
		internal static void Clear()
		{
			EndFrame(); nextUp.Clear(); nextDown.Clear(); nextTouches = null;
			acceleration = Vector3.zero; mousePosition = Vector3.zero;
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 0.25f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
	}

	// Animation keeps its clips' state only; a played clip counts as playing for its length (at its speed) of game time
	public class Animation : Behaviour
	{
		public AnimationClip clip = new AnimationClip { name = "PopWinAnimation" };
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;
		float playStart;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name, length = clip != null ? clip.length : 0.25f };
					states[name] = s = new AnimationState { name = name, clip = c };
				}
				return s;
			}
		}
		public bool Play() { return Play(clip != null ? clip.name : "PopWinAnimation"); }
		public bool Play(string name)
		{
			playing = this[name];
			playing.enabled = true;
			playStart = Time.time;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void Stop() { if (playing != null) playing.enabled = false; playing = null; }
		public void Stop(string name) { if (playing != null && playing.name == name) Stop(); }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public void Sample() { }
		public bool isPlaying
		{
			get
			{
				if (playing == null) return false;
				float left = playing.speed >= 0 ? playing.length - playing.time : playing.time;
				return (Time.time - playStart) * Math.Abs(playing.speed) < left;
			}
		}
		public bool IsPlaying(string name) { return isPlaying && playing.name == name; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool playOnAwake = true;
		public bool loop = true;
		public int particleCount { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// linear between the keys, clamped at both ends
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
		public int length { get { return keys.Length; } }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return b.time > a.time ? a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time) : b.value;
				}
			return keys[keys.Length - 1].value;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 1f;
		public float depth;
		public int cullingMask = -1;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}
}
