using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The classic match, played through the start by typed touches: the screen's centre
/// (240, 400) is the table's centre, a pixel is 0.0325 units and a lower paddle sits 0.8 above its
/// finger (an upper one 0.8 below). Random is seeded, so every rally repeats.
/// </summary>
public class MatchTests
{
	const string Daily = "wait 6; click Btn_2_Daily; key Escape; ";   // the day's 1000 coins, so no pop-up on return
	const string Rookie = "click MainBtn_0; click LevelBtn_0; wait 2; ";
	const string TwoPlayers = "wait 6; click MainBtn_4; wait 2; ";

	static string Run(Play play, string script)
	{
		string output = play.Run(script);
		Assert.DoesNotContain("[error]", output);
		return output;
	}

	/// <summary>Each `look` of the output: its labels, sprites, panels and positions.</summary>
	static List<string> Looks(string output)
	{
		var looks = new List<string>();
		bool inLook = false, tail = false;
		foreach (string line in output.Replace("\r", "").Split('\n'))
		{
			bool pos = line.StartsWith("puck:") || line.StartsWith("Player_");
			bool body = Play.Shown(line) || line.StartsWith("panels:");
			if (!pos && !body) { inLook = false; continue; }
			if (!inLook || (body && tail)) { looks.Add(""); tail = false; }
			inLook = true;
			tail |= pos || line.StartsWith("panels:");
			looks[looks.Count - 1] += line + "\n";
		}
		return looks;
	}

