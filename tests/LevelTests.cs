using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Challenge levels played from the level list by typed commands: what a level shows, winning,
/// losing and the keys, and the goal, paddle, star and reward rules they rest on.
/// </summary>
public class LevelTests
{
	const string Menu = "wait 6; click MainBtn_1; ";
	const string Puck = "Scene_Glow_puck_04(Clone)";
	const string Up = "push " + Puck + " 0 20; wait 2; ";		// a goal for the player
	const string Down = "push " + Puck + " 0 -20; wait 2; ";	// a goal for the AI
	const string Cell = "sprite UI Root/pnLevel/Scroll/CellGroup/Level_Cell_";

	/// <summary>A Play whose data folder already holds these int PlayerPrefs ("key=value").</summary>
	static Play Saved(params string[] prefs)
	{
		var play = new Play();
		Directory.CreateDirectory(play.Data);
		File.WriteAllLines(Path.Combine(play.Data, "prefs.txt"), prefs.Select(p => "i\t" + p.Replace('=', '\t')));
		return play;
	}

	/// <summary>Every `look` of the output, in order.</summary>
	static List<string[]> Looks(string output)
	{
		string[] lines = output.Split('\n');
		var looks = new List<string[]>();
		for (int i = 0; i < lines.Length; i++)
			if (lines[i].StartsWith("panels:"))
				looks.Add(Play.LastLook(string.Join("\n", lines.Take(i + 4))));
		return looks;
	}

	static string Panels(string[] look) { return look.Single(l => l.StartsWith("panels:")); }

	static int Count(string output, string text) { return output.Split(text).Length - 1; }

	[Fact]
	public void LevelCellStartsTheLevel()
	{
		// Level 4's obstacle pad is near the serve, level 5's not; `push` names objects without a body.
		string o = new Play().Run(Menu + "click Level_Cell_00; wait 2; look; push Wall_Left 0 0; push SpeedUp 0 0; "
			+ "key RightArrow; key RightArrow; key RightArrow; key RightArrow; wait 1; look; push SpeedUp 0 0; "
			+ "key RightArrow; wait 1; look; push SpeedUp 0 0");
		var looks = Looks(o);
		Assert.Contains("[analytics] Challenge_Play {level=0}", o);
		Assert.Contains("label GameUI/Lb_Target: 2 GOALS TO WIN", looks[0]);
		Assert.Contains("puck: 0.00 -2.50 0.00", looks[0]);
		Assert.Contains("paddle Scene_01_handle_v6(Clone): 0.00 -4.00 0.00", looks[0]);
		Assert.Contains("paddle Scene_01_handle_v10(Clone): 0.00 4.80 0.00", looks[0]);
		Assert.DoesNotContain("no such body: Wall_Left", o);
		Assert.Equal(1, Count(o, "no such body: SpeedUp"));
		Assert.Contains("puck: 1.20 -2.50 0.00", looks[1]);
		Assert.Contains("puck: 0.00 -2.50 0.00", looks[2]);
	}

	[Fact]
	public void WinPaysStoresStarsAndOpensTheNextLevel()
	{
		// After the last level the menu opens on the level list, under the daily reward pop-up.
		var play = new Play();
		string o = play.Run(Menu + "click Level_Cell_00; wait 2; " + Up + Up + "look; click Btn_Win_Quit; wait 1; look");
		var looks = Looks(o);
		Assert.Contains("pnWin", Panels(looks[0]));
		Assert.Contains("label GameUI/pnWin/Reward/Lb_Reward: 700", looks[0]);
		Assert.Contains("label GameUI/Lb_DownScore: 2", looks[0]);
		Assert.Contains("♪ fx_start", o.Substring(o.LastIndexOf("Lb_Reward")));
		Assert.DoesNotContain("pnWin", Panels(looks[1]));
		Assert.Contains("label GameUI/Lb_DownScore: 0", looks[1]);
		Assert.Equal("700", play.Pref("coins"));
		Assert.Equal("0", play.Pref("max_pass_level"));

		// A later win with a goal conceded pays 500 and keeps the three stars.
		o = play.Run(Menu + "look; click Level_Cell_00; wait 2; " + Down + Up + Up + "look; click Btn_Pause; click Btn_5_Quit; wait 3; click Btn_0_Back; look; click Level_Cell_01");
		looks = Looks(o);
		Assert.Contains(Cell + "00/Star_2: star", looks[0]);
		Assert.DoesNotContain(Cell + "01/Star_0: star", looks[0]);
		Assert.Contains("label GameUI/pnWin/Reward/Lb_Reward: 500", looks[1]);
		Assert.Contains(Cell + "00/Star_2: star", looks[2]);
		Assert.Contains("Challenge_Play {level=1}", o);

		play = Saved("max_pass_level=52", "rated=1");
		o = play.Run(Menu + "click Level_Cell_53; wait 2; look; " + Up + Up + Up + Up + "click Btn_Win_Quit; wait 3; click Btn_0_Back; look");
		Assert.Contains("label GameUI/Lb_Target: 4 GOALS TO WIN", Looks(o)[0]);
		Assert.Equal("panels: pnLevel", Panels(Play.LastLook(o)));
		Assert.Equal("53", play.Pref("max_pass_level"));
	}

