// Stand-in for the host that runs a Unity player: loads the first scene, runs frames of 1/30 s, reads
// the player's commands line by line and prints what a person would see (`look`).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;

namespace UnityEngine
{
	/// <summary>
	/// Run loads the first scene, steps one frame and then hands each input line to Command until
	/// the input ends or Engine.quit is set. Click, touch, drag, swipe and push first store their
	/// input and then step one frame, so the input arrives inside that frame: a click or gesture
	/// goes in as a closure in Engine.input, and key goes in as Engine.keyUp. wait steps
	/// round(seconds × 30) frames, so "wait 2" runs 60 frames. A look prints only objects active in
	/// the hierarchy, and any line that is unknown or malformed comes back as "? " followed by the
	/// line.
	/// </summary>
	public static class TextPlayer
	{
		static TextWriter output;
		static readonly Dictionary<int, FingerGestures.Finger> fingers = new Dictionary<int, FingerGestures.Finger>();

		/// <summary>Where everything the stand-ins print goes (Console.Out unless set).</summary>
		public static TextWriter Out { get { return output ?? Console.Out; } set { output = value; } }

		public static int Run(string firstScene, TextReader input, TextWriter output)
		{
			Out = output;
			Engine.quit = false;
			Application.LoadLevelAsync(firstScene);
			Frame();
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null) Command(line);
			Out.Flush();
			return 0;
		}

		public static void Frame() { Engine.Frame(); }

		/// <summary>Destroys every object, forgets loaded prefabs and the scene; keeps the registrations.</summary>
		public static void Reset()
		{
			Engine.Reset();
			fingers.Clear();
		}

