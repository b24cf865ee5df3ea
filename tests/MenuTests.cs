/*
 * MenuTests run the player through Play with scripts of TextPlayer commands separated by "; ".
 * They cut the printed output into looks and read back the prefs file and the shop database.
 * MenuInProcessTests run the engine inside the test process, reset the menu's statics and load the
 * Loading scene themselves. This lets them send native callbacks, move the ball and set stars and
 * levels directly, then read state off live components. Both classes fail on any "[error]" line in
 * the output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using jalriNor.Cs;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>The main menu played through the start, one test per feature.</summary>
public class MenuTests
{
	/// <summary>A Play whose data starts with these PlayerPrefs ("i key 1", "s key text").</summary>
	static Play Seeded(params string[] prefs)
	{
		// Each entry is "type key value" with spaces turned into tabs, so "i coins 2000" becomes
		// "i\tcoins\t2000". Because every space is replaced, a text value cannot contain one.
		var play = new Play();
		Directory.CreateDirectory(play.Data);
		File.WriteAllLines(Path.Combine(play.Data, "prefs.txt"), prefs.Select(p => p.Replace(' ', '\t')));
		return play;
	}

	static string Run(Play play, string script, params string[] env)
	{
		// Dropping \r lets every assertion split and match on \n alone.
		string output = play.Run(script, env).Replace("\r", "");
		Assert.DoesNotContain("[error]", output);
		return output;
	}

	/// <summary>Each `look` of the output as one text.</summary>
	static List<string> Looks(string output)
	{
		// current collects the lines Play.Shown accepts. A "panels:" line closes the look and sets
		// current to null, so the puck, Player_ and paddle lines that follow are added to that
		// same look. Any other line resets current to "", which drops a partial block. A shown
		// line that arrives while current is null starts a new block, since null plus a string is
		// the string.
		var looks = new List<string>();
		string current = "";
		foreach (string line in output.Split('\n'))
		{
			if (Play.Shown(line)) current += line + "\n";
			else if (line.StartsWith("panels:")) { looks.Add(current + line + "\n"); current = null; }
			else if (current == null && Regex.IsMatch(line, "^(puck:|Player_|paddle )")) looks[looks.Count - 1] += line + "\n";
			else current = "";
		}
		return looks;
	}

	internal static void Shows(string look, params string[] parts) { foreach (string part in parts) Assert.Contains(part, look); }

	/// <summary>
	/// Counts output lines equal to the whole given text, not lines that contain it.
	/// </summary>
	static int Count(string output, string line) { return output.Split('\n').Count(l => l == line); }

	/// <summary>
	/// Gives the got column of the ItemShop row for the id, as stored, for example "True".
	/// </summary>
	static string Owned(Play play, string id)
	{
		using (var db = new SqliteConnection("Data Source=" + Path.Combine(play.Data, "test.db")))
		{
			db.Open();
			var command = new SqliteCommand("SELECT got FROM ItemShop WHERE id = $id", db);
			command.Parameters.AddWithValue("$id", id);
			return (string)command.ExecuteScalar();
		}
	}

	/// <summary>
	/// Counts seconds from 1970-1-1 on the local clock, because the parsed date carries no time
	/// zone.
	/// </summary>
	static long Now() { return (long)DateTime.Now.Subtract(DateTime.Parse("1970-1-1")).TotalSeconds; }

	/// <summary>
	/// Starts the first difficulty level, waits 2 s for it to load, pauses, quits and waits 3 s for
	/// the menu. The trailing "; " lets more commands be appended.
	/// </summary>
	const string Match = "click LevelBtn_0; wait 2; click Btn_Pause; click Btn_5_Quit; wait 3; ";

	[Fact]
	public void StartShowsLoadingThenMainWithCoinLabel()
	{
		var play = new Play();
		// The first look comes before any wait and shows the loading screen. After 6 s the main
		// menu shows 0 coins, and after the daily button it shows 1000.
		List<string> looks = Looks(Run(play, "look; wait 6; look; click Btn_2_Daily; look"));
		Assert.Equal("sprite Loading/Background: bg_loading\nslider Loading/Bar: 0.00\npanels:\n", looks[0]);
		Assert.Contains("CoinGroup/Lb_Coin: 0\n", looks[1]);
		Assert.EndsWith("panels: pnMain\n", looks[1]);
		Assert.Contains("CoinGroup/Lb_Coin: 1000\n", looks[2]);
		long firstRun = long.Parse(play.Pref("first_run_time"));
		Assert.InRange(firstRun, Now() - 60, Now());
		// As if the first run had been 100 s ago: the next start keeps that time.
		string prefs = Path.Combine(play.Data, "prefs.txt");
		// Moves the stored first run 100 s back, and the next start must keep that value rather
		// than write a new one.
		File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("first_run_time\t" + firstRun, "first_run_time\t" + (firstRun - 100)));
		Assert.Contains("CoinGroup/Lb_Coin: 1000\n", Looks(Run(play, "wait 6; look"))[0]);
		Assert.Equal((firstRun - 100).ToString(), play.Pref("first_run_time"));
	}

	[Fact]
	public void MenuButtonsPushPanelsAndBackPopsThem()
	{
		string output = Run(new Play(), "wait 6; click MainBtn_0; look; key Escape; click MainBtn_1; look; click Btn_0_Back; "
			+ "click MainBtn_2; look; key Escape; click Btn_0_Setting; look; click Btn_0_Back; click Btn_1_Special; look; key Escape; "
			+ "click Btn_2_Daily; look; click Btn_0_Back; click Btn_4_Shop; look; key Escape; click Btn_BuyCoin; look; key Escape; "
			+ "click MainBtn_0; click LevelBtn_1; look; key Escape; look; click Btn_0_Back; look; key Escape; look; click Exit_yes; look");
		// The script has thirteen look commands but gives twelve looks, because the last one comes
		// after Exit_yes and the quit, and nothing more is printed. Two looks give pnShop, one
		// from Btn_4_Shop and one from Btn_BuyCoin.
		Assert.Equal(new[] { "pnDifficulty", "pnLevel", "pnSkin", "pnSetting", "pnSpecial", "pnDaily", "pnShop", "pnShop",
			"pnDifficulty, pnUnlockDialog", "pnDifficulty", "pnMain", "pnExit" },
			Looks(output).Select(l => l.Split('\n').First(x => x.StartsWith("panels: ")).Substring(8)));
		Assert.Equal(1, Count(output, "[quit]"));
	}

	[Fact]
	public void DifficultiesShowLocksAndLoadGlow()
	{
		// LevelBtn_3 is locked and opens the unlock dialog, while LevelBtn_0 shows the loading
		// screen and then, 2 s later, a match with Player_up at z 8.40.
		List<string> looks = Looks(Run(new Play(), "wait 6; click MainBtn_0; click LevelBtn_3; look; key Escape; click LevelBtn_0; look; wait 2; look"));
		Shows(looks[0], "LevelBtn_0: level_0\n", "LevelBtn_1: level_12\n", "LevelBtn_4: level_42\n", "Lb_Unlock: Pass the \"Rookie\" to unlock this level\n");
		Assert.Equal("sprite Loading/Background: bg_loading\nslider Loading/Bar: 0.00\npanels:\n", looks[1]);
		Assert.Contains("Player_up: 0.00 0.00 8.40", looks[2]);
		Assert.DoesNotContain("Lb_AllScore", looks[2]);
	}

	[Fact] // scrolling and colours: MenuInProcessTests
	public void LevelListLocksLaterCellsAndLoadsTest()
	{
		List<string> looks = Looks(Run(new Play(), "wait 6; click MainBtn_1; look; click Level_Cell_01; look; click Btn_Level_Intro; look; "
			+ "key Escape; look; click Level_Cell_00; wait 2; look"));
		// The level list shows 54 cells. Clicking the locked Level_Cell_01 changes nothing in the
		// look, and Level_Cell_00 loads a match.
		Assert.Equal(54, looks[0].Split('\n').Count(l => l.StartsWith("sprite UI Root/pnLevel/Scroll/CellGroup/Level_Cell_")));
		Assert.Equal(looks[0], looks[1]);
		Assert.EndsWith("panels: pnLevel, pnIntroDialog\n", looks[2]);
		Assert.EndsWith("panels: pnLevel\n", looks[3]);
		Assert.Contains("paddle Scene_01_handle_v10(Clone)", looks[4]);
	}

	[Fact]
	public void SkinsSelectPreviewAndBuyForTheNextMatch()
	{
		// With 2000 coins, paddle_12 only previews, and its buy button opens the coin shop
		// (pnShop). Buying puck_01 leaves 500, and the selected paddle stays paddle_11.
		Play play = Seeded("i coins 2000");
		List<string> looks = Looks(Run(play, "wait 6; click MainBtn_2; click Btn_3_Paddle_1; click paddle_11; click paddle_12; look; "
			+ "click BuyItem_paddle_12; look; key Escape; click Btn_4_Puck_1; click BuyItem_puck_01; look; "
			+ "click Btn_2_Map_1; click map_03; key Escape; click MainBtn_1; click Level_Cell_00; wait 2; look"));
		Shows(looks[0], "PaddleTable/paddle_10: btn_paddle1\n", "PaddleTable/paddle_11/Selected: selected\n", "PaddleTable/paddle_12: btn_paddle5\n");
		Assert.EndsWith("panels: pnShop\n", looks[1]);
		Shows(looks[2], "CoinGroup/Lb_Coin: 500\n", "PuckTable/puck_01/Selected: selected\n");
		Assert.DoesNotContain("BuyItem_puck_01", looks[2]);
		Assert.Contains("paddle Scene_01_handle_v7(Clone)", looks[3]);
		Assert.Equal("True", Owned(play, "puck_01"));
		Assert.Equal(new[] { "500", "map_03", "paddle_11", "puck_01" },
			new[] { "coins", "current_map", "current_paddle", "current_puck" }.Select(play.Pref));
	}

	[Fact] // the store's callback: MenuInProcessTests
	public void CoinShopListsPacksAndAsksTheStore()
	{
		// Buying a pack only asks the store for purchase(2). No coins arrive without the store's
		// callback, so the label stays at 0.
		string output = Run(new Play(), "wait 6; click Btn_4_Shop; click Coint_BUY_2; wait 2; look");
		Shows(Looks(output)[0], "BUY_0/Lb_Num: 5000\n", "BUY_0/Lb_Price: $ 1.99\n", "BUY_5/Lb_Num: 350000\n", "BUY_5/Lb_Price: $ 99.99\n", "CoinGroup/Lb_Coin: 0\n");
		Assert.Equal(1, Count(output, "[activity] purchase(2)"));
	}

	[Fact] // the countdown on the button and the panel, the store asked, hidden when it runs out
	public void SpecialOfferCountsDownAndHides()
	{
		// The first run is set one day less 40 s ago, so the offer has about 40 s left, which
		// matches timers of 00:00:00 to 00:00:49.
		Play play = Seeded("s first_run_time " + (Now() - 24 * 3600 + 40));
		string output = Run(play, "wait 6; look; click Btn_1_Special; look; click Btn_Special_Buy; wait 41; look; wait 41; look");
		List<string> looks = Looks(output);
		Assert.Matches(@"pnMain/Btn_1_Special/Lb_Timer: 00:00:[0-4]\d\n", looks[0]);
		Assert.Matches(@"pnSpecial/Lb_Timer: TIME LEFT: 00:00:[0-4]\d\n", looks[1]);
		Assert.Contains("pnSpecial/Item_0: Scene_01_handle_v4\n", looks[1]);
		Assert.Equal(1, Count(output, "[activity] purchase(6)"));
		Assert.EndsWith("panels: pnMain\n", looks[2]);
		Assert.DoesNotContain("Btn_1_Special", looks[3]);
		// Pressing buy only asks the store, so the coins stay at 0.
		Assert.Equal("0", play.Pref("coins"));
	}

	[Fact] // back from a match once per run, past level 6, not over the daily panel
	public void SpecialOfferPopsUpOnceAfterAMatch()
	{
		// The daily panel is opened and closed first so that it cannot cover the offer. The offer
		// appears after the first match only, and only when max_pass_level is 6 rather than 5.
		const string start = "wait 6; click Btn_2_Daily; key Escape; click MainBtn_0; ";
		List<string> looks = Looks(Run(Seeded("i max_pass_level 6"), start + Match + "look; key Escape; " + Match + "look"));
		Assert.EndsWith("panels: pnSpecial\n", looks[0]);
		Assert.EndsWith("panels: pnDifficulty\n", looks[1]);
		Assert.EndsWith("panels: pnDifficulty\n", Looks(Run(Seeded("i max_pass_level 5"), start + Match + "look"))[0]);
	}

	[Fact]
	public void DailyRewardOncePerDayAndStreakGrowsNextDay()
	{
		var play = new Play();
		// The first look shows the daily button's red point. The daily panel opens by itself after
		// the match with today's cell and 1000 coins, and clicking the daily button again grants
		// nothing more.
		List<string> looks = Looks(Run(play, "wait 6; look; click MainBtn_0; " + Match + "look; key Escape; key Escape; click Btn_2_Daily; look"));
		Assert.Contains("pnMain/Btn_2_Daily: Btn_2_Daily\nsprite UI Root/pnMain/Btn_2_Daily/DailyPoint: red_point\n", looks[0]);
		Shows(looks[1], "Daliy_0: day_today\n", "CoinGroup/Lb_Coin: 1000\n", "panels: pnDaily\n");
		Assert.Contains("CoinGroup/Lb_Coin: 1000\n", looks[2]);
		Assert.Equal("1", play.Pref("continuous_log"));

		// As if that run had been a day earlier: the login time and the day of the grant move back.
		long last = long.Parse(play.Pref("last_log_time")) - 86400;
		DateTime day = DateTime.Parse("1970-1-1").AddSeconds(last);
		var back = new Dictionary<string, object> { { "last_log_time", last }, { "lastgotday", day.DayOfYear }, { "lastgotyear", day.Year } };
		string prefs = Path.Combine(play.Data, "prefs.txt");
		File.WriteAllLines(prefs, File.ReadAllLines(prefs).Select(l => l.Split('\t')).Select(p => back.ContainsKey(p[1]) ? p[0] + "\t" + p[1] + "\t" + back[p[1]] : string.Join("\t", p)));
		looks = Looks(Run(play, "wait 6; click Btn_2_Daily; look; key Escape; click MainBtn_2; click Btn_3_Paddle_1; look"));
		// On the second day the streak is 2, day 0 shows as taken and day 1 grants paddle_01,
		// which the shop then lists as owned.
		Shows(looks[0], "Daliy_0: day_yi\n", "Daliy_1: day_today\n", "Daliy_1/OtherCoin: Scene_01_handle_v1\n", "CoinGroup/Lb_Coin: 1000\n");
		Assert.Equal("2", play.Pref("continuous_log"));
		Assert.Equal("True", Owned(play, "paddle_01"));
		Assert.Contains("PaddleTable/paddle_01: btn_paddle1\n", looks[1]);   // the shop shows it owned
		Assert.DoesNotContain("BuyItem_paddle_01", looks[1]);
	}

	[Fact]
	public void SettingsFlipAndSurviveARestart()
	{
		var play = new Play();
		// Music is turned off and on, then Sound, Vibrate, Music, Notif and PlayBack are turned
		// off, and the particle setting is set to low. The theme plays twice, once at the start
		// and once when music is switched back on.
		string output = Run(play, "wait 6; click Btn_0_Setting; look; click Btn_3_Music; click Btn_3_Music; click Btn_1_Sound; "
			+ "click Btn_2_Vibrate; click Btn_3_Music; click Btn_4_Notif; click Btn_5_PlayBack; click Im_Paticle_low; look");
		string[] closed = { "sound_close", "vibrate_close", "music_close", "playback_close", "notification_close" };
		const string slider = "slider UI Root/pnSetting/Im_Paticle_Curs: ";
		Assert.DoesNotContain("closed", Looks(output)[0]);
		Assert.Contains(slider + "1.00\n", Looks(output)[0]);
		Assert.All(closed, c => Assert.Contains("pnSetting/" + c + ": closed\n", Looks(output)[1]));
		Assert.Contains(slider + "0.00\n", Looks(output)[1]);
		Assert.Equal(2, Count(output, "♪ m_theme"));
		Assert.All(new[] { "soundon", "vibrateon", "musicon", "notificationon", "playbackon", "partical" }, k => Assert.Equal("0", play.Pref(k)));

		// After a restart, all five stay off and the slider stays at 0. The theme plays only when
		// music is switched on, and the normal particle setting moves the slider to 0.50.
		output = Run(play, "wait 6; click Btn_0_Setting; look; click Btn_3_Music; click Im_Paticle_normal; look");
		Assert.All(closed, c => Assert.Contains("pnSetting/" + c + ": closed\n", Looks(output)[0]));
		Assert.Contains(slider + "0.00\n", Looks(output)[0]);
		Assert.Contains(slider + "0.50\n", Looks(output)[1]);
		Assert.Equal(1, Count(output, "♪ m_theme")); // when switched on, not at the start
		Assert.Equal("1", play.Pref("partical"));
	}

	[Fact]
	public void AnalyticsEventsPrintWithTheirParameters()
	{
		// Opening the special offer and starting the Rookie level each print an analytics line,
		// the second with its parameter.
		string output = Run(new Play(), "wait 6; click Btn_1_Special; key Escape; click MainBtn_0; click LevelBtn_0; wait 1");
		Shows(output, "\n[analytics] LimitedOffer_Open\n", "\n[analytics] Classic_Play {level=Rookie}\n");
	}
}

/// <summary>What only a test can send (native callbacks, a shot into the player's goal) or set (stars), read off the engine.</summary>
[Collection("InProcess")]
public class MenuInProcessTests : IDisposable
{
	readonly string oldData = Environment.GetEnvironmentVariable("HOCKEY_DATA");
	readonly StringWriter output = new StringWriter();

	public MenuInProcessTests()
	{
		Environment.SetEnvironmentVariable("HOCKEY_DATA", Path.Combine(Path.GetTempPath(), "hockey-menu-" + Guid.NewGuid().ToString("N")));
		TextPlayer.Reset();
		// Reset keeps registrations, and Program.Register is called after it.
		Program.Register();
		TextPlayer.Out = output;
		// The menu's statics as when the program starts.
		foreach (string name in new[] { "FirstInited", "specialShowed", "BackFromLevel", "BackFromPlay", "ServerTimeGot" })
		{
			// These statics outlive a test in the same process, so each one is set back to false
			// through reflection.
			typeof(UIManager).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, false);
		}
		// Does what TextPlayer.Run does at the start, but opens the Loading scene in GOTO_MAIN
		// mode and waits 6 s for the menu.
		Loading.type = Loading.GOTO_MAIN;
		Application.LoadLevelAsync("Loading");
		TextPlayer.Frame();
		Do("wait 6");
	}

	public void Dispose()
	{
		TextPlayer.Reset();
		TextPlayer.Out = null;
		Environment.SetEnvironmentVariable("HOCKEY_DATA", oldData);
	}

	static void Do(string script)
	{
		// Splits on "; " just as the scripts of MenuTests are written.
		foreach (string command in script.Split("; ")) TextPlayer.Command(command);
	}

	string Look()
	{
		// Clearing first makes the result only this look, but it also drops everything printed
		// earlier. Output checks therefore have to come before the next Look.
		output.GetStringBuilder().Clear();
		TextPlayer.Command("look");
		return output.ToString().Replace("\r", "");
	}

	/// <summary>
	/// The path is relative to the UIManager object and can reach inactive children.
	/// </summary>
	static T Find<T>(string path) { return UIManager.Instance.transform.FindChild(path).GetComponent<T>(); }

	/// <summary>
	/// Delivers a message to the active UnityHandler object, as a platform callback would.
	/// </summary>
	static void Native(string method, string value) { GameObject.Find("UnityHandler").SendMessage(method, value); }

	[Fact] // stars, locked colour, scroll to the last passed level, drag and swipe limits
	public void LevelListShowsStarsLocksAndScrolls()
	{
		// Stars are set only while the list is built and are reset afterwards, because ConfigData
		// is shared by every test in the process. With max_pass_level 8, cell 09 is white and cell
		// 10 is drawn at half alpha.
		List<jalriNor.Excel.LevelConfig> levels = ConfigData.Instance.GetLevelList();
		levels[0].stars = 3;
		levels[1].stars = 1;
		GameContext.Instance.max_pass_level = 8;
		Do("click MainBtn_1; wait 1");
		levels[0].stars = levels[1].stars = 0; // as seeded: ConfigData is one per process
		string look = Look();
		MenuTests.Shows(look, "Level_Cell_00/Star_2: star\n", "Level_Cell_01/Star_0: star\n");
		Assert.DoesNotContain("Level_Cell_01/Star_1", look);
		Assert.Equal(Color.white, Find<UISprite>("pnLevel/Scroll/CellGroup/Level_Cell_09").color);
		Assert.Equal(0.5f, Find<UISprite>("pnLevel/Scroll/CellGroup/Level_Cell_10").color.a);
		// The scroll starts at 110 × 8 / 3 ≈ 293.33.
		Assert.Equal(110f * 8 / 3, Find<UIScrollView>("pnLevel/Scroll").transform.localPosition.y, 3);

		UIAnchor cells = Find<UIAnchor>("pnLevel/Scroll/CellGroup");
		Do("touch down 240 400; drag 240 880; drag 240 1280; drag 240 1680; drag 240 2080");
		Assert.Equal(1.1f, cells.relativeOffset.y, 3); // 0.6, then half speed, then stopped past 1.0
		Do("touch up 240 2080; wait 4");
		Assert.Equal(0.5f, cells.relativeOffset.y, 2); // eases back to the top
		Do("touch down 240 400; drag 240 0; touch up 240 0; swipe down 5000; wait 3");
		Assert.Equal(-1.24f, cells.relativeOffset.y, 2); // momentum until it falls to 0.001
		Do("swipe down 100000; wait 6");
		Assert.Equal(-4.15f, cells.relativeOffset.y, 2); // eases back to the bottom
	}

	[Fact] // the store's success callback for coin packs and the special offer
	public void PurchaseCallbacksCreditPacksAndTheOffer()
	{
		// Pack 0 credits 5000 without ad_free, and pack 2 brings the total to 35000 and sets
		// ad_free.
		Do("click Btn_4_Shop; click Coint_BUY_0");
		Native("PurchaseSuccess", "0");
		Assert.Contains("CoinGroup/Lb_Coin: 5000\n", Look());
		Assert.False(GameContext.Instance.ad_free);
		Native("PurchaseSuccess", "2");
		Assert.Contains("CoinGroup/Lb_Coin: 35000\n", Look());
		Assert.True(GameContext.Instance.ad_free);

		// The offer's callback closes the panel, hides its button and grants every item in
		// SpecialUI.idArray.
		Do("key Escape; click Btn_1_Special; click Btn_Special_Buy");
		Native("PurchaseSuccess", "6");
		Do("wait 1");
		string look = Look();
		Assert.EndsWith("panels: pnMain\n", look);
		Assert.DoesNotContain("Btn_1_Special", look);
		Assert.All(SpecialUI.idArray, id => Assert.True(ConfigData.Instance.HasItem(id)));
		int coins = GameContext.Instance.coins;
		// A second offer callback still credits 8000 + 5000 + 5000 coins, even though the items
		// are already owned.
		Native("PurchaseSuccess", "6");
		Assert.Equal(coins + 8000 + 5000 + 5000, GameContext.Instance.coins);
	}

	[Fact] // more games, and the rate prompt after the first lost match; the menu shown again keeps one coin listener
	public void MoreGamesAndRateAskTheActivity()
	{
		// Read before the menu is shown again, this count must match at the end, so showing the
		// menu again adds no second coin listener.
		int coinListeners = GameContext.Instance.GetListeners<int>("coins").Count;
		Do("click MainBtn_3; click Btn_0_Setting; key Escape");
		Assert.Contains("[activity] moreGames()", output.ToString());
		Assert.True(GameContext.Instance.moregameclicked);
		Assert.DoesNotContain("MoreGamePoint", Look());   // the menu shown again has no red point
		Do("click MainBtn_0; click LevelBtn_0; wait 2");
		// Each pass puts the ball past z -10 moving toward the player's goal and waits 8 s, so two
		// goals lose the first match, and the lose panel comes with the rate prompt.
		for (int goal = 0; goal < 2; goal++)
		{
			Game.Instance.GetBall().transform.position = new Vector3(0, 0, -10.5f);
			Game.Instance.GetBall().velocity = new Vector3(0, 0, -20);
			Do("wait 8");
		}
		Assert.Contains("panels: pnLose, pnRate\n", Look());
		Do("click Btn_Rate");
		Assert.Contains("[activity] rate(com.example.hockey)", output.ToString());
		Assert.Contains("panels: pnLose\n", Look());
		Do("click Btn_Quit; wait 3");
		Assert.Contains("[ad] ShowVideoAd 31", output.ToString());
		Assert.Equal(coinListeners, GameContext.Instance.GetListeners<int>("coins").Count);
	}

	[Fact]
	public void NativeMessagesMoveExitPanelReplayStampAndVideoIcon()
	{
		// Escape on the main menu opens the exit panel. The full-screen-closed callback then moves
		// its title to 0.1 and its buttons to -0.3 within 4 s.
		Do("key Escape");
		Native("Handle", "onFullScreenClosed");
		Do("wait 4");
		Assert.Equal(0.1f, Find<UIAnchor>("pnExit/Title").relativeOffset.y, 2);
		Assert.Equal(-0.3f, Find<UIAnchor>("pnExit/Buttons").relativeOffset.y, 2);

		Do("key Escape; click Btn_2_Daily");
		Transform stamp = UIManager.Instance.transform.FindChild("pnDaily/Daliy_0/Got");
		// The stamp is scaled up by hand, and the same callback sets it back to one at once.
		stamp.localScale = new Vector3(3, 3, 3);
		Native("Handle", "onFullScreenClosed");
		Assert.Equal(Vector3.one, stamp.localScale);

		// A received video ad shows freeicon_02 on the video button, and a failed one turns it
		// back to freeicon_01.
		Native("Handle", "VideoAdReceived");
		Assert.Contains("VideoAdManager/VideoAdButton: freeicon_02\n", Look());
		Native("Handle", "VideoFailed");
		Assert.Contains("VideoAdManager/VideoAdButton: freeicon_01\n", Look());
	}
}
