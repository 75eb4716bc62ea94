// Stand-in for the Unity engine: Debug, PlayerPrefs (in memory), Input, attributes,
// and the components that only keep state here (Animation, ParticleSystem, AnimationCurve, colliders).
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
		public static void Log(object message) { Output.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Unity records this as an error entry; here it writes the same plain line to Output as
		/// Log does.
		/// </summary>
		public static void LogError(object message) { Log(message); }
	}

	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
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
		Escape = 27
	}

	public enum TouchPhase { Moved = 1 }

	public struct Touch
	{
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	// keys that the host sets (SetKeyUp) count for the next frame only
	public static class Input
	{
		static HashSet<KeyCode> up = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextUp = new HashSet<KeyCode>();
		/// <summary>
		/// Stays empty and acceleration stays zero, so touchCount is always 0 here; Unity reports
		/// the device's real touches and sensor.
		/// </summary>
		static Touch[] touchList = new Touch[0];
		public static Vector3 acceleration { get; }

		public static void SetKeyUp(KeyCode k) { nextUp.Add(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int i) { return touchList[i]; }

		internal static void BeginFrame()
		{
			up = nextUp;
			nextUp = new HashSet<KeyCode>();
		}
		internal static void EndFrame() { up.Clear(); }
		internal static void Clear()
		{
			EndFrame(); nextUp.Clear();
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class AnimationClip : Object
	{
		public float length = 0.25f;
	}

	public class AnimationState
	{
		public float time;
		public float speed = 1f;
	}

	// Animation keeps its clips' state only
	public class Animation : Behaviour
	{
		public AnimationClip clip = new AnimationClip { name = "PopWinAnimation" };
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return Play(clip != null ? clip.name : "PopWinAnimation"); }
		/// <summary>
		/// Always returns true and plays nothing; Unity returns false when no clip of that name
		/// exists.
		/// </summary>
		public bool Play(string name) { return true; }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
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
		/// <summary>
		/// Unity evaluates curves with each key's tangents; this stub ignores tangents and
		/// interpolates in straight lines.
		/// </summary>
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
}
