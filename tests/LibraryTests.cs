/*
 * Each test gets its own temporary HOCKEY_DATA folder, an engine reset and a StringWriter that
 * catches all printed output, and Dispose puts the old folder and writer back. The coroutine tests
 * advance time only through TextPlayer.Frame, one frame being 1/30 s. The Hockey.Tests types are
 * fixtures for ClassHelper and DelegateExtensions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using jalriNor.Async;
using jalriNor.Cs;
using jalriNor.Cs.Delegates;
using UnityEngine;
using Xunit;

namespace Hockey.Tests
{
	// The string form of ClassHelper.SetProperty finds a type by "Namespace.Name, Namespace":
	// these live in the namespace named like this assembly.
	public struct Spot { public float X { get; set; } }

	/// <summary>
	/// ClassHelper fixture. Count's auto-property gives the compiler-named backing field that the
	/// dump shows, secret is a non-public field read by name, and Items is the reference the clone
	/// check compares.
	/// </summary>
	public class Sample
	{
		public int Count { get; set; }
		public Spot At { get; set; }
		public List<int> Items = new List<int>();
		internal string secret = "s";
	}

	/// <summary>A component-style event: handlers in Events under a key, named like the event in the class itself.</summary>
	public class Beeper : System.ComponentModel.Component
	{
		/// <summary>
		/// The handlers are stored under this key object in the component's Events list, not in a
		/// delegate field.
		/// </summary>
		protected static readonly object BeepKey = new object();
		public event EventHandler Beep { add { Events.AddHandler(BeepKey, value); } remove { Events.RemoveHandler(BeepKey, value); } }
		public void Fire() { ((EventHandler)Events[BeepKey])?.Invoke(this, EventArgs.Empty); }
	}

	/// <summary>
	/// A private static field named like the event holds the same key, and on a Buzzer RemoveEvent
	/// is expected to drop every handler stored under it.
	/// </summary>
	public class Buzzer : Beeper { new static readonly object Beep = BeepKey; }
}

/// <summary>
/// The maker's libraries in this process: GameContext (PlayerPrefs in a fresh HOCKEY_DATA and
/// in-memory values), Handler and CoroutineTask on the stand-in engine's frames, ClassHelper and
/// DelegateExtensions.
/// </summary>
[Collection("InProcess")]
public class LibraryTests : IDisposable
{
	/// <summary>
	/// These three are saved at construction so that Dispose can restore them for the other tests.
	/// </summary>
	readonly string oldData = Environment.GetEnvironmentVariable("HOCKEY_DATA");
	readonly string dir = Path.Combine(Path.GetTempPath(), "hockey-lib-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter oldOut = TextPlayer.Out;
	readonly StringWriter printed = new StringWriter();
	readonly List<string> log = new List<string>();

	public LibraryTests()
	{
		Environment.SetEnvironmentVariable("HOCKEY_DATA", dir);
		TextPlayer.Reset();
		TextPlayer.Out = printed;
	}

	public void Dispose()
	{
		TextPlayer.Out = oldOut;
		Environment.SetEnvironmentVariable("HOCKEY_DATA", oldData);
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	static void Frames(int n) { for (int i = 0; i < n; i++) TextPlayer.Frame(); }

	/// <summary>
	/// Logs name plus the step index on each resumption and yields null, so every resumed frame
	/// adds one entry.
	/// </summary>
	IEnumerator Steps(string name, int n)
	{
		for (int i = 0; i < n; i++) {
			log.Add(name + i);
			yield return null;
		}
	}

	[Fact]
	public void PrefsPersistTypedAndNotify()
	{
		// soundon starts true, so the bool listener logs "True>False" and the key listener gets no
		// extra arguments (length 0). The int listener sees 0>7 with "why", then 7>14 with an
		// empty join, because the function form passes no message. coins, lib_f and lib_s have no
		// listeners and add nothing.
		var ctx = new GameContext();
		ctx.RegisterKvListener<bool>(GameContext.SOUNDON, (k, o, n, m) => log.Add("bool " + o + ">" + n));
		ctx.RegisterObjListener(GameContext.SOUNDON, (k, o, n, m) => log.Add("obj " + n));
		ctx.RegisterKeyListener(GameContext.SOUNDON, (k, m) => log.Add("key " + k + " " + m.Length));
		ctx.soundon = false;
		ctx.RegisterKvListener<int>("lib_i", (k, o, n, m) => log.Add("int " + o + ">" + n + " " + string.Join(",", m)));
		ctx.SetKvPref("lib_i", 7, "why");
		ctx.SetKvPref<int>("lib_i", v => v * 2);
		ctx.coins = 55;
		ctx.SetKvPref("lib_f", -2.5f);
		ctx.SetKvPref("lib_s", "text");
		Assert.Equal(new[] { "bool True>False", "obj False", "key soundon 0", "int 0>7 why", "int 7>14 " }, log);

		TextPlayer.Reset();  // forgets the loaded prefs: the next context reads the file again
		ctx = new GameContext();
		Assert.False(ctx.soundon);
		Assert.Equal(55, ctx.coins);
		Assert.Equal(14, ctx.GetKvPref<int>("lib_i"));
		Assert.Equal(-2.5f, ctx.GetKvPref<float>("lib_f"));
		Assert.Equal("text", ctx.GetKvPref("lib_s", "none"));
		// A key that was never stored gives the default that was passed.
		Assert.True(ctx.GetKvPref("lib_absent", true));
		ctx.SetKvPref("lib_b", true);
		Assert.True(ctx.GetKvPref<bool>("lib_b"));
		// Once lib_b holds an int, reading it as a bool gives false.
		ctx.SetKvPref("lib_b", 2);
		Assert.False(ctx.GetKvPref<bool>("lib_b"));
	}

	[Fact]
	public void KvKeepsTypesApartAndNotifies()
	{
		var ctx = new GameContext();
		// This listener unregisters itself from inside the notification. It is registered twice,
		// yet only "once 5" appears, and it is gone before the second SetKv.
		Action<string, int, int, object[]> once = null;
		once = (k, o, n, m) => { log.Add("once " + n); ctx.UnregisterKvListener(k, once); };
		ctx.RegisterKvListener("lib", once);
		ctx.RegisterKvListener("lib", once);
		// The int listener logs the old and new values and the message count, 1 with "x" and 0 for
		// the function form. The throwing key listener does not keep the second SetKv from
		// notifying.
		ctx.RegisterKvListener<int>("lib", (k, o, n, m) => log.Add("int " + o + ">" + n + " " + m.Length));
		ctx.RegisterObjListener("lib", (k, o, n, m) => log.Add("obj " + n));
		ctx.RegisterKeyListener("lib", (k, m) => log.Add("key"));
		ctx.RegisterKeyListener("lib", (k, m) => { throw new InvalidOperationException(); });
		ctx.SetKv("lib", 5, "x");
		ctx.SetKv<int>("lib", v => v + 1);
		Assert.Equal(new[] { "int 0>5 1", "once 5", "obj 5", "key", "int 5>6 0", "obj 6", "key" }, log);

		// A float under the same key is kept apart from the int, so the int still reads 6.
		ctx.SetKv("lib", 2.5f);
		Assert.Equal(6, ctx.GetKv<int>("lib"));
		Assert.Equal(2.5f, ctx.GetKv<float>("lib"));
		Assert.False(ctx.ContainsKey<string>("lib"));
		// The first read with a default stores it: the next read, with "e", still gets "d".
		Assert.Equal("d", ctx.GetKv("lib", "d"));
		Assert.Equal("d", ctx.GetKv("lib", "e"));
	}

	[Fact]
	public void GetValueResolvesTheKeysType()
	{
		var ctx = new GameContext();
		// A key named by a GameContext constant resolves to its property getter, here get_coins.
		Assert.Equal("get_coins", ctx.GetMethodInfo(GameContext.COINS).Name);
		ctx.SetKv("m_int", 3);
		ctx.SetKv("m_float", 1.5f);
		ctx.SetKv("m_bool", true);
		ctx.SetKv("m_str", "s");
		ctx.SetKvPref("p_int", 7);
		ctx.SetKvPref("p_low", -2000f);
		ctx.SetKvPref("p_str", "v");
		var cases = new (string key, string method, IComparable value)[] {
			("m_int", "GetKv<int>", 3), ("m_float", "GetKv<float>", 1.5f), ("m_bool", "GetKv<bool>", true),
			("m_str", "GetKv<string>", "s"), ("p_int", "GetKvPref<int>", 7), ("p_low", "GetKvPref<float>", -2000f),
			("p_str", "GetKvPref<string>", "v"), ("p_none", "GetKvPref<bool>", false),
		};
		// For each key, GetMethodName names the typed getter that matches how the key was stored,
		// and GetValue and GetMethodInfo both give the stored value. p_none was never stored and
		// resolves to GetKvPref<bool>, giving false.
		foreach (var c in cases) {
			Assert.Equal(c.method, ctx.GetMethodName(c.key));
			Assert.Equal(c.value, ctx.GetValue(c.key));
			Assert.Equal(c.value, ctx.GetMethodInfo(c.key).Invoke(ctx, new object[] { c.key }));
		}
		// GetValue reads the current value, so the change to 4 shows.
		ctx.SetKv("m_int", 4);
		Assert.Equal(4, ctx.GetValue("m_int"));
	}

	[Fact]
	public void AnswersKeepTheFirstUntilRemoved()
	{
		var ctx = new GameContext();
		// Ask gives null while no answer is registered for the key.
		Assert.Null(ctx.Ask<int, string>(1, 2));
		ctx.AddAnwser<int, string>(1, n => "a" + n);
		// A second answer for the same key is ignored, so Ask keeps giving "a2" until RemoveAnwser
		// clears the key.
		ctx.AddAnwser<int, string>(1, n => "b" + n);
		ctx.AddAnwser<string, int>("k", () => 9);
		Assert.Equal("a2", ctx.Ask<int, string>(1, 2));
		Assert.Equal(9, ctx.Ask<string, int>("k"));
		ctx.RemoveAnwser(1);
		Assert.Null(ctx.Ask<int, string>(1, 2));
		ctx.AddAnwser<int, string>(1, n => "b" + n);
		Assert.Equal("b2", ctx.Ask<int, string>(1, 2));
	}

	[Fact]
	public void HandleRunsCoroutinesInTurn()
	{
		// The coroutines passed to Handle run one after the other, so b logs nothing until a has
		// finished.
		Handler.Instance.Handle(Steps("a", 2), Steps("b", 2));
		Frames(4);
		Assert.Equal(new[] { "a0", "a1", "b0", "b1" }, log);
	}

	[Fact]
	public void HandleDelayWaitsRealTimeAndSurvivesAThrow()
	{
		// With timeScale 0 only real time moves. 12 frames are 0.4 s, before both delays. 24
		// frames are 0.8 s, past the 0.5 s delay, which runs and throws. 36 frames are 1.2 s, past
		// the 1 s delay, which still runs, and no "[error]" is printed.
		Time.timeScale = 0;
		Handler.Instance.HandleDelay(m => { log.Add("throw"); throw new InvalidOperationException(); }, 0.5f);
		Handler.Instance.HandleDelay(m => log.Add(m.message + " late"), new Handler.Message { message = "x" }, 1f);
		Frames(12);
		Assert.Empty(log);
		Frames(12);
		Assert.Equal(new[] { "throw" }, log);
		Frames(12);
		Assert.Equal(new[] { "throw", "x late" }, log);
		Assert.DoesNotContain("[error]", printed.ToString());
	}

	[Fact]
	public void MessagesRouteByIdOneActionEach()
	{
		Handler handler = Handler.Instance;
		handler.AddHandleAction(1, m => log.Add("first"));
		// This second action for id 1 replaces the first one, and SendMessage with a bare id
		// passes a null message, so only "one True" is logged.
		handler.AddHandleAction(1, m => log.Add("one " + (m == null)));
		handler.AddHandleAction(2, m => log.Add("two " + m.message));
		handler.SendMessage(1);
		handler.SendMessage(new Handler.Message { what = 2, message = "hi" });
		// Id 3 has no action and logs nothing, and after RemoveHandleAction id 1 logs nothing
		// either.
		handler.SendMessage(3);
		handler.RemoveHandleAction(1);
		handler.SendMessage(1);
		Assert.Equal(new[] { "one True", "two hi" }, log);
	}

	[Fact]
	public void TaskPausesAndFinishes()
	{
		var task = new CoroutineTask(Steps("s", 4));
		// onFinish gets false when the coroutine runs to its end and true after Stop.
		task.onFinish += stopped => log.Add("finish " + stopped);
		Frames(2);
		task.Pause();
		// While paused, three frames add no steps.
		Frames(3);
		Assert.Equal(new[] { "s0", "s1" }, log);
		task.Unpause();
		Frames(5);
		Assert.Equal(new[] { "s0", "s1", "s2", "s3", "finish False" }, log);
		Assert.False(task.Running);
	}

	[Fact]
	public void TaskStopEndsAtTheNextYield()
	{
		var task = new CoroutineTask(Steps("s", 5));
		task.onFinish += stopped => log.Add("finish " + stopped);
		Frames(2);
		task.Stop();
		Frames(5);
		Assert.Equal(new[] { "s0", "s1", "finish True" }, log);
	}

	IEnumerator RealWait()
	{
		log.Add("before");
		yield return new WaitForRealSeconds(1f);
		log.Add("after");
	}

	[Fact]
	public void TaskWaitsRealSecondsWhileTimeStands()
	{
		// A 1 s real wait is 30 frames. After 25 frames (about 0.83 s) only "before" is logged,
		// and after 35 frames (about 1.17 s) "after" follows.
		Time.timeScale = 0;
		new CoroutineTask(RealWait());
		Frames(25);
		Assert.Equal(new[] { "before" }, log);
		Frames(10);
		Assert.Equal(new[] { "before", "after" }, log);
	}

	[Fact]
	public void ClassHelperReadsFields()
	{
		var sample = new Hockey.Tests.Sample { Count = 3 };
		// The dump starts with "[" and the class name, lists each field, non-public ones and
		// backing fields included, as "name:value" on its own line indented four spaces, and ends
		// with "]".
		string dump = ClassHelper.ToString(sample);
		Assert.StartsWith("[Sample\n", dump);
		Assert.Contains("\n    secret:s\n", dump);
		Assert.Contains("\n    <Count>k__BackingField:3\n", dump);
		Assert.EndsWith("]", dump);
		Assert.Null(ClassHelper.ToString<Hockey.Tests.Sample>(null));
		Assert.Equal("s", ClassHelper.GetValue(sample, "secret"));
		Assert.Null(ClassHelper.GetValue(sample, "none"));
	}

	[Fact]
	public void SetPropertyFormsAndShallowClone()
	{
		var sample = new Hockey.Tests.Sample();
		ClassHelper.SetProperty(sample, "Count", 3);
		// This form names the type as a string, and the dotted path sets X inside At even though
		// Spot is a struct and At hands out a copy.
		ClassHelper.SetProperty("Hockey.Tests.Sample", sample, "At.X", 2.5f);
		Assert.Equal(3, sample.Count);
		Assert.Equal(2.5f, sample.At.X);
		Assert.DoesNotContain("[error]", printed.ToString());
		// With object as the type argument the call prints an "[error]" line, which the test
		// expects.
		ClassHelper.SetProperty<object>(sample, "Count", 4);
		Assert.Contains("[error]", printed.ToString());
		ClassHelper.SetProperty(typeof(Hockey.Tests.Sample), sample, "Count", 5);
		Assert.Equal(5, sample.Count);

		// The clone is a new object with the same values, but it shares the Items list with the
		// original.
		var clone = ClassHelper.DeepClone(sample);
		Assert.NotSame(sample, clone);
		Assert.Equal(5, clone.Count);
		Assert.Equal(2.5f, clone.At.X);
		Assert.Same(sample.Items, clone.Items);
	}

	[Fact]
	public void RemoveEventDropsComponentHandlers()
	{
		var buzzer = new Hockey.Tests.Buzzer();
		// Both handlers run on the first Fire, and none run after RemoveEvent.
		buzzer.Beep += (s, e) => log.Add("a");
		buzzer.Beep += (s, e) => log.Add("b");
		buzzer.Fire();
		DelegateExtensions.RemoveEvent(buzzer, "Beep");
		buzzer.Fire();
		Assert.Equal(new[] { "a", "b" }, log);
	}
}
