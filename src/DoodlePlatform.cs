using UnityEngine;

/// <summary>
/// Calls the current Unity activity for ads, the feature view, purchases, the server time and
/// vibration. The activity answers a purchase or the time later through the "UnityHandler" object.
/// </summary>
public class DoodlePlatform
{
	private static AndroidJavaObject Activity()
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return up.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public static void InitVibrator()
	{
		Activity().Call("initVibrator");
	}

	/// <summary>
	/// Vibrates only while vibration is switched on in the settings.
	/// </summary>
	public static void Vibrator()
	{
		if (GameContext.Instance.vibrateon)
		{
			Activity().Call("vibrator");
		}
	}

	public static void ShowFeatureview()
	{
		Activity().Call("showFeatureview");
	}

	public static void HideFeatureview()
	{
		Activity().Call("hideFeatureview");
	}

	public static void ShowAds()
	{
		Activity().Call("showAds");
	}

	public static void HideAds()
	{
		Activity().Call("hideAds");
	}

	public static void HideExitAds()
	{
		Activity().Call("hideExitAds");
	}

	public static bool IsFullScreenShowing()
	{
		return Activity().Call<bool>("isFullScreenShowing");
	}

	public static bool IsFullScreenSmallIsShowing()
	{
		return Activity().Call<bool>("isFullScreenSmallIsShowing");
	}

	public static bool IsFullScreenSmallIsReady()
	{
		return Activity().Call<bool>("isFullScreenSmallIsReady");
	}

	/// <summary>
	/// Product ids 0..5 are the coin packs and 6 is the special offer.
	/// </summary>
	public static void Purchase(int id)
	{
		Activity().Call("purchase", id);
	}

	public static void GetTime()
	{
		Activity().Call("getTime");
	}
}
