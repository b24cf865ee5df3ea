// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): UnityPlayer's
// "currentActivity" is a stand-in activity that prints every call as `[activity] method(args)`.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject("activity");
			return default(FieldType);
		}

		/// <summary>getTime answers one frame later with the real clock's Unix seconds, sent to "UnityHandler".</summary>
		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
			if (methodName != "getTime") return;
			Engine.later.Add(new System.Collections.Generic.KeyValuePair<int, Action>(Engine.frameCount + 1, () =>
			{
				GameObject handler = GameObject.Find("UnityHandler");
				long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				if (handler != null) handler.SendMessage("GetServerTime", now.ToString(CultureInfo.InvariantCulture));
			}));
		}

		/// <summary>getAndroidVersion answers 23 (or env HOCKEY_ANDROID_VERSION); is... queries false; others the default.</summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Print(methodName, args);
			int version;
			if (methodName == "getAndroidVersion" && typeof(ReturnType) == typeof(int))
				return (ReturnType)(object)(int.TryParse(Environment.GetEnvironmentVariable("HOCKEY_ANDROID_VERSION"), out version) ? version : 23);
			return default(ReturnType);
		}

		static void Print(string methodName, object[] args)
		{
			var parts = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < parts.Length; i++) parts[i] = Convert.ToString(args[i], CultureInfo.InvariantCulture);
			Engine.Print("[activity] " + methodName + "(" + string.Join(", ", parts) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