		public static void Command(string line)
		{
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			string rest = line.Trim().Substring(w[0].Length).Trim();
			float a, b, c;
			KeyCode key;
			switch (w[0])
			{
				case "wait":
					if (w.Length != 2 || !Number(w[1], out a)) break;
					for (int i = (int)Math.Round(a * 30); i > 0 && !Engine.quit; i--) Frame();
					return;
				case "click":
					if (rest.Length == 0) break;
					Engine.input = () => Click(rest);
					Frame();
					return;
				case "key":
					if (w.Length != 2 || !Enum.TryParse(w[1], true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) break;
					Engine.keyUp = key;
					Frame();
					return;
				case "touch":
					int index = 0;
					if (w.Length < 4 || w.Length > 5 || !Number(w[2], out a) || !Number(w[3], out b)
						|| (w.Length == 5 && !int.TryParse(w[4], out index))) break;
					FingerGestures.Finger finger;
					if (!fingers.TryGetValue(index, out finger)) fingers[index] = finger = new FingerGestures.Finger(index);
					var position = new Vector2(a, b);
					finger.Position = position;
					if (w[1] == "down") Engine.input = () => Broadcast("OnFingerDown", new FingerDownEvent(finger, position));
					else if (w[1] == "move") Engine.input = () => Broadcast("OnFingerMove", new FingerMotionEvent(finger, position));
					else if (w[1] == "up") Engine.input = () => Broadcast("OnFingerUp", new FingerUpEvent(finger, position));
					else break;
					Frame();
					return;
				case "drag":
					if (w.Length != 3 || !Number(w[1], out a) || !Number(w[2], out b)) break;
					Engine.input = () => Broadcast("OnDrag", new DragGesture(new Vector2(a, b)));
					Frame();
					return;
				case "swipe":
					if (w.Length != 3 || (w[1] != "up" && w[1] != "down") || !Number(w[2], out a)) break;
					Engine.input = () => Broadcast("OnSwipe", new SwipeGesture(w[1] == "up" ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down, a));
					Frame();
					return;
				case "push":
					if (w.Length < 4 || !Number(w[w.Length - 2], out b) || !Number(w[w.Length - 1], out c)) break;
					string name = string.Join(" ", w, 1, w.Length - 3);
					GameObject go = GameObject.Find(name) ?? Tracked(name);
					FSBodyComponent body = go == null ? null : go.GetComponent<FSBodyComponent>();
					if (body == null) Out.WriteLine("no such body: " + name);
					else body.PhysicsBody.LinearVelocity = new FVector2(b, c);
					Frame();
					return;
				case "look":
					if (w.Length != 1) break;
					Look();
					return;
			}
			Out.WriteLine("? " + line);
		}

		static bool Number(string s, out float value)
		{
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		static void Click(string name)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.destroyed || go.name != name || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c.GetType().Name == "UIEvent" && !c.destroyed)
					{
						go.SendMessage("OnClick");
						return;
					}
			}
			Out.WriteLine("no such button is visible: " + name);
		}

		/// <summary>To every enabled script, active in the hierarchy, that declares the handler.</summary>
		static void Broadcast(string method, object e)
		{
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				var m = Engine.FindMethod(b.GetType(), method, 1, e);
				if (m != null) Engine.Call(b, m, new[] { e });
			}
		}

		/// <summary>The active objects in hierarchy order.</summary>
		static List<GameObject> Visible()
		{
			var list = new List<GameObject>();
			foreach (GameObject root in Engine.objects.ToArray())
				if (!root.destroyed && root.transform.parent == null)
					foreach (Transform t in root.transform.Tree())
						if (t.gameObject.activeInHierarchy) list.Add(t.gameObject);
			return list;
		}

		/// <summary>What `look` calls the puck (a root object "Ball" or with "puck" in its name), Player_down or Player_up.</summary>
		static GameObject Tracked(string role)
		{
			foreach (GameObject go in Visible())
				if (role == "puck" ? go.transform.parent == null && (go.name == "Ball" || go.name.IndexOf("puck", StringComparison.OrdinalIgnoreCase) >= 0)
					: go.name == role && (role == "Player_down" || role == "Player_up")) return go;
			return null;
		}

		static void Look()
		{
			var panels = new List<string>();
			foreach (GameObject go in Visible())
			{
				foreach (Component c in go.components)
				{
					if (c is UILabel && ((UILabel)c).enabled) Out.WriteLine("label " + go.transform.Path + ": " + OneLine(((UILabel)c).text));
					else if (c is UISprite && ((UISprite)c).enabled) Out.WriteLine("sprite " + go.transform.Path + ": " + OneLine(((UISprite)c).spriteName));
					var widget = c as UIWidget;
					var anchor = c as UIAnchor;
					if (widget != null && widget.enabled && !widget.color.Equals(Color.white))
						Out.WriteLine("colour " + go.transform.Path + ": " + Fixed(widget.color.r, widget.color.g, widget.color.b, widget.color.a));
					else if (c is UISlider) Out.WriteLine("slider " + go.transform.Path + ": " + Fixed(((UISlider)c).value));
					else if (anchor != null && (anchor.relativeOffset.x != 0 || anchor.relativeOffset.y != 0))
						Out.WriteLine("anchor " + go.transform.Path + ": " + Fixed(anchor.relativeOffset.x, anchor.relativeOffset.y));
				}
				if (go.name.StartsWith("pn")) panels.Add(go.name);
			}
			Out.WriteLine(("panels: " + string.Join(", ", panels)).TrimEnd());
			foreach (string role in new[] { "puck", "Player_down", "Player_up" })
			{
				GameObject go = Tracked(role);
				if (go == null) continue;
				Vector3 p = go.transform.position;
				Out.WriteLine(role + ": " + Fixed(p.x, p.y, p.z));
			}
			// A challenge level's paddles keep their prefab names.
			foreach (GameObject go in Visible())
			{
				if (go.transform.parent != null || !go.name.Contains("_handle")) continue;
				Vector3 p = go.transform.position;
				Out.WriteLine("paddle " + go.name + ": " + Fixed(p.x, p.y, p.z));
			}
		}

		static string Fixed(params float[] values)
		{
			return string.Join(" ", Array.ConvertAll(values, v => (Math.Round(v, 2) == 0 ? 0 : v).ToString("F2", CultureInfo.InvariantCulture)));
		}

		static string OneLine(string s) { return (s ?? "").Replace("\r", "").Replace("\n", "\\n"); }
	}
}
