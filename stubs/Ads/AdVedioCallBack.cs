// Stand-in for the ad SDK's rewarded-video callback holder (AdVedioCallBack): it keeps nothing,
// because no video ad is ever watched to the end here.
using System;

public class AdVedioCallBack
{
	static AdVedioCallBack instance;

	public static AdVedioCallBack Instance
	{
		get
		{
			if (instance == null) instance = new AdVedioCallBack();
			return instance;
		}
	}

	public void SetCallback(Action callback) { }
}
