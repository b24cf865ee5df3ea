/*
 * Lazily creates one instance that asks the current Unity activity for an Android version number
 * through the Java bridge, and answers version checks by comparing that stored number against
 * fixed limits. If the bridge call fails, the number 7 is stored instead.
 */
using UnityEngine;
using jalriNor.Devs;

public class AndroidManager  {

	public const bool IS_USE_ANDROID = true;

	private static AndroidManager sAndroidManager;

	private int androidVersion = 12;

	/// <summary>
	/// Runs once, on the first Instance access. An exception thrown by any of the three bridge
	/// steps is logged and leaves 7 as the version.
	/// </summary>
	private AndroidManager()  {
		try {

			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			androidVersion = context.Call<int>("getAndroidVersion");

		} catch (System.Exception  e) {
			Logger.E(e);
			androidVersion = 7;
		}
	}

	public static AndroidManager Instance {
		get {
			if(sAndroidManager == null) {

				sAndroidManager = new AndroidManager();

			}
			return sAndroidManager;
		}
	}

	public bool IsHigherThan23() {
		return androidVersion > 13;
	}

	public bool IsHigherThan50() {
		return androidVersion > 21;// Android Lollipop 5.0

	}

	internal bool Is30()
	{
		return androidVersion>= 11 && androidVersion <= 13;
	}

	internal bool isLajiPhone()
	{
		return androidVersion < 9;
		
	}
}
