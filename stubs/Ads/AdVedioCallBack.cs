// Stand-in for the ad SDK's rewarded-video callback holder (AdVedioCallBack): it keeps the callback
// and never calls it, because no video ad is ever watched to the end here.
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

	Action callback;

	public void SetCallback(Action callback)
	{
		this.callback = callback;
	}
}