	/// <summary>x and z of "puck" / "Player_down" / "Player_up" in a look.</summary>
	static float[] At(string look, string who)
	{
		string line = look.Split('\n').First(l => l.StartsWith(who + ":"));
		float[] p = line.Substring(who.Length + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		return new[] { p[0], p[2] };
	}

	/// <summary>n looks, one a frame.</summary>
	static string Frames(int n) { return string.Concat(Enumerable.Repeat("wait 0.0333; look; ", n)); }

	[Fact] // the AI is beaten 2 : 0 by the same bank shot twice, then wins 2 : 0 against an open goal
	public void AiMatchIsWonAndLostByTouches()
	{
		var play = new Play();
		const string bank = "touch move 168 157; wait 1.2; touch move 290 345; wait 8; ";
		string won = Run(play, Daily + Rookie + "look; touch down 168 157; wait 0.5; look; wait 0.7; touch move 290 345; wait 8; look; "
			+ bank + "look; click Btn_Rate; click Btn_Win_Quit; wait 3; look");
		List<string> looks = Looks(won);
		Assert.Contains("label GameUI/Lb_Target: 2 GOALS TO WIN\n", looks[0]);
		Assert.Contains("Player_up: 0.00 0.00 8.40", looks[0]);
		Assert.Contains("Player_down: -2.34 0.00 -7.10", looks[1]);   // under the finger
		Assert.Contains("Player_up: 0.00 0.00 5.40", looks[1]);       // the AI answers
		Assert.Contains("label GameUI/Lb_DownScore: 1\n", looks[2]);
		Assert.Contains("puck: 0.00 0.00 4.20", looks[2]);             // the AI serves after a goal
		Assert.Contains("label GameUI/Lb_UpScore: 0\nlabel GameUI/Lb_DownScore: 2\n", looks[3]);
		Assert.Contains("label GameUI/pnWin/Reward/Lb_Reward: 600\n", looks[3]);
		Assert.Contains("panels: pnWin, pnRate\n", looks[3]);
		Assert.Contains("[analytics] Classic_Rookie {result=Win}", won);
		Assert.Equal(2, won.Split("[activity] vibrator()").Length - 1);
		Assert.Contains("[ad] ShowVideoAd 32", won);
		Assert.Contains("sprite UI Root/pnDifficulty/LevelBtn_1: level_1\n", looks[4]);   // Easy unlocked
		Assert.Contains("label UI Root/CoinGroup/Lb_Coin: 1600\n", looks[4]);   // the day's 1000 + 600
		Assert.EndsWith("panels: pnDifficulty\n", looks[4]);
		Assert.Equal("1", play.Pref("difficulty_level"));

		// Lost: the AI shoots past the paddle, then strikes the puck that the paddle pushed up.
		string lost = Run(play, "wait 6; " + Rookie + "touch down 283 40; wait 9; touch move 286 168; wait 1; touch move 60 40; wait 10; look; "
			+ "key Escape; wait 3; look");
		looks = Looks(lost);
		Assert.Contains("label GameUI/Lb_UpScore: 2\nlabel GameUI/Lb_DownScore: 0\n", looks[0]);
		Assert.Contains("sprite GameUI/pnLose/Title: img_lose\n", looks[0]);
		Assert.Contains("panels: pnLose\n", looks[0]);                 // the rate panel came once only
		Assert.Contains("[analytics] Classic_Rookie {result=Failed}", lost);
		Assert.EndsWith("panels: pnDifficulty\n", looks[1]);            // Escape leaves the end panel
		Assert.Equal("1600", play.Pref("coins"));
	}

	[Fact]
	public void TwoPlayersMoveTheirOwnPaddlesAndSeeWhoWon()
	{
		var play = new Play();
		string output = Run(play, Daily + "click MainBtn_4; wait 2; touch down 163 100 0; wait 1; look; touch down 240 455 1; wait 0.3; look; "
			+ "wait 7; touch move 240 700 0; touch up 240 455 1; touch down 332 770 1; wait 0.5; look; "
			+ "touch move 148 115 0; wait 1; touch move 178 360 0; wait 8; touch move 350 719 1; wait 1; touch move 315 475 1; wait 10; look; "
			+ "key Escape; look; click Btn_Replay; click Btn_Pause; click Btn_Replay; key Escape; look; click Btn_5_Quit; wait 3; look");
		List<string> looks = Looks(output);
		Assert.Contains("label GameUI/Lb_AllScore: 0 : 0\n", looks[0]);
		Assert.Contains("Player_down: -2.50 0.00 -8.95\nPlayer_up: 0.00 0.00 8.40", looks[0]);   // no AI
		Assert.Contains("Player_up: 0.00 0.00 0.99", looks[1]);
		Assert.Contains("label GameUI/Lb_AllScore: 1 : 0\n", looks[2]);
		Assert.Contains("Player_down: -2.50 0.00 -8.95\nPlayer_up: 2.99 0.00 11.21", looks[2]);   // a finger over the line is ignored
		Assert.Contains("label GameUI/Lb_AllScore: 2 : 1\n", looks[3]);
		Assert.Contains("sprite GameUI/pnTwoGameOver/UpOver: img_win\nsprite GameUI/pnTwoGameOver/DownOver: img_lose\n", looks[3]);
		Assert.Contains("panels: pnTwoGameOver, pnRate\n", looks[3]);
		Assert.Contains("panels: pnTwoGameOver\n", looks[4]);        // Escape closes the rate panel, there is no replay,
		Assert.Contains("no such button is visible: Btn_Replay", output);
		Assert.Contains("label GameUI/Lb_AllScore: 0 : 0\n", looks[5]);   // but the pause panel's replay ends it
		Assert.Contains("panels: pnPause\n", looks[5]);
		Assert.EndsWith("panels: pnMain\n", looks[6]);
		Assert.Equal("1000", play.Pref("coins"));
	}

	[Fact] // the upper player scores down the middle
	public void GoalReplaysAtHalfSpeedUnlessSkippedOrOff()
	{
		string goal = "touch down 163 100 0; touch down 240 455 1; ";
		List<string> looks = Looks(Run(new Play(), TwoPlayers + goal + "wait 0.1; look; wait 0.0667; look; wait 3.6333; look; wait 0.0667; look; "
			+ "click Btn_Skip; look; wait 3; look"));
		float live = At(looks[0], "puck")[1] - At(looks[1], "puck")[1];
		float replayed = At(looks[2], "puck")[1] - At(looks[3], "puck")[1];
		Assert.InRange(live, 1.9f, 2.1f);
		Assert.InRange(replayed / live, 0.45f, 0.55f);
		Assert.Contains("sprite GameUI/gpSkip/Btn_Skip: Btn_Skip\nlabel PhysicSimulate/pnReplay/Lb_Replay: REPLAY\npanels: pnReplay\n", looks[3]);
		Assert.Contains("label GameUI/Lb_AllScore: 1 : 0\n", looks[4]);
		Assert.DoesNotContain("pnReplay", looks[4]);
		Assert.DoesNotContain("Btn_Skip", looks[4]);
		Assert.Contains("puck: -2.50 0.00 -4.48", looks[5]);          // served to the side scored on

		var off = new Play();
		looks = Looks(Run(off, TwoPlayers + "click Btn_Pause; click Btn_3_PlayBack; look; click Btn_4_Resume; " + goal + "wait 2; look"));
		Assert.Contains("sprite GameUI/pnPause/Btn_3_PlayBack/playback_close: closed\n", looks[0]);
		Assert.Contains("label GameUI/Lb_AllScore: 1 : 0\n", looks[1]);
		Assert.Contains("panels:\npuck: 0.00 0.00 -12.03", looks[1]);
		Assert.Equal("0", off.Pref("playbackon"));
	}

	[Fact]
	public void InMatchButtonsAndEscapeControlTheMatch()
	{
		var play = new Play();
		string output = Run(play, Daily + "click MainBtn_0; click LevelBtn_0; wait 0.5; click Btn_LookAround; look; wait 1.5; "
			+ "touch down 283 40; wait 0.3; click Btn_Pause; look; wait 1; look; click Btn_1_Sound; click Btn_2_Vibrate; look; "
			+ "click Btn_4_Resume; wait 0.2; click Btn_LookAround; look; touch move 240 300; wait 1; look; click Btn_LookAround; wait 0.2; look; "
			+ "wait 4.5; look; key Escape; look; click Btn_Replay; look; wait 4; touch down 240 300; wait 0.2; look; click Btn_Pause; click Btn_5_Quit; wait 3; look");
		List<string> looks = Looks(output);
		Assert.Contains("♪ fx_start\n♪ fx_button\nlabel ", output);   // the click reaches GameUI,
		Assert.Contains("btn_cemar", looks[0]);                       // which refuses while the camera swings in
		Assert.Contains("panels: pnPause\n", looks[1]);
		Assert.Equal(looks[1], looks[2]);                             // time stands still
		Assert.Contains("Btn_1_Sound/sound_close: closed\n", looks[3]);
		Assert.Contains("Btn_2_Vibrate/vibrate_close: closed\n", looks[3]);
		Assert.Contains("sprite GameUI/Btn_LookAround: btn_ok\nsprite GameUI/Finger: finger\n", looks[4]);
		Assert.NotEqual(At(looks[1], "Player_up")[1], At(looks[4], "Player_up")[1]);
		Assert.Equal(looks[4], looks[5]);                             // looking around stops the match and the paddle
		Assert.Contains("btn_cemar", looks[6]);
		Assert.True(At(looks[6], "Player_up")[1] < At(looks[5], "Player_up")[1]);
		Assert.Contains("label GameUI/Lb_UpScore: 1\n", looks[7]);
		Assert.Contains("panels: pnReplay\n", looks[7]);              // Escape, then Replay, during the goal's replay
		Assert.Contains("panels: pnPause, pnReplay\n", looks[8]);
		Assert.Contains("label GameUI/Lb_UpScore: 0\n", looks[9]);
		Assert.Contains("panels:\npuck: 0.00 0.00 4.20\nPlayer_down: 0.00 0.00 -8.40\nPlayer_up: 0.00 0.00 8.40", looks[9]);
		Assert.Contains("panels:\npuck: 0.00 0.00 4.20\n", looks[10]);   // the new serve stays, the paddle follows the finger
		Assert.NotEqual(-8.4f, At(looks[10], "Player_down")[1]);
		Assert.EndsWith("panels: pnDifficulty\n", looks[11]);
		string muted = output.Substring(output.IndexOf("vibrate_close"), output.IndexOf("[ad] ShowVideoAd 31") - output.IndexOf("vibrate_close"));
		Assert.DoesNotContain("♪", muted);
		Assert.DoesNotContain("vibrator", muted);
		Assert.Equal("0", play.Pref("soundon"));
		Assert.Equal("0", play.Pref("vibrateon"));
		Assert.Equal("1000", play.Pref("coins"));
	}

	[Fact] // Rules: a side wall and an end wall beside the gate keep 90% of the speed across them;
	       // a full-speed strike gives the 30 units/s top speed; a resting paddle returns 80%
	public void PuckBouncesOffWallsAndPaddles()
	{
		// The upper paddle strikes down-left, the lower one waits in the far corner.
		List<float[]> pucks = Looks(Run(new Play(), TwoPlayers + "touch down 420 100 0; touch down 282 636 1; wait 1; touch move 198 471 1; "
			+ Frames(25))).Select(l => At(l, "puck")).ToList();
		Assert.All(pucks, p => Assert.InRange(p[0], -5.5f, 5.5f));
		Assert.All(pucks, p => Assert.InRange(p[1], -11.5f, 12f));
		Assert.InRange((pucks[14][0] - pucks[13][0]) / (pucks[10][0] - pucks[11][0]), 0.82f, 0.92f);
		Assert.InRange((pucks[21][1] - pucks[20][1]) / (pucks[16][1] - pucks[17][1]), 0.82f, 0.92f);

		// Straight down the middle onto the resting lower paddle.
		pucks = Looks(Run(new Play(), TwoPlayers + "touch down 240 455 1; " + Frames(17))).Select(l => At(l, "puck")).ToList();
		Assert.InRange(pucks[2][1] - pucks[3][1], 0.97f, 1.01f);
		Assert.InRange((pucks[16][1] - pucks[15][1]) / (pucks[11][1] - pucks[12][1]), 0.72f, 0.82f);
	}

	[Fact] // Rules: the AI idles until the first move and after each goal, plays Rookie at 6 units/s;
	       // a paddle stays on the table and in its half
	public void PaddlesStayInTheirHalvesAndAiWaitsForTheFirstMove()
	{
		List<string> looks = Looks(Run(new Play(), "wait 6; " + Rookie + "wait 2; look; touch down 479 1; wait 0.2; look; wait 0.3; look; "
			+ "touch move 1 799; wait 0.5; look; touch move 1 100; wait 10; look; touch move 2 100; wait 1; look"));
		Assert.Contains("puck: 0.00 0.00 4.20\nPlayer_down: 0.00 0.00 -8.40\nPlayer_up: 0.00 0.00 8.40", looks[0]);
		Assert.Contains("Player_up: 0.00 0.00 7.20", looks[1]);         // 6 frames at 6 units/s
		Assert.Contains("Player_down: 5.21 0.00 -11.21", looks[2]);
		Assert.Contains("Player_down: -5.21 0.00 0.00\nPlayer_up: 0.00 0.00 2.20", looks[3]);   // back home from the re-aim at 1 s
		Assert.Contains("label GameUI/Lb_UpScore: 1\n", looks[4]);
		Assert.Contains("puck: -5.21 0.00 -4.48\nPlayer_down: -5.21 0.00 -8.95\nPlayer_up: 0.00 0.00 8.40", looks[4]);
		Assert.Contains("Player_up: -2.00 0.00 8.40", looks[5]);        // guarding its gate again
	}
}

/// <summary>The match's lights and a pinned puck, read off the engine's objects.</summary>
[Collection("InProcess")]
public class MatchInProcessTests : IDisposable
{
	readonly string oldData = Environment.GetEnvironmentVariable("HOCKEY_DATA");
	readonly TextWriter oldOut = TextPlayer.Out;
	readonly StringWriter output = new StringWriter();

