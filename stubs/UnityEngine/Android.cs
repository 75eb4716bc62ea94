// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable)
// together with the few Java classes the game reaches through it: the activity, Toast (prints its text),
// the 4399 billing (payNew answers unpaid and grants nothing) and the SDK's ILBridge (exit quits).
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		protected string className;
		object[] values;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			values = args ?? new object[0];
		}

		public void Call(string methodName, params object[] args) { Java(methodName, args, false); }
		public T Call<T>(string methodName, params object[] args) { return Cast<T>(Java(methodName, args, false)); }
		public void CallStatic(string methodName, params object[] args) { Java(methodName, args, true); }
		public T CallStatic<T>(string methodName, params object[] args) { return Cast<T>(Java(methodName, args, true)); }
		public T GetStatic<T>(string fieldName) { return Cast<T>(Field(fieldName)); }
		/// <summary>
		/// Dispose releases nothing in this stub, unlike Unity, which frees the Java reference.
		/// </summary>
		public void Dispose() { }
		public override string ToString() { return className == "java.lang.String" && values.Length > 0 ? values[0].ToString() : className; }

		static T Cast<T>(object v) { return v is T ? (T)v : default(T); }

		object Field(string name)
		{
			if (name == "currentActivity") return new AndroidJavaObject("android.app.Activity");
			if (name == "LENGTH_SHORT") return 0;
			if (name == "LENGTH_LONG") return 1;
			Debug.Log("[Java] " + className + "." + name + " (no such field here)");
			return null;
		}

		object Java(string method, object[] args, bool isStatic)
		{
			args = args ?? new object[0];
			switch (className + "." + method)
			{
				case "android.app.Activity.getApplicationContext":
					return new AndroidJavaObject("android.content.Context");
				case "android.app.Activity.runOnUiThread":
					// The runnable runs at once on the calling thread, where the real activity
					// posts it to Android's UI thread.
					if (args.Length > 0 && args[0] is AndroidJavaRunnable) ((AndroidJavaRunnable)args[0])();
					return null;
				case "android.widget.Toast.makeText":
					return new AndroidJavaObject("android.widget.Toast", args.Length > 1 ? args[1] : "");
				case "android.widget.Toast.show":
					Debug.Log("[Toast] " + (values.Length > 0 ? values[0] : ""));
					return null;
				case "org.roid.m4399.billing.M4399BillingManager.payNew":
					Debug.Log("[4399] payNew " + (args.Length > 0 ? args[0] : "") + ": not paid");
					return null;
				case "org.roid.sharp.ILBridge.exit":
					Debug.Log("[ILBridge] exit");
					Application.Quit();
					return null;
			}
			// Any other call only logs its name and arguments and returns null, where Unity would
			// call into Java.
			Debug.Log("[Java] " + className + "." + method + "(" + string.Join(", ", Array.ConvertAll(args, a => "" + a)) + ")");
			return null;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
