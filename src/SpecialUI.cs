/*
 * Timed special-offer panel. Show captures the offer's remaining seconds and fills three slots
 * from the ids in idArray. Update counts down on a label and steps back out of the panel when time
 * runs out. GetTimeText also formats MainUI's countdown, and full-screen ad requests fire on Show
 * and on Hide with separate ids.
 */
using UnityEngine;
using System.Collections.Generic;

using yX.Invoke;
using yX.Unity;
using jalriNor.Cs;
using yX.UI;

public class SpecialUI : AbsUI
{
	const string Pref = "TIME LEFT: ";
	
	public List<UISprite> ballList;
	public List<GameObject> coinList;
	
	/// <summary>
	/// Slot i of ballList and coinList matches idArray[i], so both lists need at least three
	/// entries.
	/// </summary>
	public static string[] idArray = new string[] {"paddle_04", "puck_06", "puck_07"};
	public UILabel lbTimer;
	int timer;
	bool showed;
	float elapsed;
	
	void Start ()
	{
	}
		
	public override void Show()
	{

		Adunion4Unity.Instance.ShowFullScreenAd ("12");
		base.Show();

		timer = (int)Singleton<ConfigData>.Instance.GetSpecialLeftTime();
		showed = true;
		elapsed = 0;
		
		for(int i = 0 ; i < idArray.Length; i++)
		{
			Excel.ItemShop item = Singleton<ConfigData>.Instance.GetItemById(idArray[i]);
			// An owned item hides its ball sprite and shows the coin group with the item's price.
			// An unowned item shows its picture instead.
			if(item.got)
			{
				ballList[i].enabled =false;
				coinList[i].SetActiveRecursively(true);
				coinList[i].GetComponentInChildren<UILabel>().text = "" + item.price;
			}
			else
			{
				ballList[i].enabled = true;
				coinList[i].SetActiveRecursively(false);
				ballList[i].spriteName = item.pic_name;
			}
			
		}
   }
	// Update is called once per frame
	void Update () 
	{
		if(showed)
		{
			if(timer - elapsed < 0)
			{
				// Back is called only while this panel is on top, so an expired timer does not
				// close another screen. The check repeats every frame while the time stays
				// expired.
				if(UIManager.Instance.IsPeek(this))
				{
					UIManager.Instance.Back();
				}
			}
			else
			{
				elapsed+=Time.deltaTime;
				lbTimer.text = Pref + GetTimeText(timer-(int)elapsed);
			}
		}
	}
	
	/// <summary>
	/// Formats seconds as HH:MM:SS, padding each part to two digits. For example, 3725 is 1 hour, 2
	/// minutes and 5 seconds, giving "01:02:05". Hours do not wrap, so 100 hours print as "100".
	/// </summary>
	public static string GetTimeText(int timer)
	{
		int second = timer % 60;
		int minute = (timer/60) % 60;
		int hour = timer /3600;
	
		return (hour > 9 ? ""+ hour : "0" + hour)  + ":" + (minute > 9 ? ""+ minute : "0" + minute ) +":" + (second > 9 ? ""+ second : "0" + second );
		
	}
	
	public override bool Hide()
	{
		Adunion4Unity.Instance.ShowFullScreenAd ("13");
		return base.Hide();
	}
	
	private  void OnEnable()
	{
		Debug.Log("+++ SepcialUI.OnEnable()");
	}
}
