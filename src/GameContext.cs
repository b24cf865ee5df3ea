/*
 * A singleton that keeps game settings and progress in two stores: an in-memory table with one
 * dictionary per value type, and Unity PlayerPrefs. Construction seeds a default for each named
 * pref key that has no saved value, and typed properties read and write those keys through
 * GetKvPref and SetKvPref. Every write through SetKv or SetKvPref notifies three listener lists
 * for the key: typed, boxed-object and key-only. GetValue, GetMethodInfo and GetMethodName resolve
 * a bare key by checking the in-memory dictionaries, then probing PlayerPrefs with sentinel
 * defaults, and cache the result per key. A separate table maps keys to functions that Ask calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

public class GameContext : jalriNor.Cs.Singleton<GameContext> {
    /// <summary>
    /// A key is written only when PlayerPrefs lacks it, so saved values survive restarts, and each
    /// seed equals the default its property getter passes to GetKvPref. Field initializers run
    /// before this body, so the listener tables already exist when SetKvPref fires. Each SetKvPref
    /// call also creates an empty listener list for its key.
    /// </summary>
    public GameContext() {
		if (!ContainsKvPref(FIRST_RUN_TIME))
            SetKvPref<string>(FIRST_RUN_TIME, "0.0");
		if (!ContainsKvPref(CONTINUOUS_LOG))
            SetKvPref<int>(CONTINUOUS_LOG, 0);
		if (!ContainsKvPref(LASTLOGYEAR))
            SetKvPref<int>(LASTLOGYEAR, 0);
		if (!ContainsKvPref(LASTLOGDAY))
            SetKvPref<int>(LASTLOGDAY, 0);

		if (!ContainsKvPref(PLAYBACKON))
			SetKvPref<bool>(PLAYBACKON, true);		
		if (!ContainsKvPref(SOUNDON))
			SetKvPref<bool>(SOUNDON, true);
		if (!ContainsKvPref(MUSICON))
			SetKvPref<bool>(MUSICON, true);
		if (!ContainsKvPref(VIBRATEON))
			SetKvPref<bool>(VIBRATEON, true);
		if (!ContainsKvPref(NOTIFICATIONON))
			SetKvPref<bool>(NOTIFICATIONON, true);
		if (!ContainsKvPref(LASTGOTYEAR))
			SetKvPref<int>(LASTGOTYEAR, 0);
		if (!ContainsKvPref(LASTGOTDAY))
			SetKvPref<int>(LASTGOTDAY, 0);
		if (!ContainsKvPref(COINS))
			SetKvPref<int>(COINS, 0);
		if (!ContainsKvPref(FIRST_LOG_DAY))
			SetKvPref<int>(FIRST_LOG_DAY, 0);
		if (!ContainsKvPref(AD_FREE))
			SetKvPref<bool>(AD_FREE, false);
		
		if (!ContainsKvPref(LAST_LOG_TIME))
			SetKvPref<string>(LAST_LOG_TIME, "0.0");
		if (!ContainsKvPref(LAST_SPECIAL_SHOW_TIME))
			SetKvPref<string>(LAST_SPECIAL_SHOW_TIME, "0.0");
		if (!ContainsKvPref(WIN_REWARD_0))
			SetKvPref<int>(WIN_REWARD_0, 300);
		if (!ContainsKvPref(WIN_REWARD_1))
			SetKvPref<int>(WIN_REWARD_1, 500);
		if (!ContainsKvPref(WIN_REWARD_2))
			SetKvPref<int>(WIN_REWARD_2, 700);
		if (!ContainsKvPref(PARTICAL))
			SetKvPref<int>(PARTICAL, 2);
		if (!ContainsKvPref(MOREGAMECLICKED))
			SetKvPref<bool>(MOREGAMECLICKED, false);
		if (!ContainsKvPref(GOT_FREE_BALL_DAY))
			SetKvPref<int>(GOT_FREE_BALL_DAY, 0);
		if (!ContainsKvPref(GOT_FREE_MAP_DAY))
			SetKvPref<int>(GOT_FREE_MAP_DAY, 0);
		if (!ContainsKvPref(CURRENT_MAP))
			SetKvPref<string>(CURRENT_MAP, "map_01");
		if (!ContainsKvPref(CURRENT_PADDLE))
			SetKvPref<string>(CURRENT_PADDLE, "paddle_10");
		if (!ContainsKvPref(CURRENT_PUCK))
			SetKvPref<string>(CURRENT_PUCK, "puck_04");
		
		if (!ContainsKvPref(RATED))
			SetKvPref<bool>(RATED, false);
		if (!ContainsKvPref(DIFFICULTY_LEVEL))
			SetKvPref<int>(DIFFICULTY_LEVEL, 0);
		// Seeded with -1, while the difficulty key starts at 0, so a maintainer comparing these
		// two keys must not assume they share a starting value.
		if (!ContainsKvPref(MAX_PASS_LEVEL))
			SetKvPref<int>(MAX_PASS_LEVEL, -1);
	}

	#region 我的常用Key
	/// <summary>
	/// These strings are the actual PlayerPrefs key names. Renaming one leaves any value saved
	/// under the old string unread. Each string also equals the name of its property below, which
	/// GetMethodInfo relies on when it looks up a property by key.
	/// </summary>
	public const string FIRST_RUN_TIME = "first_run_time";
	public const string CONTINUOUS_LOG = "continuous_log";
	public const string LASTLOGYEAR = "lastlogyear";
	public const string LASTLOGDAY = "lastlogday";

	public const string PLAYBACKON = "playbackon";
	public const string SOUNDON = "soundon";
	public const string MUSICON = "musicon";
	public const string VIBRATEON = "vibrateon";
	public const string NOTIFICATIONON = "notificationon";
	public const string LASTGOTYEAR = "lastgotyear";
	public const string LASTGOTDAY = "lastgotday";
	public const string COINS = "coins";
	public const string FIRST_LOG_DAY = "first_log_day";
	public const string AD_FREE = "ad_free";

	public const string LAST_LOG_TIME = "last_log_time";
	public const string LAST_SPECIAL_SHOW_TIME = "last_special_show_time";
	public const string WIN_REWARD_0 = "win_reward_0";
	public const string WIN_REWARD_1 = "win_reward_1";
	public const string WIN_REWARD_2 = "win_reward_2";
	public const string PARTICAL = "partical";
	public const string MOREGAMECLICKED = "moregameclicked";
	public const string GOT_FREE_BALL_DAY = "got_free_ball_day";
	public const string GOT_FREE_MAP_DAY = "got_free_map_day";
	public const string CURRENT_MAP = "current_map";
	public const string CURRENT_PADDLE = "current_paddle";
	public const string CURRENT_PUCK = "current_puck";
	
	public const string RATED = "rated";
	public const string DIFFICULTY_LEVEL = "difficulty_level";
	public const string MAX_PASS_LEVEL = "max_pass_level";

	#endregion 我的常用Key

	#region 我的常用Key getter setter
	/// <summary>
	/// Each getter passes the same default that the constructor seeds, so it returns the same value
	/// whether or not seeding ran. Setters go through SetKvPref, so assigning a property notifies
	/// that key's listeners.
	/// </summary>
	public string first_run_time
	{
		get { return GetKvPref<string>(FIRST_RUN_TIME, "0.0"); }
		set { SetKvPref<string>(FIRST_RUN_TIME, value); }
	}
	public int continuous_log
	{
		get { return GetKvPref<int>(CONTINUOUS_LOG, 0); }
		set { SetKvPref<int>(CONTINUOUS_LOG, value); }
	}
	public int lastlogyear
	{
		get { return GetKvPref<int>(LASTLOGYEAR, 0); }
		set { SetKvPref<int>(LASTLOGYEAR, value); }
	}
	public int lastlogday
	{
		get { return GetKvPref<int>(LASTLOGDAY, 0); }
		set { SetKvPref<int>(LASTLOGDAY, value); }
	}
	public bool playbackon
	{
		// Bools are stored as ints 1 or 0. With a default given, GetKvPref turns any nonzero
		// stored int into true.
		get { return GetKvPref<bool>(PLAYBACKON, true); }
		set { SetKvPref<bool>(PLAYBACKON, value); }
	}
	public bool soundon
	{
		get { return GetKvPref<bool>(SOUNDON, true); }
		set { SetKvPref<bool>(SOUNDON, value); }
	}
	public bool musicon
	{
		get { return GetKvPref<bool>(MUSICON, true); }
		set { SetKvPref<bool>(MUSICON, value); }
	}
	public bool vibrateon
	{
		get { return GetKvPref<bool>(VIBRATEON, true); }
		set { SetKvPref<bool>(VIBRATEON, value); }
	}
	public bool notificationon
	{
		get { return GetKvPref<bool>(NOTIFICATIONON, true); }
		set { SetKvPref<bool>(NOTIFICATIONON, value); }
	}
	public int lastgotyear
	{
		get { return GetKvPref<int>(LASTGOTYEAR, 0); }
		set { SetKvPref<int>(LASTGOTYEAR, value); }
	}
	public int lastgotday
	{
		get { return GetKvPref<int>(LASTGOTDAY, 0); }
		set { SetKvPref<int>(LASTGOTDAY, value); }
	}
	/// <summary>
	/// No range check is made here, so any int, including a negative one, is stored as given.
	/// </summary>
	public int coins
	{
		get { return GetKvPref<int>(COINS, 0); }
		set { SetKvPref<int>(COINS, value); }
	}
	public int first_log_day
	{
		get { return GetKvPref<int>(FIRST_LOG_DAY, 0); }
		set { SetKvPref<int>(FIRST_LOG_DAY, value); }
	}
	public bool ad_free
	{
		get { return GetKvPref<bool>(AD_FREE, false); }
		set { SetKvPref<bool>(AD_FREE, value); }
	}
	public string last_log_time
	{
		get { return GetKvPref<string>(LAST_LOG_TIME, "0.0"); }
		set { SetKvPref<string>(LAST_LOG_TIME, value); }
	}
	public string last_special_show_time
	{
		get { return GetKvPref<string>(LAST_SPECIAL_SHOW_TIME, "0.0"); }
		set { SetKvPref<string>(LAST_SPECIAL_SHOW_TIME, value); }
	}
	public int win_reward_0
	{
		get { return GetKvPref<int>(WIN_REWARD_0, 300); }
		set { SetKvPref<int>(WIN_REWARD_0, value); }
	}
	public int win_reward_1
	{
		get { return GetKvPref<int>(WIN_REWARD_1, 500); }
		set { SetKvPref<int>(WIN_REWARD_1, value); }
	}
	public int win_reward_2
	{
		get { return GetKvPref<int>(WIN_REWARD_2, 700); }
		set { SetKvPref<int>(WIN_REWARD_2, value); }
	}
	public int partical
	{
		get { return GetKvPref<int>(PARTICAL, 2); }
		set { SetKvPref<int>(PARTICAL, value); }
	}
	public bool moregameclicked
	{
		get { return GetKvPref<bool>(MOREGAMECLICKED, false); }
		set { SetKvPref<bool>(MOREGAMECLICKED, value); }
	}
	public int got_free_ball_day
	{
		get { return GetKvPref<int>(GOT_FREE_BALL_DAY, 0); }
		set { SetKvPref<int>(GOT_FREE_BALL_DAY, value); }
	}
	public int got_free_map_day
	{
		get { return GetKvPref<int>(GOT_FREE_MAP_DAY, 0); }
		set { SetKvPref<int>(GOT_FREE_MAP_DAY, value); }
	}
	public string current_map
	{
		get { return GetKvPref<string>(CURRENT_MAP, "map_01"); }
		set { SetKvPref<string>(CURRENT_MAP, value); }
	}
	public string current_paddle
	{
		get { return GetKvPref<string>(CURRENT_PADDLE, "paddle_10"); }
		set { SetKvPref<string>(CURRENT_PADDLE, value); }
	}
	public string current_puck
	{
		get { return GetKvPref<string>(CURRENT_PUCK, "puck_04"); }
		set { SetKvPref<string>(CURRENT_PUCK, value); }
	}
	public bool rated
	{
		get { return GetKvPref<bool>(RATED, false); }
		set { SetKvPref<bool>(RATED, value); }
	}
	public int difficulty_level
	{
		get { return GetKvPref<int>(DIFFICULTY_LEVEL, 0); }
		set { SetKvPref<int>(DIFFICULTY_LEVEL, value); }
	}
	public int max_pass_level
	{
		get { return GetKvPref<int>(MAX_PASS_LEVEL, -1); }
		set { SetKvPref<int>(MAX_PASS_LEVEL, value); }
	}
	#endregion 我的常用Key getter setter

	#region KV

	/// <summary>
	/// Maps a Type to a Dictionary&lt;string, T&gt; for that type. The same key string can live at
	/// once in the int dictionary and the string dictionary, each with its own value.
	/// </summary>
	protected Hashtable kvDictTable = new Hashtable();

	/// <summary>
	/// Creates the dictionary for T on first use. Entries under typeof(T) are only ever added here
	/// as Dictionary&lt;string, T&gt;, so the as-cast finds the right type.
	/// </summary>
	public Dictionary<string, T> GetDict<T>() {
		Dictionary<string, T> dict = null;
		if (kvDictTable.ContainsKey(typeof(T)))
			dict = kvDictTable[typeof(T)] as Dictionary<string, T>;
		else {
			dict = new Dictionary<string, T>();
			kvDictTable.Add(typeof(T), dict);
		}
		return dict;
	}


	/// <summary>
	/// The argument only lets the compiler infer T; its value is ignored.
	/// </summary>
	public Dictionary<string, T> GetDict<T>(T t) {
		return GetDict<T>();
	}

	/// <summary>
	/// Unlike GetDict&lt;T&gt;, this creates nothing. It returns null for a type whose dictionary
	/// was never requested.
	/// </summary>
	public IDictionary GetDict(Type type) {
		if (kvDictTable.ContainsKey(type))
			return kvDictTable[type] as IDictionary;
		return null;
	}

	/// <summary>
	/// Calling this creates an empty dictionary for T as a side effect of GetDict.
	/// </summary>
	public bool ContainsKey<T>(string key) {
		Dictionary<string, T> dict = GetDict<T>();
		return dict.ContainsKey(key);
	}
	#endregion KV

	#region kv method
	/// <summary>
	/// Per-key caches filled by GetMethodInfo and GetValue. They are never cleared, so a key's
	/// first resolution stays in force for this object's lifetime.
	/// </summary>
	protected Dictionary<string, MethodInfo> methodInfoDict = new Dictionary<string, MethodInfo>();
	protected Dictionary<string, Func<string, IComparable>> methodDict = new Dictionary<string, Func<string, IComparable>>();

	/// <summary>
	/// Resolution order is: a public property named like the key, then the cache, then the
	/// in-memory dictionaries (int, float, bool, string), then PlayerPrefs probes (int, float,
	/// string), with bool as the fallback. For example, key "coins" matches the coins property and
	/// returns its getter. The property branch is not cached.
	/// </summary>
	public MethodInfo GetMethodInfo(string key) {
		MethodInfo info = null;
		
		Type type = this.GetType();
		PropertyInfo propert = type.GetProperty(key);
		if (propert != null) {
			info = propert.GetGetMethod();
			return info;
		}
		
		if (methodInfoDict.TryGetValue(key, out info))
			return info;
		if (ContainsKey<int>(key)) {
			// Picks the one-parameter GetKv overload by its string parameter, then closes it over
			// the value type the key was found under.
			info = this.GetType().GetMethod("GetKv", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(int));
			methodInfoDict[key] = info;
			return info;
		} else if (ContainsKey<float>(key)) {
			info = this.GetType().GetMethod("GetKv", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(float));
			methodInfoDict[key] = info;
			return info;
		} else if (ContainsKey<bool>(key)) {
			info = this.GetType().GetMethod("GetKv", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(bool));
			methodInfoDict[key] = info;
			return info;
		} else if (ContainsKey<string>(key)) {
			info = this.GetType().GetMethod("GetKv", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(string));
			methodInfoDict[key] = info;
			return info;
		}
		// PlayerPrefs returns the given default when the key is absent. An int result different
		// from -1234 therefore means an int is stored. A stored int equal to -1234 is not detected
		// here and falls through to the float probe.
		int noParamInt = -1234;
		int noParamRes_Int = GetKvPref<int>(key, noParamInt);
		if (noParamRes_Int != noParamInt) {
			info = this.GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(int));
			methodInfoDict[key] = info;
			return info;
		}
		
		// Example: a stored float of 2.5 differs from the sentinel by about 1237, so the float
		// getter is chosen.
		float noParamFloat = -1234.5677f;
		float noParamRes_Float = GetKvPref<float>(key, noParamFloat);
		// A stored float more than 0.1 away from the sentinel, above or below, counts as present.
		if (Math.Abs(noParamRes_Float - noParamFloat) > .1f) {
			info = this.GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(float));
			methodInfoDict[key] = info;
			return info;
		}
		
		// Any stored string other than the sentinel text selects the string getter.
		string noParamTring = "justTestKey";
		string noParamRes_String = GetKvPref<string>(key, noParamTring);
		if (noParamRes_String != noParamTring) {
			info = this.GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
			info = info.MakeGenericMethod(typeof(string));
			methodInfoDict[key] = info;
			return info;
		}
		
		// Reached when no probe finds a value, including keys never stored anywhere. The bool
		// getter is cached even then, so later calls skip the probes even if the key is later
		// written as another type.
		info = this.GetType().GetMethod("GetKvPref", new Type[] { typeof(string) });
		info = info.MakeGenericMethod(typeof(bool));
		methodInfoDict[key] = info;
		return info;

	}

	/// <summary>
	/// Uses the same order as GetMethodInfo, minus the property check, and returns a label instead
	/// of a MethodInfo. Labels are cached per key in the same way.
	/// </summary>
	protected Dictionary<string, string> methodNameDict = new Dictionary<string, string>();
	public string GetMethodName(string key) {
		string methodName = string.Empty;
		if (methodNameDict.TryGetValue(key, out methodName))
			return methodName;
		if (ContainsKey<int>(key)) {
			methodName = "GetKv<int>";
			methodNameDict[key] = methodName;
			return methodName;
		} else if (ContainsKey<float>(key)) {
			methodName = "GetKv<float>";
			methodNameDict[key] = methodName;
			return methodName;
		} else if (ContainsKey<bool>(key)) {
			methodName = "GetKv<bool>";
			methodNameDict[key] = methodName;
			return methodName;
		} else if (ContainsKey<string>(key)) {
			methodName = "GetKv<string>";
			methodNameDict[key] = methodName;
			return methodName;
		}
		int noParamInt = -1234;
		int noParamRes_Int = GetKvPref<int>(key, noParamInt);
		if (noParamRes_Int != noParamInt) {
			methodName = "GetKvPref<int>";
			methodNameDict[key] = methodName;
			return methodName;
		}

		float noParamFloat = -1234.5677f;
		float noParamRes_Float = GetKvPref<float>(key, noParamFloat);
		if (Math.Abs(noParamRes_Float - noParamFloat) > .1f) {
			methodName = "GetKvPref<float>";
			methodNameDict[key] = methodName;
			return methodName;
		}

		string noParamTring = "justTestKey";
		string noParamRes_String = GetKvPref<string>(key, noParamTring);
		if (noParamRes_String != noParamTring) {
			methodName = "GetKvPref<string>";
			methodNameDict[key] = methodName;
			return methodName;
		}

		methodName = "GetKvPref<bool>";
		methodNameDict[key] = methodName;
		return methodName;

	}

	/// <summary>
	/// Returns the value boxed as IComparable; int, float, bool and string all implement it. The
	/// lambda chosen on the first call is cached, and every later call for the key reuses it
	/// without probing again.
	/// </summary>
	public IComparable GetValue(string key) {
		Func<string, IComparable> method = null;
		IComparable res = null;
		if (methodDict.TryGetValue(key, out method)) {
			res = method(key);
			return res;
		}
		if (ContainsKey<int>(key)) {
			// GetKv inserts default(T) when the key is missing. Here the key was just confirmed
			// present, so the read returns the stored value.
			method = (k) => GetKv<int>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		} else if (ContainsKey<float>(key)) {
			method = (k) => GetKv<float>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		} else if (ContainsKey<bool>(key)) {
			method = (k) => GetKv<bool>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		} else if (ContainsKey<string>(key)) {
			method = (k) => GetKv<string>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		}
		int noParamInt = -1234;
		int noParamRes_Int = GetKvPref<int>(key, noParamInt);
		if (noParamRes_Int != noParamInt) {
			method = (k) => GetKvPref<int>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		}

		float noParamFloat = -1234.5677f;
		float noParamRes_Float = GetKvPref<float>(key, noParamFloat);
		if (Math.Abs(noParamRes_Float - noParamFloat) > .1f) {
			method = (k) => GetKvPref<float>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		}

		string noParamTring = "justTestKey";
		string noParamRes_String = GetKvPref<string>(key, noParamTring);
		if (noParamRes_String != noParamTring) {
			method = (k) => GetKvPref<string>(k);
			methodDict[key] = method;
			res = method(key);
			return res;
		}

		// Fallback for keys found nowhere: GetKvPref<bool> without a default is true only when the
		// stored int is exactly 1, so an absent key yields false.
		method = (k) => GetKvPref<bool>(k);
		methodDict[key] = method;
		res = method(key);
		return res;
	}


	#endregion

	#region kv Method

	/// <summary>
	/// Stores first and notifies afterwards, so every listener already sees the new value in the
	/// dictionary. oldValue is default(T) when the key was absent. Listeners run from last to
	/// first; a listener can remove itself during the callback without another listener being
	/// skipped, because removing at index i does not shift the earlier entries.
	/// </summary>
	public void SetKv<T>(string key, T value, params object[] messages) {
		
		T oldValue = default(T);
		Dictionary<string, T> dict = GetDict<T>();
		if (dict.ContainsKey(key))
			oldValue = dict[key];
		dict[key] = value;
		
		List<Action<string, T, T, object[]>> listeners = GetListeners<T>(key);
		for (int i = listeners.Count - 1; i >= 0; i--) {
			listeners[i](key, oldValue, value, messages);
		}

		List<Action<string, object, object, object[]>> objlisteners = GetObjListeners(key);
		for (int i = objlisteners.Count - 1; i >= 0; i--) {
			// oldValue and value are boxed to object for this list.
			objlisteners[i](key, oldValue, value, messages);
		}

		List<Action<string, object[]>> keyListeners = GetKeyListeners(key);
		for (int i = keyListeners.Count - 1; i >= 0; i--) {
			// Exceptions from key-only listeners are swallowed so the remaining ones still run. An
			// exception from a typed or object listener above propagates, and the listeners after
			// it are not called.
			try {
				keyListeners[i](key, messages);
			}
			catch (Exception) {
			}			
		}			
	}

	/// <summary>
	/// Reads through GetKv, which stores default(T) first if the key is missing. Example:
	/// SetKv&lt;int&gt;("x", v =&gt; v + 1) on a missing key stores 0, then stores 1 and notifies
	/// with old 0 and new 1.
	/// </summary>
	public void SetKv<T>(string key, Func<T, T> editFunc, params object[] messages) {
		T oldValue = GetKv<T>(key);
		T newValue = editFunc(oldValue);
		SetKv<T>(key, newValue, messages);
	}

	public T GetKv<T>(string key) {
		return GetKv<T>(key, default(T));
	}

	/// <summary>
	/// A missing key gets defValue written into the dictionary, so the first default sticks.
	/// Example: GetKv&lt;int&gt;("a", 5) and then GetKv&lt;int&gt;("a", 9) both return 5.
	/// </summary>
	public T GetKv<T>(string key, T defValue) {

		T returnValue = defValue;
		Dictionary<string, T> dict = GetDict<T>();
		if (dict.ContainsKey(key))
			returnValue = dict[key];
		else
			dict[key] = returnValue;
		return returnValue;
	}
	#endregion KV Method

	#region pref kv method


	/// <summary>
	/// True when the key is stored under any PlayerPrefs type.
	/// </summary>
	public bool ContainsKvPref(string key) {
		return PlayerPrefs.HasKey(key);
	}
	/// <summary>
	/// oldValue is read without a default, so an absent key reports 0, an empty string or false to
	/// listeners. For a T that is not string, int, float or bool, nothing is stored, but listeners
	/// are still notified.
	/// </summary>
	public void SetKvPref<T>(string key, T value, params object[] messages) {
		T oldValue = GetKvPref<T>(key);
		switch (Type.GetTypeCode(typeof(T))) {
			case TypeCode.String:
				PlayerPrefs.SetString(key, value.ToString());
				break;
			case TypeCode.Int32:
				PlayerPrefs.SetInt(key, (int)Convert.ChangeType(value, typeof(int)));
				break;
			case TypeCode.Single:
				PlayerPrefs.SetFloat(key, (float)Convert.ChangeType(value, typeof(float)));
				break;
			case TypeCode.Boolean:
				// Bools are written as 1 for true and 0 for false.
				PlayerPrefs.SetInt(key, (((bool)Convert.ChangeType(value, typeof(bool))) ? 1 : 0));
				break;
		}

		List<Action<string, T, T, object[]>> listeners = GetListeners<T>(key);
		for (int i = listeners.Count - 1; i >= 0; i--) {
			listeners[i](key, oldValue, value, messages);
		}

		List<Action<string, object, object, object[]>> objlisteners = GetObjListeners(key);
		for (int i = objlisteners.Count - 1; i >= 0; i--) {
			objlisteners[i](key, oldValue, value, messages);
		}

		List<Action<string, object[]>> keyListeners = GetKeyListeners(key);
		for (int i = keyListeners.Count - 1; i >= 0; i--) {
			// Unlike SetKv, exceptions from key-only listeners are not caught here. They reach the
			// caller after the pref has already been written.
			keyListeners[i](key, messages);
		}
	}

	/// <summary>
	/// This overload takes no messages, so listeners receive an empty array.
	/// </summary>
	public void SetKvPref<T>(string key, Func<T, T> editFunc) {
		T oldValue = GetKvPref<T>(key);
		T newValue = editFunc(oldValue);
		SetKvPref<T>(key, newValue);
	}

	/// <summary>
	/// Without a default, PlayerPrefs gives an empty string, 0 or 0f for absent keys. A bool is
	/// true only when the stored int is exactly 1. Other types return default(T).
	/// </summary>
	public T GetKvPref<T>(string key) {
		T returnValue = default(T);
		switch (Type.GetTypeCode(typeof(T))) {
			case TypeCode.String:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetString(key), typeof(T));
				break;
			case TypeCode.Int32:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetInt(key), typeof(T));
				break;
			case TypeCode.Single:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetFloat(key), typeof(T));
				break;
			case TypeCode.Boolean:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetInt(key) == 1, typeof(T));
				break;
		}
		return returnValue;
	}

	/// <summary>
	/// The default is converted to the stored type and handed to PlayerPrefs, which returns it when
	/// the key is absent.
	/// </summary>
	public T GetKvPref<T>(string key, T defValue) {
		T returnValue = default(T);
		switch (Type.GetTypeCode(typeof(T))) {
			case TypeCode.String:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetString(key, defValue.ToString()), typeof(T));
				break;
			case TypeCode.Int32:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetInt(key, (int)Convert.ChangeType(defValue, typeof(int))), typeof(T));
				break;
			case TypeCode.Single:
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetFloat(key,
				(float)Convert.ChangeType(defValue, typeof(float))), typeof(T));
				break;
			case TypeCode.Boolean:
				// The int read back is converted to bool, so any nonzero value is true. Example: a
				// stored 2 gives true here but false from the overload without a default, which
				// requires exactly 1.
				returnValue = (T)Convert.ChangeType(PlayerPrefs.GetInt(key, (((bool)Convert.ChangeType(defValue, typeof(bool))) ? 1 : 0)), typeof(T));
				break;
		}
		return returnValue;
	}

	#endregion pref kv method

	#region Listener
	/// <summary>
	/// Contains uses delegate equality (same target and method), so registering the same handler
	/// twice has no effect.
	/// </summary>
	public void RegisterKvListener<T>(string key, Action<string, T, T, object[]> listener) {
		List<Action<string, T, T, object[]>> list = GetListeners<T>(key);
		if (!list.Contains(listener))
			list.Add(listener);
	}


	public void UnregisterKvListener<T>(string key, Action<string, T, T, object[]> listener) {
		List<Action<string, T, T, object[]>> list = GetListeners<T>(key);
		if (list.Contains(listener))
			list.Remove(listener);
	}

	/// <summary>
	/// Keyed only by the key string, so one key holds a listener list for a single T at a time.
	/// </summary>
	protected Hashtable kvListeners = new Hashtable();

	public List<Action<string, T, T, object[]>> GetListeners<T>(string key) {
		List<Action<string, T, T, object[]>> list = null;
		if (kvListeners.ContainsKey(key))
			list = kvListeners[key] as List<Action<string, T, T, object[]>>;
		else {
			list = new List<Action<string, T, T, object[]>>();
			kvListeners[key] = list;
		}
		
		// Reached when the stored list was made for a different T and the as-cast gives null. The
		// list is replaced, which drops the listeners registered under the other type.
		if (list == null) {
			list = new List<Action<string, T, T, object[]>>();
			kvListeners[key] = list;
		}
		return list;
	}

	/// <summary>
	/// Notified by both SetKv and SetKvPref, with old and new values boxed.
	/// </summary>
	protected Dictionary<string, List<Action<string, object, object, object[]>>> objListeners = new Dictionary<string, List<Action<string, object, object, object[]>>>();

	public void RegisterObjListener(string key, Action<string, object, object, object[]> listener) {
		List<Action<string, object, object, object[]>> list = GetObjListeners(key);
		if (!list.Contains(listener))
			list.Add(listener);
	}


	public void UnregisterObjListener(string key, Action<string, object, object, object[]> listener) {
		List<Action<string, object, object, object[]>> list = GetObjListeners(key);
		if (list.Contains(listener))
			list.Remove(listener);
	}

	public List<Action<string, object, object, object[]>> GetObjListeners(string key) {
		List<Action<string, object, object, object[]>> list = null;
		if (objListeners.ContainsKey(key))
			list = objListeners[key] as List<Action<string, object, object, object[]>>;
		else {
			list = new List<Action<string, object, object, object[]>>();
			objListeners[key] = list;
		}

		if (list == null) {
			list = new List<Action<string, object, object, object[]>>();
			objListeners[key] = list;
		}
		return list;
	}

	/// <summary>
	/// Key-only listeners receive just the key and the messages, not the values.
	/// </summary>
	protected Dictionary<string, List<Action<string, object[]>>> keyListeners = new Dictionary<string, List<Action<string, object[]>>>();

	public void RegisterKeyListener(string key, Action<string, object[]> listener) {
		List<Action<string, object[]>> list = GetKeyListeners(key);
		if (!list.Contains(listener))
			list.Add(listener);
	}


	public void UnregisterKeyListener(string key, Action<string, object[]> listener) {
		List<Action<string, object[]>> list = GetKeyListeners(key);
		if (list.Contains(listener))
			list.Remove(listener);
	}

	public List<Action<string, object[]>> GetKeyListeners(string key) {
		List<Action<string, object[]>> list = null;
		if (keyListeners.ContainsKey(key))
			list = keyListeners[key];
		else {
			list = new List<Action<string, object[]>>();
			keyListeners[key] = list;
		}
		return list;
	}


	#endregion Listener

	#region Question And Answer

	/// <summary>
	/// Keys are boxed objects in a Hashtable, so an int 3 and a long 3 are different keys.
	/// </summary>
	protected System.Collections.Hashtable anwserFuncs = new System.Collections.Hashtable();

	/// <summary>
	/// The first function added for a key wins. Later adds are ignored until RemoveAnwser clears
	/// the key.
	/// </summary>
	public void AddAnwser<TKey, TInput, TResult>(TKey key, Func<TInput, TResult> anwserFunc) {
		if (!anwserFuncs.ContainsKey(key))
			anwserFuncs[key] = anwserFunc;
	}

	public void AddAnwser<TInput, TResult>(int key, Func<TInput, TResult> anwserFunc) {
		AddAnwser<int, TInput, TResult>(key, anwserFunc);
	}

	public void AddAnwser<TKey, TResult>(TKey key, Func<TResult> anwserFunc) {
		if (!anwserFuncs.ContainsKey(key))
			anwserFuncs[key] = anwserFunc;
	}

	public void AddAnwser<TResult>(int key, Func<TResult> anwserFunc) {
		AddAnwser<int, TResult>(key, anwserFunc);
	}

	public void RemoveAnwser<TKey>(TKey key) {
		anwserFuncs.Remove(key);
	}

	public void RemoveAnwser(int key) {
		RemoveAnwser<int>(key);
	}

	/// <summary>
	/// An unregistered key reads as null from the Hashtable, so Ask returns default(TResult). The
	/// type arguments must match the ones used at registration; otherwise the as-cast gives null
	/// and the call throws NullReferenceException.
	/// </summary>
	public TResult Ask<TKey, TInput, TResult>(TKey key, TInput input) {
		TResult res = default(TResult);
		if (anwserFuncs[key] != null) {
			Func<TInput, TResult> func = anwserFuncs[key] as Func<TInput, TResult>;
			res = func(input);
		}
		return res;
	}

	public TResult Ask<TInput, TResult>(int key, TInput input) {
		return Ask<int, TInput, TResult>(key, input);
	}

	/// <summary>
	/// Follows the same rules as the input overload, for functions that take no argument.
	/// </summary>
	public TResult Ask<TKey, TResult>(TKey key) {
		TResult res = default(TResult);
		if (anwserFuncs[key] != null) {
			Func<TResult> func = anwserFuncs[key] as Func<TResult>;
			res = func();
		}
		return res;
	}

	public TResult Ask<TResult>(int key) {
		return Ask<int, TResult>(key);
	}

	#endregion Question And Answer
}
