/*
 * Forwards rating and more-games requests to methods of the current Unity activity, called by name
 * through the Java bridge, looking the activity up again on each call.
 */
using UnityEngine;

public class AppHelper
{

	public static void Rate(string packageName)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("rate",packageName);
	}

	public static void MoreGames()
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("moreGames");
	}
}
