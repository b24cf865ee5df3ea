/*
 * Settings panel that shows GameContext preferences on child sprites and a slider. It requests a
 * full-screen ad with a different id on Show and on Hide. Awake finds the child widgets by name,
 * so Show, which refreshes them through UpdateBtns, relies on Awake having run first.
 */
using UnityEngine;

using yX.Invoke;
using yX.Unity;
using jalriNor.Cs;
using yX.UI;

public class SettingUI : AbsUI
{
	UISprite music, sound, vibrate, notfication, playback;

	UISlider particleCursor;

	void Awake () 
	{
		// Children are found by exact name, so these strings must match the names in the panel's
		// hierarchy.
		sound 	 = transform.FindChild("sound_close").gameObject.GetComponent<UISprite>();
		vibrate  = transform.FindChild("vibrate_close").gameObject.GetComponent<UISprite>();
		music 	 = transform.FindChild("music_close").gameObject.GetComponent<UISprite>();
		playback 	 = transform.FindChild("playback_close").gameObject.GetComponent<UISprite>();
		notfication 	 = transform.FindChild("notification_close").gameObject.GetComponent<UISprite>();
		particleCursor 	 = transform.FindChild("Im_Paticle_Curs").gameObject.GetComponent<UISlider>();
	}
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void Show ()
	{
		Adunion4Unity.Instance.ShowFullScreenAd ("14");
		base.Show ();
		UpdateBtns();
	}
	
	internal void UpdateBtns()		
	{
		// Each sprite is enabled exactly when its option is off. For example, soundon false turns
		// the sound_close sprite on.
		sound.enabled 		= !Singleton<GameContext>.Instance.soundon;
		vibrate.enabled 	= !Singleton<GameContext>.Instance.vibrateon;
		music.enabled 		= !Singleton<GameContext>.Instance.musicon;
		notfication.enabled	= !Singleton<GameContext>.Instance.notificationon;
		playback.enabled 	= !Singleton<GameContext>.Instance.playbackon;
		UpdatePartical();
	}
	
	internal void UpdatePartical()
	{
		// The slider value is half the stored partical level, so a level of 2 gives 1.0 and a
		// level of 1 gives 0.5.
		particleCursor.value = Singleton<GameContext>.Instance.partical * 0.5f;
	}

	public override bool Hide()
	{
		Adunion4Unity.Instance.ShowFullScreenAd ("15");
		return base.Hide();
	}
}
