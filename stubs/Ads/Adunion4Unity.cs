// Stand-in for the Adunion ad SDK's Unity bridge (Adunion4Unity): prints each ad request as
// `[ad] <Method> <placeId>`; no ad is ever shown.
using UnityEngine;

public class Adunion4Unity
{
	static Adunion4Unity instance;

	public static Adunion4Unity Instance
	{
		get
		{
			if (instance == null) instance = new Adunion4Unity();
			return instance;
		}
	}

	public void ShowFullScreenAd(string placeId)
	{
		TextPlayer.Out.WriteLine("[ad] ShowFullScreenAd " + placeId);
	}

	public void ShowVideoAd(string placeId)
	{
		TextPlayer.Out.WriteLine("[ad] ShowVideoAd " + placeId);
	}
}