	public MatchInProcessTests()
	{
		Environment.SetEnvironmentVariable("HOCKEY_DATA", Path.Combine(Path.GetTempPath(), "hockey-match-" + Guid.NewGuid().ToString("N")));
		TextPlayer.Reset();
		Program.Register();
		TextPlayer.Out = output;
	}

	public void Dispose()
	{
		TextPlayer.Reset();
		TextPlayer.Out = oldOut;
		Environment.SetEnvironmentVariable("HOCKEY_DATA", oldData);
	}

	static Color Glow(string wall) { return GameObject.Find("Scene_01_border(Clone)").transform.FindChild(wall + "/Glow").GetComponent<WallGlow>().GetGlowColor(); }

	[Fact] // a wall hit sounds and lights that wall in the difficulty's tint; a goal's light ends at rest
	public void WallHitGlowsInTheTintAndAGoalLightEndsAtRest()
	{
		AbsGame.builder = new AbsGame.GameBuilder(false, 2, 1);   // Medium against the AI
		Loading.Load(Loading.GOTO_GAME);
		TextPlayer.Command("wait 6");
		Game.Instance.GetBall().velocity = new Vector3(20, 0, 0);
		for (int i = 0; i < 30 && !output.ToString().Contains("♪ fx_hitwall"); i++) TextPlayer.Frame();
		Assert.Contains("♪ fx_hitwall", output.ToString());
		Assert.Equal(new Color(1f, 0.9f, 0.2f, 1f), Glow("Wall_Right"));
		Assert.Equal(new Color(1f, 0.9f, 0.2f, 0.2f), Glow("Wall_Left"));
		// After a goal's replay its light flashes for 0.1 s, then every glow is back at rest.
		Game.Instance.GetBall().transform.position = new Vector3(0, 0, -10.5f);
		Game.Instance.GetBall().velocity = new Vector3(0, 0, -20);
		TextPlayer.Command("wait 6");
		Assert.Equal(new Color(1f, 0.9f, 0.2f, 0.2f), Glow("Wall_Right"));

	}

	[Fact] // a puck is never held between a paddle and a wall, not even by the AI pressing it into its corner
	public void PuckInTheAisCornerSqueezesOut()
	{
		AbsGame.builder = new AbsGame.GameBuilder(false, 0, 1);   // Rookie
		Loading.Load(Loading.GOTO_GAME);
		TextPlayer.Command("wait 6");
		HandleBlock ai = Game.Instance.GetHandle(true);
		Transform puck = Game.Instance.GetBall().transform;
		puck.position = new Vector3(-5.5f, puck.position.y, 11.5f);
		ai.transform.position = new Vector3(-5.21f, ai.transform.position.y, 11.21f);   // at rest, as far into the corner as it goes
		ai.MoveToPos(ai.transform.position, InputManager.MoveState.AiMove);
		TextPlayer.Command("touch down 240 100");   // the first move sets the AI playing
		TextPlayer.Command("wait 2");
		Assert.InRange(puck.position.z, -12f, 9f);   // out of the corner
	}
}