	[Fact]
	public void LossOffersReplayAndKeysMoveBetweenLevels()
	{
		// Level 3 has no obstacle; level 4's moves the serve to x = 1.2.
		string o = Saved("max_pass_level=2", "rated=1").Run(Menu + "click Level_Cell_03; wait 2; " + Down + Down
			+ "look; click Btn_Replay; wait 0.5; look; push " + Puck + " 6 0; wait 0.5; look; key R; look; "
			+ "key RightArrow; wait 0.5; look; key LeftArrow; wait 0.5; look");
		var looks = Looks(o);
		Assert.Equal("panels: pnLose", Panels(looks[0]));
		Assert.Contains("label GameUI/Lb_UpScore: 2", looks[0]);
		Assert.Contains("[analytics] Level_Failed {level=4}", o);
		Assert.Contains("[analytics] Level_Play_Replay {level=4}", o);
		Assert.Equal("panels:", Panels(looks[1]));
		Assert.Contains("label GameUI/Lb_UpScore: 0", looks[1]);
		Assert.Contains("puck: 3.20 -2.50 0.00", looks[2]);
		Assert.Contains("puck: 0.00 -2.50 0.00", looks[3]);
		Assert.Contains("puck: 1.20 -2.50 0.00", looks[4]);
		Assert.Contains("puck: 0.00 -2.50 0.00", looks[5]);
	}

	[Fact]
	public void GoalCountsOnceOnlyPastEitherLine()
	{
		// The AI goes for the puck in its half, else guards its goal.
		string p = "push " + Puck;
		string o = new Play().Run(Menu + "click Level_Cell_00; wait 2; " + p + " 0 15; wait 0.5; " + p + " 0 0; wait 1; look; "
			+ p + " 0 15; wait 0.5; look; wait 1; " + p + " 0 -9; wait 0.3; " + p + " 0 0; wait 1; look; " + p + " 0 -9; wait 0.5; look; "
			+ "key LeftArrow; wait 3; click Btn_0_Back; look");
		var looks = Looks(o);
		Assert.Contains("puck: 0.00 5.50 0.00", looks[0]);
		Assert.Contains("label GameUI/Lb_DownScore: 0", looks[0]);
		Assert.Contains("paddle Scene_01_handle_v10(Clone): 0.00 5.30 0.00", looks[0]);
		Assert.Contains("label GameUI/Lb_DownScore: 1", looks[1]);
		Assert.DoesNotContain(looks[1], l => l.StartsWith("puck"));
		Assert.Contains("puck: 0.00 -5.50 0.00", looks[2]);
		Assert.Contains("label GameUI/Lb_UpScore: 0", looks[2]);
		Assert.Contains("paddle Scene_01_handle_v10(Clone): 0.00 4.80 0.00", looks[2]);
		Assert.Contains("label GameUI/Lb_UpScore: 1", looks[3]);
		Assert.Contains("label GameUI/Lb_DownScore: 1", looks[3]);
		Assert.Equal(2, Count(o, "♪ fx_goal"));
		Assert.Equal("panels: pnLevel", Panels(looks[4]));   // LeftArrow on the first level goes back to the list
		Assert.DoesNotContain("[error]", o);
	}

	[Fact]
	public void PaddlesStayInTheirHalves()
	{
		string o = new Play().Run(Menu + "click Level_Cell_00; wait 2; touch down 240 200; touch move 480 800; wait 1; look; "
			+ "touch move 0 0; wait 1; look; push " + Puck + " -9 9; wait 0.6; push " + Puck + " 0 0; wait 1; look");
		var looks = Looks(o);
		Assert.Contains("paddle Scene_01_handle_v6(Clone): 3.20 -0.50 0.00", looks[0]);
		Assert.Contains("paddle Scene_01_handle_v6(Clone): -3.20 -5.30 0.00", looks[1]);
		Assert.Contains("puck: -5.70 3.20 0.00", looks[2]);
		Assert.Contains("paddle Scene_01_handle_v10(Clone): -3.20 3.20 0.00", looks[2]);
	}

	[Fact]
	public void StarsAreThreeLessGoalsConceded()
	{
		Play play = Saved("max_pass_level=2", "rated=1");
		string o = play.Run(Menu + "click Level_Cell_00; wait 2; " + Down + Up + Up + "look");
		Assert.Contains("label GameUI/pnWin/Reward/Lb_Reward: 500", Play.LastLook(o));
		Assert.Equal("500", play.Pref("coins"));
		Assert.Equal("2", play.Pref("max_pass_level"));

		string look = string.Join("\n", Play.LastLook(play.Run(Menu + "look")));
		Assert.Contains(Cell + "00/Star_1: star", look);
		Assert.DoesNotContain(Cell + "00/Star_2: star", look);
	}
}
