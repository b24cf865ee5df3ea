// Stand-in for the Unity engine's player loop: the scene's objects, the order of the lifecycle
// messages, coroutines, Invoke, end-of-frame destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
			internal int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<MonoBehaviour> loadAwake = new List<MonoBehaviour>();

		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static int assetMode, frameCount;
		internal static bool loading, quit;
		internal static double time, realtime;
		internal static float deltaTime, timeScale = 1;
		internal static KeyCode? keyUp;
		internal static Action input;
		internal static string nextScene;
		internal static AsyncOperation nextOperation;

		internal static void Print(string line) { TextPlayer.Out.WriteLine(line); }

		internal static void Error(Exception e)
		{
			string at = (e.StackTrace ?? "").Trim().Split('\n')[0];
			int cut = at.IndexOf(" in ");
			Print("[error] " + e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + (cut > 0 ? at.Substring(0, cut) : at).Trim() + ")" : ""));
		}

		/// <summary>An instance method of the script (any visibility) taking no argument, or one that accepts arg.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argc, object arg)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length != argc) continue;
					if (argc == 0 || ps[0].ParameterType.IsInstanceOfType(arg) || (arg == null && !ps[0].ParameterType.IsValueType)) return m;
				}
			return null;
		}

		internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Error(e);
				return null;
			}
		}

		/// <summary>A lifecycle message (Awake, Start, Update, ...); the most derived declaration is called once.</summary>
		internal static void Message(MonoBehaviour b, string name)
		{
			var key = new KeyValuePair<Type, string>(b.GetType(), name);
			MethodInfo m;
			if (!messages.TryGetValue(key, out m)) messages[key] = m = FindMethod(b.GetType(), name, 0, null);
			if (m == null) return;
			var routine = Call(b, m, null) as IEnumerator;
			if (routine != null) StartCoroutine(b, routine);
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg)
		{
			bool received = false;
			if (!go.destroyed && go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b == null || b.destroyed) continue;
					MethodInfo m = hasArg ? FindMethod(b.GetType(), name, 1, arg) : null;
					object[] args = m == null ? null : new[] { arg };
					if (m == null) m = FindMethod(b.GetType(), name, 0, null);
					if (m == null) continue;
					received = true;
					Call(b, m, args);
				}
			if (!received) Print("[error] SendMessage " + name + " has no receiver!");
		}

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || c.gameObject.isAsset) return;
			b.added = true;
			behaviours.Add(b);
			if (loading) loadAwake.Add(b);
			else Awaken(b);
		}

		internal static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || loading || b.destroyed || !b.added || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Message(b, "Awake");
			Refresh(b);
		}

		/// <summary>Sends OnEnable or OnDisable when the script's enabled-and-active state changes.</summary>
		internal static void Refresh(MonoBehaviour b)
		{
			bool want = b.awoken && !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy;
			if (want == b.live) return;
			b.live = want;
			Message(b, want ? "OnEnable" : "OnDisable");
		}

		/// <summary>The scripts under go with their active state, before a change of activity or parent.</summary>
		internal static List<KeyValuePair<MonoBehaviour, bool>> Snap(GameObject go)
		{
			var snap = new List<KeyValuePair<MonoBehaviour, bool>>();
			if (go.isAsset) return snap;
			foreach (object c in go.transform.Tree(true))
			{
				var b = c as MonoBehaviour;
				if (b != null && b.added) snap.Add(new KeyValuePair<MonoBehaviour, bool>(b, b.gameObject.activeInHierarchy));
			}
			return snap;
		}

		/// <summary>After the change: Awake/OnEnable for what became active, OnDisable for the rest, whose coroutines end.</summary>
		internal static void Apply(List<KeyValuePair<MonoBehaviour, bool>> snap)
		{
			foreach (var pair in snap)
			{
				MonoBehaviour b = pair.Key;
				bool now = b.gameObject.activeInHierarchy;
				if (now == pair.Value || b.destroyed) continue;
				if (now && !b.awoken) Awaken(b);
				else Refresh(b);
				if (!now) foreach (Coroutine c in coroutines) if (c.owner == b) c.done = true;
			}
		}

		static void Gone(MonoBehaviour b)
		{
			if (b.destroyed) return;
			if (b.live)
			{
				b.live = false;
				Message(b, "OnDisable");
			}
			if (b.awoken) Message(b, "OnDestroy");
		}

		internal static void DestroyNow(Object o)
		{
			// Destroying a Transform is silently ignored in this stub; Unity refuses too, but logs
			// an error telling you to destroy the GameObject instead.
			if (o == null || o is Transform) return;
			var go = o as GameObject;
			if (go != null)
			{
				foreach (object c in go.transform.Tree(true))
					if (c is MonoBehaviour) Gone((MonoBehaviour)c);
				foreach (Transform t in go.transform.Tree())
				{
					t.gameObject.destroyed = true;
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			}
			else if (o is Component)
			{
				var c = (Component)o;
				if (c is MonoBehaviour) Gone((MonoBehaviour)c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
			behaviours.RemoveAll(b => b.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (Coroutine c in coroutines) if (c.owner.destroyed) c.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			if (routine == null) return null;
			if (b.destroyed || b.gameObject.isAsset || !b.gameObject.activeInHierarchy)
			{
				Print("[error] Coroutine couldn't be started because the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs inline.</summary>
		static void Step(Coroutine c)
		{
			c.frame = frameCount;
			try
			{
				while (!c.done)
				{
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext())
					{
						c.stack.Pop();
						c.done = c.stack.Count == 0;
						continue;
					}
					object current = top.Current;
					if (current is IEnumerator)
					{
						c.stack.Push((IEnumerator)current);
						continue;
					}
					c.wait = current;
					if (current is WaitForSeconds) c.until = time + ((WaitForSeconds)current).seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Error(e);
				c.done = true;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.frame >= frameCount) return false;
			if (c.wait is WaitForSeconds) return time >= c.until - 1e-6;
			// Any other yielded value, such as a Coroutine returned by StartCoroutine, resumes on
			// the next frame in this stub; Unity waits until a yielded Coroutine has finished.
			return true;
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.awoken && !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One frame: Start for new scripts, the player's input, Update, coroutines and Invokes that
		/// are due, LateUpdate, then the end of the frame (pending scene load, pending Destroy).
		/// </summary>
		internal static void Frame()
		{
			frameCount++;
			// Every frame lasts exactly a thirtieth of a second, scaled by timeScale, unlike
			// Unity, where deltaTime is the measured length of the previous frame.
			realtime += 1 / 30.0;
			deltaTime = timeScale / 30f;
			time += deltaTime;
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all)
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Message(b, "Start");
				}
			Action given = input;
			input = null;
			if (given != null) given();
			foreach (MonoBehaviour b in all) if (Runs(b) && b.started) Message(b, "Update");

			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Ready(c)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.frame >= frameCount || time < i.due - 1e-6 || !invokes.Remove(i) || i.owner.destroyed) continue;
				MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0, null);
				if (m == null) Print("[error] Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, m, null);
			}
			foreach (var pair in later.ToArray())
				if (pair.Key <= frameCount && later.Remove(pair)) pair.Value();

			foreach (MonoBehaviour b in all) if (Runs(b) && b.started) Message(b, "LateUpdate");

			if (nextScene != null) LoadScene();
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			keyUp = null;
		}

		/// <summary>
		/// Destroys every root object not kept by DontDestroyOnLoad, runs the scene's builder, then
		/// wakes the scripts it added, in the order they were added.
		/// </summary>
		static void LoadScene()
		{
			string name = nextScene;
			AsyncOperation operation = nextOperation;
			nextScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			loading = true;
			try
			{
				scenes[name]();
			}
			catch (Exception e)
			{
				Error(e);
			}
			finally
			{
				loading = false;
			}
			MonoBehaviour[] woken = loadAwake.ToArray();
			loadAwake.Clear();
			foreach (MonoBehaviour b in woken) Awaken(b);
			// The whole scene is built in one step at the end of the requesting frame, and
			// progress jumps straight to 1; Unity's asynchronous loading spreads over frames and
			// reports progress as it goes.
			operation.progress = 1;
		}

		internal static void Reset()
		{
			var all = new List<Object>(objects);
			all.AddRange(assets.Values);
			foreach (Object o in all)
			{
				o.destroyed = true;
				var go = o as GameObject;
				if ((object)go != null) foreach (Transform t in go.transform.Tree()) foreach (Component c in t.gameObject.components) c.destroyed = t.gameObject.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			later.Clear();
			toDestroy.Clear();
			loadAwake.Clear();
			assets.Clear();
			assetMode = frameCount = 0;
			loading = quit = false;
			time = realtime = 0;
			deltaTime = 0;
			timeScale = 1;
			keyUp = null;
			input = null;
			nextScene = null;
			PlayerPrefs.Forget();
			Random.Reseed();
		}
	}
}
