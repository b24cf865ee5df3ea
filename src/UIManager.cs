/*
 * Drives the main menu scene through a stack of AbsUI panels. Start collects the panels and
 * subscribes to button and native events, and one second later AfterHideLoading hides every panel
 * and pushes the main panel, plus the level or difficulty panel when returning from a game. PushUI
 * hides the current top before showing the new one. Back pops to the panel underneath, or opens
 * the exit panel when only the main panel is left. Button names are dispatched in OnHandleAction,
 * and every registered coin label is rewritten whenever the coin value changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.UI;
using jalriNor.Unity;
using jalriNor.Devs;
using Random = UnityEngine.Random;

public class UIManager : MonoBehaviour
{
	/// <summary>
	/// Set before coming back to this scene and read once in AfterHideLoading, which then resets
	/// both flags.
	/// </summary>
	public static bool BackFromLevel = false;
	public static bool BackFromPlay = false;
	public static bool IsAdShowed = false;
	public static UIManager Instance;
	public GameObject pnTop;
	public GameObject pnLoading;
	private MainUI pnMain;
	private DifficultyLevelUI pnDifficulty;
	private ExitUI pnExit;
	private SettingUI pnSetting;
	private ShopUI pnShop;
	private SkinUI pnSkin;

	private RateUI pnRate;
	private DailyUI pnDaily;
	private LevelUI pnLevel;
	private SpecialUI pnSpecial;

	/// <summary>
	/// The bottom entry is the main panel pushed in AfterHideLoading, so Back treats a single
	/// remaining entry as the main screen.
	/// </summary>
	private Stack<AbsUI> uistack;

	public static bool ServerTimeGot = false;

	/// <summary>
	/// Static, so it survives scene reloads. It stays false until the first AfterHideLoading
	/// finishes, and it gates the launch ad in Start and the popups in CheckPopUp.
	/// </summary>
	private static bool FirstInited = false;

	/// <summary>
	/// Set the first time the special-offer check passes, so that check runs at most once while the
	/// static lives.
	/// </summary>
	private static bool specialShowed = false;

	/// <summary>
	/// Indexed by the AI level in LoadNormalGame for logging; the level buttons produce indices 0
	/// to 4.
	/// </summary>
	private String[] clssicTypes = new string[]
		{
			"Rookie", "Easy", "Medium", "Hard", "Insane","",""
		};

	public void GotServerTime()
	{
		pnMain.RefreshBtnDaliy();
	}

	/// <summary>
	/// The label list is created here because AddCoinLabel and RefreshCoin need it. first_run_time
	/// is written only when it holds fewer than 4 characters.
	/// </summary>
	void Awake()
	{
		Instance = this;
		listCoinLabel = new List<UILabel>();
		uistack = new Stack<AbsUI>();
		GameContext.Instance.RegisterKvListener<int>(GameContext.COINS, OnCoinsChanged);

		if (GameContext.Instance.first_run_time.Length < 4)
		{
			GameContext.Instance.first_run_time = (ConfigData.Instance.GetNowSecond()).ToString();
		}
	}

	/// <summary>
	/// Called by name through Invoke one second after Start, so renaming it breaks the call. Every
	/// AbsUI child is deactivated first, so only pushed panels are visible. CheckPopUp runs before
	/// FirstInited turns true, so on the first load it returns at once.
	/// </summary>
	private void AfterHideLoading()
	{
		AbsUI[] uIarray = base.GetComponentsInChildren<AbsUI>();
		for (int i = 0; i < uIarray.Length; i++)
		{
			uIarray[i].gameObject.SetActiveRecursively(false);
		}
		PushUI(pnMain);
		if (BackFromLevel)
		{
			PushUI(pnLevel);
		}
		// When both flags are set, the difficulty panel ends up above the level panel, which sits
		// above the main panel.
		if (BackFromPlay && AbsGame.builder.levelId == 1)
		{
			PushUI(pnDifficulty);
		}
		BackFromLevel = BackFromPlay = false;
		RefreshCoin();
		pnLoading.SetActiveRecursively(false);
		CheckPopUp();
		FirstInited = true;
	}

	/// <summary>
	/// last_log_time holds seconds since 1970. For example, 86400 becomes 2 January 1970, day of
	/// year 2, and the daily panel opens when that day differs from lastgotday. The length check
	/// skips empty or short values before long.Parse.
	/// </summary>
	private void CheckPopUp()
	{
		if (!FirstInited)
			return;

		if (GameContext.Instance.last_log_time.Length > 5)
		{
			long last_login_time = long.Parse(GameContext.Instance.last_log_time);
			DateTime last_login_date_time = DateTime.Parse("1970-1-1").AddSeconds(last_login_time);
			int last_login_day_of_year = last_login_date_time.DayOfYear;
			if (last_login_day_of_year != GameContext.Instance.lastgotday)
			{
				PushUI(pnDaily);
			}
		}

		// The offer is skipped while the daily or rate panel is on top. specialShowed is set even
		// when no offer time is left, so it is not checked again.
		if (!IsPeek(pnDaily) && !IsPeek(pnRate) && !specialShowed && GameContext.Instance.max_pass_level > 5)
		{
			specialShowed = true;
			if (ConfigData.Instance.GetSpecialLeftTime() > 0)
			{
				PushUI(pnSpecial);
				FlurryLogger.Instance.LimitedOffer_Open();
			}
		}
	}

	/// <summary>
	/// Waits four frames, one per yielded value, before showing the level panel.
	/// </summary>
	IEnumerator DelayRepo()
	{
		yield return 1;
		yield return 1;
		yield return 1;
		yield return 1;

		pnLevel.Show();
	}

	/// <summary>
	/// The handlers added here are removed in OnDestroy. Every branch below ends with the top
	/// overlay deactivated; only the first load requests the launch ads.
	/// </summary>
	void Start()
	{

		pnLoading.SetActiveRecursively(true);
		pnMain = base.GetComponentInChildren<MainUI>();
		pnDifficulty = base.GetComponentInChildren<DifficultyLevelUI>();
		pnExit = base.GetComponentInChildren<ExitUI>();
		pnSetting = base.GetComponentInChildren<SettingUI>();
		pnShop = base.GetComponentInChildren<ShopUI>();
		pnSkin = base.GetComponentInChildren<SkinUI>();
		pnRate = base.GetComponentInChildren<RateUI>();
		pnDaily = base.GetComponentInChildren<DailyUI>();
		pnLevel = base.GetComponentInChildren<LevelUI>();
		pnSpecial = base.GetComponentInChildren<SpecialUI>();

		UIActionHandler.Instance.onHandleAction += OnHandleAction;
		UnityHandler.Instance.onHandle += OnHandle;
		base.Invoke("AfterHideLoading", 1f);
		if (!FirstInited)
		{
			Adunion4Unity.Instance.ShowFullScreenAd("11");
			if (DoodlePlatform.IsFullScreenSmallIsReady())
			{
				pnTop.SetActiveRecursively(false);
				DoodlePlatform.ShowAds();
			}
			else
			{
				pnTop.SetActiveRecursively(false);
			}
		}
		else
		{
			pnTop.SetActiveRecursively(false);
		}
		SoundManager.Instance.PlayMusic("m_theme");
	}

	public void AddCoinLabel(UILabel lb)
	{
		listCoinLabel.Add(lb);
	}

	/// <summary>
	/// On a full-screen close, the exit panel hides its ad, and the daily panel, if on top, calls
	/// ShowGotAgain.
	/// </summary>
	public void OnHandle(UnityHandler.Message message)
	{
		switch (message)
		{
			case UnityHandler.Message.onFullScreenClosed:
				pnTop.SetActiveRecursively(false);
				if (IsPeek(pnExit))
				{
					pnExit.HideAd();
				}


				if (IsPeek(pnDaily))
				{
					pnDaily.ShowGotAgain();
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Matches on the event name. The button sound plays unless a case clears playAudio: Back plays
	/// its own sound, the coin purchase plays the coin sound, and daily cells and unknown names
	/// stay silent. The method returns true for every name.
	/// </summary>
	public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{
		bool playAudio = true;
		string name = uiEvent.name;
		switch (name)
		{
			case "MainBtn_0":
				PushUI(pnDifficulty);
				Adunion4Unity.Instance.ShowFullScreenAd("21");
				break;
			case "MainBtn_4":
				LoadNormalGame(-1, 2);
				break;
			case "MainBtn_1":
				PushUI(pnLevel);
				Adunion4Unity.Instance.ShowFullScreenAd("22");
				break;
			case "MainBtn_2":
				PushUI(pnSkin);
				break;
			case "MainBtn_3":
				GameContext.Instance.moregameclicked = true;
				AppHelper.MoreGames();
				break;
			case "Btn_0_Setting":
				PushUI(pnSetting);
				break;
			case "Btn_1_Special":
				PushUI(pnSpecial);
				FlurryLogger.Instance.LimitedOffer_Open();
				break;
			case "Btn_2_Daily":
				PushUI(pnDaily);
				break;
			case "Btn_4_Shop":
				PushUI(pnShop);
				Adunion4Unity.Instance.ShowFullScreenAd("18");
				break;
			case "LevelBtn_0":
			case "LevelBtn_1":
			case "LevelBtn_2":
			case "LevelBtn_3":
			case "LevelBtn_4":
				int difficulty_level = GameContext.Instance.difficulty_level;
				// "LevelBtn_3" splits into "LevelBtn" and "3", giving AI level 3, which loads only
				// if it is not above the unlocked difficulty_level; otherwise the difficulty
				// dialog opens.
				int aiLevel = Int32.Parse(uiEvent.name.Split('_')[1]);
				if (aiLevel <= difficulty_level)
				{
					LoadNormalGame(aiLevel, 1);
				}
				else
				{
					pnDifficulty.ShowDialog();
				}

				break;
			case "Btn_0_Back":
				Back();
				playAudio = false;
				break;
			case "Btn_1_Sound":
				GameContext.Instance.soundon = !GameContext.Instance.soundon;
				pnSetting.UpdateBtns();
				break;
			case "Btn_2_Vibrate":
				GameContext.Instance.vibrateon = !GameContext.Instance.vibrateon;
				pnSetting.UpdateBtns();
				break;
			case "Btn_3_Music":
				GameContext.Instance.musicon = !GameContext.Instance.musicon;
				if (GameContext.Instance.musicon)
				{
					SoundManager.Instance.PlayMusic("m_theme");
				}
				else
				{
					SoundManager.Instance.StopAllMusic();
				}
				pnSetting.UpdateBtns();
				break;
			case "Btn_4_Notif":
				GameContext.Instance.notificationon = !GameContext.Instance.notificationon;
				pnSetting.UpdateBtns();
				break;
			case "Btn_5_PlayBack":
				GameContext.Instance.playbackon = !GameContext.Instance.playbackon;
				pnSetting.UpdateBtns();
				break;

			//partical
			case "Im_Paticle_full":
				GameContext.Instance.partical = 2;
				pnSetting.UpdatePartical();
				break;
			case "Im_Paticle_normal":
				GameContext.Instance.partical = 1;
				pnSetting.UpdatePartical();
				break;
			case "Im_Paticle_low":
				GameContext.Instance.partical = 0;
				pnSetting.UpdatePartical();
				break;
			//shop up
			case "Coint_BUY_0":
			case "Coint_BUY_1":
			case "Coint_BUY_2":
			case "Coint_BUY_3":
			case "Coint_BUY_4":
			case "Coint_BUY_5":
				// "Coint_BUY_2" splits into three parts, and the third part, 2, is the purchase
				// index.
				DoodlePlatform.Purchase(Int32.Parse(uiEvent.name.Split('_')[2]));
				SoundManager.Instance.PlayEffect("fx_getcoin", false);
				playAudio = false;
				break;
			case "Btn_Special_Buy":
				DoodlePlatform.Purchase(DoodleListener.Special_Index);
				break;
			case "Btn_Rate":
				Back();
				AppHelper.Rate("com.example.hockey");
				break;
			case "Btn_BuyCoin":
				ShowShop("ShopButton");
				break;
			case "Daliy_0":
			case "Daliy_1":
			case "Daliy_2":
			case "Daliy_3":
			case "Daliy_4":
			case "Daliy_5":
			case "Daliy_6":
				playAudio = false;
				break;
			case "Btn_Level_Intro":
				pnLevel.ShowDialog();
				break;
			case "Exit_yes":
				Application.Quit();
				break;
			default:
				playAudio = false;
				break;
		}

		// Checked after the switch because these names fall into the default case, which cleared
		// playAudio. With max_pass_level 4, Level_Cell_6 returns without loading or sound, while
		// Level_Cell_5 loads.
		if (uiEvent.name.StartsWith("Level_Cell_"))
		{
			playAudio = true;
			int id = int.Parse(uiEvent.name.Split('_')[2]);
			if (id > GameContext.Instance.max_pass_level + 1)
			{
				return true;
			}
			LoadLevelGame(id);
		}

		if (playAudio)
		{
			SoundManager.Instance.PlayEffect("fx_button", false);
		}
		return true;
	}

	void Update()
	{

		// Unity reports the Android back button as Escape, so both go through Back.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Back();
		}



	}

	/// <summary>
	/// Pushing the main panel leaves the current top visible; any other panel hides the current top
	/// first. The feature view follows the new top's isShowFeatureView flag.
	/// </summary>
	public void PushUI(AbsUI ui)
	{
		if (ui is MainUI)
		{
		}
		else if (uistack.Count > 0)
		{
			uistack.Peek().Hide();
		}
		uistack.Push(ui);
		ui.Show();
		if (ui.isShowFeatureView)
		{
			DoodlePlatform.ShowFeatureview();
		}
		else
		{
			DoodlePlatform.HideFeatureview();
		}

	}

	/// <summary>
	/// While a full-screen ad shows over any panel but the exit panel, this only closes the ad and
	/// the top overlay and leaves the stack alone. The top panel's Hide can refuse by returning
	/// false, and then nothing is popped. With one entry left, the exit panel is pushed, so a
	/// second Back pops it again.
	/// </summary>
	public void Back()
	{
		SoundManager.Instance.PlayEffect("fx_button_back", false);

		if (DoodlePlatform.IsFullScreenShowing() || DoodlePlatform.IsFullScreenSmallIsShowing())
		{
			if (pnExit.IsShowing())
			{
				DoodlePlatform.HideExitAds();
			}
			else
			{
				DoodlePlatform.HideAds();
				pnTop.SetActiveRecursively(false);
				return;
			}
		}

		if (uistack.Count == 0)
		{
			return;
		}


		if (uistack.Count > 1)
		{
			AbsUI peek = uistack.Peek();
			if (peek.Hide())
			{
				uistack.Pop();
				// The panel under the popped one was hidden by PushUI, so it is shown again here.
				if (!uistack.Peek().IsShowing())
				{
					uistack.Peek().Show();
				}

				if (uistack.Peek().isShowFeatureView)
				{
					DoodlePlatform.ShowFeatureview();
				}
				else
				{
					DoodlePlatform.HideFeatureview();
				}
			}
			else
			{
				return;
			}

		}
		else
		{
			PushUI(pnExit);
		}

	}


	/// <summary>
	/// A negative aiLevel, as MainBtn_4 sends with -1, is logged as a two-player game and then
	/// treated as 0. Otherwise aiLevel indexes clssicTypes and must stay within its 7 entries. The
	/// static builder is set before Loading.Load starts the game scene.
	/// </summary>
	public void LoadNormalGame(int aiLevel, int playerCount)
	{
		if (aiLevel < 0)
		{
			//两人游戏！和classic map 冲突了
			FlurryLogger.Instance.TwoPlay();
			aiLevel = 0;
		}
		else
		{
			//记录 玩classic map
			FlurryLogger.Instance.Classic_Play(clssicTypes[aiLevel]);
		}

		AbsGame.builder = new AbsGame.GameBuilder(false, aiLevel, playerCount);
		Loading.Load(Loading.GOTO_GAME);
	}


	/// <summary>
	/// The log reads levelId from the new builder, so the builder must be assigned first.
	/// </summary>
	public void LoadLevelGame(int id)
	{
		AbsGame.builder = new AbsGame.GameBuilder(true, 0, id);
		Loading.Load(Loading.GOTO_LEVEL);
		//记录玩 level 模式
		FlurryLogger.Instance.Challenge_Play(AbsGame.builder.levelId);
	}

	/// <summary>
	/// Detaches from the handlers reached through static instances, so they stop calling into this
	/// destroyed component.
	/// </summary>
	public void OnDestroy()
	{
		UIActionHandler.Instance.onHandleAction -= OnHandleAction;
		UnityHandler.Instance.onHandle -= OnHandle;
		GameContext.Instance.UnregisterKvListener<int>(GameContext.COINS, OnCoinsChanged);
	}

	private void OnCoinsChanged(string key, int oldValue, int newValue, object[] message)
	{
		RefreshCoin();
	}

	/// <summary>
	/// Used after a purchase; refreshes the coin labels and the main panel's special button.
	/// </summary>
	internal void RefreshBuy()
	{
		RefreshCoin();
		pnMain.RefreshSpecial();
	}

	internal void ShowShop(string p)
	{
		PushUI(pnShop);
	}

	/// <summary>
	/// Filled through AddCoinLabel; RefreshCoin writes the current coin count into each label.
	/// </summary>
	List<UILabel> listCoinLabel;
	internal void RefreshCoin()
	{
		foreach (var lb in listCoinLabel)
		{
			lb.text = "" + GameContext.Instance.coins;
		}
	}

	/// <summary>
	/// Closes the special panel through Back only when it is the top panel.
	/// </summary>
	internal void SpecialBuyed()
	{
		if (IsPeek(pnSpecial))
		{
			Back();
		}
	}

	public void CheckSpecial()
	{

	}

	/// <summary>
	/// False on an empty stack; compares by reference with the top panel.
	/// </summary>
	internal bool IsPeek(AbsUI ui)
	{
		return uistack.Count > 0 && uistack.Peek() == ui;
	}
}
