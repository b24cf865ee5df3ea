/*
 * Drives the main screen panel. On each Show it sets a more-games marker, a daily-reward marker
 * and a timed special-offer button from the GameContext and ConfigData singletons, and Update then
 * counts the offer down on a label. Show reads the remaining seconds once into timer and resets
 * elapsed, so the countdown is only as current as the last Show. Start and Show both set the
 * bottom buttons' offset from the ad_free flag.
 */
using UnityEngine;

using yX.Invoke;
using yX.Unity;
using jalriNor.Cs;
using yX.UI;

public class MainUI : AbsUI
{
	public GameObject moreGamePoint, dailyPoint;
	public UISprite btDaily;
	public GameObject btSpecial;
	public UILabel lbTimer;
	int timer;
	bool showed;
	float elapsed;
	
	public UIAnchor Bottom_Btns;

	public override void Show()
	{
		base.Show();
		
		moreGamePoint.active = !Singleton<GameContext>.Instance.moregameclicked;
		
		RefreshBtnDaliy();
		
		timer = (int)Singleton<ConfigData>.Instance.GetSpecialLeftTime();
		showed = true;
		elapsed = 0;
		
		RefreshSpecial();
		
		Bottom_Btns.relativeOffset.y = Singleton<GameContext>.Instance.ad_free ? 0.45f : 0.49f;
	}
	void Start()
	{
		Bottom_Btns.relativeOffset.y = Singleton<GameContext>.Instance.ad_free ? 0.45f : 0.49f;
	}

	public void RefreshSpecial()
	{
		btSpecial.SetActiveRecursively(Singleton<ConfigData>.Instance.GetSpecialLeftTime() > 0);
	}
	
	public void RefreshBtnDaliy()
	{
		int day = Singleton<GameContext>.Instance.continuous_log;
		// last_log_time holds epoch seconds as a string. A string shorter than four characters
		// falls back to 0, which means midnight on 1 January 1970.
		long last = Singleton<GameContext>.Instance.last_log_time.Length >= 4 ? System.Int64.Parse(Singleton<GameContext>.Instance.last_log_time) : 0;
		System.DateTime lastt = System.DateTime.Parse("1970-1-1").AddSeconds(last);		
		
		btDaily.enabled = UIManager.ServerTimeGot;
		// The marker shows only when server time is known and lastgotday differs from the day of
		// year of the last log. For example, a last log on day 45 with lastgotday 44 shows it.
		dailyPoint.GetComponent<UISprite>().enabled = btDaily.enabled && Singleton<GameContext>.Instance.lastgotday != lastt.DayOfYear;
	}
	void Awake()
	{
		isShowFeatureView = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if(showed && btSpecial.active)
		{
			// Once elapsed passes the captured seconds, the button is hidden. That makes
			// btSpecial.active false, so this branch stops running.
			if(timer - elapsed < 0)
			{
				btSpecial.SetActiveRecursively(false);
			}
			else
			{
				elapsed+=Time.deltaTime;
				lbTimer.text = SpecialUI.GetTimeText(timer-(int)elapsed);
			}
			
		}
	}
}
