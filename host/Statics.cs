// The game's static fields back to their first values (the engine resets only its own state), so that
// every test, like every start of the game, begins from a fresh process's statics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

public static class Statics
{
	static List<KeyValuePair<FieldInfo, object>> first;

	public static void Reset()
	{
		if (first == null) {
			first = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(MenuUIController).Assembly.GetTypes()) {
				if (t.ContainsGenericParameters || t.Namespace == "UnityEngine") continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsLiteral) first.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> p in first)
			p.Key.SetValue(null, Copy(p.Value));
	}

	// A deep copy of plain data (arrays, lists, the game's small classes); engine objects are kept as they are.
	static object Copy(object o)
	{
		if (o == null || o is string || o.GetType().IsPrimitive || o.GetType().IsEnum || o is Delegate
				|| o is UnityEngine.Object || o.GetType().Namespace == "System" && !(o is Array)) return o;
		if (o is Array) {
			Array a = (Array)((Array)o).Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i)), i);
			return a;
		}
		if (o is IList && o.GetType().IsGenericType) {
			IList l = (IList)Activator.CreateInstance(o.GetType());
			foreach (object e in (IList)o) l.Add(Copy(e));
			return l;
		}
		if (o.GetType().Namespace != null) return o;
		object c = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			f.SetValue(c, Copy(f.GetValue(o)));
		return c;
	}
}
