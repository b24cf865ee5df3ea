using UnityEngine;

namespace jalriNor.Unity
{
	/// <summary>
	/// Component singleton. Instance is the live T of the scene; when there is none, a
	/// GameObject named after T is made with a T on it and kept across scene loads.
	/// </summary>
	public class SingletonScript<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T sInstance;

		public static T Instance {
			get {
				if (sInstance == null) {
					sInstance = FindObjectOfType<T> ();
				}
				if (sInstance == null) {
					GameObject go = new GameObject (typeof(T).Name);
					DontDestroyOnLoad (go);
					sInstance = go.AddComponent<T> ();
				}
				return sInstance;
			}
		}
	}
}
