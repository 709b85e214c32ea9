// Stand-in for the Android device's Java bridge: no Java runs here. A static field hands back an
// object named after it, and a static call is printed as `Android <class>.<method>(<arguments>)`.
using System;

namespace UnityEngine {
	public static class AndroidJNI {
		public static void AttachCurrentThread () { }
	}

	public class AndroidJavaObject : IDisposable {
		protected readonly string javaName;

		public AndroidJavaObject (string javaName) { this.javaName = javaName; }

		public void Dispose () { }

		public override string ToString () { return javaName; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }

		public T GetStatic<T> (string fieldName) { return (T)(object)new AndroidJavaObject (javaName + "." + fieldName); }

		public void CallStatic (string methodName, params object[] args) {
			Console.WriteLine ("Android " + javaName + "." + methodName + "(" + string.Join (", ", args) + ")");
		}
	}
}
