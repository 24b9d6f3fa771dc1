// Stand-in for Unity's Android bridge (the Android device): reports a settable API level and logs static calls.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		protected AndroidJavaObject (string className)
		{
			this.className = className;
		}

		public void CallStatic (string methodName, params object[] args)
		{
			Debug.Log ("AndroidJavaClass " + className + "." + methodName + "(" + string.Join (", ", args) + ")");
		}

		public FieldType GetStatic<FieldType> (string fieldName)
		{
			if (fieldName == "SDK_INT" && typeof (FieldType) == typeof (int))
				return (FieldType)(object)AndroidJavaClass.sdkInt;
			return default (FieldType);
		}

		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public static int sdkInt = 23;

		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
