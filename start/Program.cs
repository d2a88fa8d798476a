// The start: the engine's part and no more. It registers the scene builders, loads the boot scene
// "Loading", and runs the typed commands, advancing game time only on "wait".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameStart
{
	public static class Program
	{
		/// <summary>
		/// Each writable static field of the game's scripts, mapped to the value it held at the
		/// first Boot, so that every later Boot can put back the launch state.
		/// </summary>
		static Dictionary<FieldInfo, object> statics;

		public static void Main()
		{
			Boot();
			// Commands are read until the input ends or quit is typed, and each one's printed text
			// is written as it comes.
			string line;
			while (!quit && (line = Console.ReadLine()) != null) Console.Write(Run(line));
		}

		/// <summary>A fresh launch: the scripts' static values as first loaded, the saved preferences
		/// read again from their file, and the boot scene.</summary>
		public static void Boot()
		{
			// These are the static fields of types outside any namespace, without the two network
			// types (PhotonNetwork.Reset handles those) and without open generic types, whose
			// statics have no value to read; constants and readonly fields cannot be assigned, so
			// they are skipped.
			var fields = typeof(Menupage).Assembly.GetTypes()
				.Where(t => t.Namespace == null && t != typeof(PhotonNetwork) && t != typeof(PhotonPlayer) && !t.IsGenericTypeDefinition)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly);
			// The first Boot takes the snapshot and every later Boot writes it back; Copy hands
			// out a fresh List<string>, so a script that changes a restored list leaves the
			// snapshot as it was.
			if (statics == null) statics = fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
			else foreach (var pair in statics) pair.Key.SetValue(null, Copy(pair.Value));
			quit = false;
			// A joystick still held by an earlier drag is forgotten.
			held.Clear();
			Engine.Reset();
			PhotonNetwork.Reset();
			PlayerPrefs.Reload();
			Debug.Lines.Clear();
			Scenes.Register();
			Engine.LoadNow("Loading");
		}

		/// <summary>
		/// Only List&lt;string&gt; gets a new list; any other value goes back as the same value or
		/// object.
		/// </summary>
		static object Copy(object v) => v is List<string> l ? new List<string>(l) : v;

		static bool quit;
		static readonly HashSet<GameObject> held = new HashSet<GameObject>();

		/// <summary>Runs one typed command and returns what it prints.</summary>
		public static string Run(string line)
		{
			// Runs of spaces count as one, so "click  Shop  Buyitem 3" gives click, Shop, Buyitem
			// and 3; an object's name is therefore always one word.
			var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines beginning with # are remarks and print nothing.
			if (w.Length == 0 || w[0].StartsWith("#")) return "";
			try
			{
				switch (w[0])
				{
					case "wait": Engine.Run(Number(w[1])); return "";
					case "quit": quit = true; return "";
					// The when clause puts "show Screen" ahead of the general show, which would
					// otherwise look for an object named Screen.
					case "show" when w[1] == "Screen":
						return "Screen scene=" + Engine.SceneName + " fullScreen=" + Screen.fullScreen + " quality=" + QualitySettings.level + " timeScale=" + Time.timeScale + "\n";
					// Find returns error text or null, so ?? runs the action only when the object
					// exists; click and drag also need it active in the hierarchy, while show and
					// set do not.
					case "show": return Find(w[1], false, out var shown) ?? Build.Show(shown);
					case "click": return Find(w[1], true, out var clicked) ?? Click(clicked, w[2], string.Join(" ", w.Skip(3)));
					case "set": return Find(w[1], false, out var target) ?? Set(target, w[2], string.Join(" ", w.Skip(3)));
					case "key": Input.Tap(Enum.Parse<KeyCode>(w[1], true)); Engine.Run(0.04f); return "";
					// Every word between the command and the last is the axis name, so "axis Mouse
					// X 2.5" sets "Mouse X" to 2.5.
					case "axis": Input.SetAxis(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Number(w[w.Length - 1])); return "";
					case "drag": return Find(w[1], true, out var stick) ?? Drag(stick, Number(w[2]), Number(w[3]));
					case "swipe": Swipe(Number(w[1]), Number(w[2])); return "";
					case "release":
						// Only an object an earlier drag holds can be released, and Remove drops
						// it, so a second release gives "not held".
						if (Find(w[1], false, out var up) != null || !held.Remove(up)) return "not held: " + w[1] + "\n";
						foreach (var h in up.GetComponents<Component>().OfType<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(null));
						return "";
				}
				return "unknown command: " + w[0] + " (wait, click, show, set, key, axis, drag, release, swipe, quit)\n";
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException)
			{
				// Too few words, a bad number, or an unknown key or enum name end here as a
				// message; any other exception leaves Run.
				return "cannot read '" + line.Trim() + "': " + e.Message + "\n";
			}
		}

		/// <summary>
		/// The invariant culture reads "0.5" the same on any machine's locale.
		/// </summary>
		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		static string Find(string name, bool active, out GameObject go)
		{
			go = Build.Find(name);
			if (go == null) return "no object " + name + "\n";
			return active && !go.activeInHierarchy ? name + " is not active\n" : null;
		}

		static object Parse(string text, Type t)
		{
			if (t == typeof(string)) return text;
			if (t.IsEnum) return Enum.Parse(t, text, true);
			return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
		}

		/// <summary>A button press: the named public method of a script on the object.</summary>
		static string Click(GameObject go, string method, string arg)
		{
			foreach (var script in go.GetComponents<MonoBehaviour>())
			{
				// Scripts are tried in component order; a method matches by name and by parameter
				// count, none with no argument and exactly one otherwise.
				var mi = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == "" ? 0 : 1));
				if (mi == null) continue;
				if (script is CallbacksController) return "refused: " + method + " is called only by the billing and ad services\n";
				Engine.Call(script, method, arg == "" ? new object[0] : new[] { Parse(arg, mi.GetParameters()[0].ParameterType) });
				return "";
			}
			return "no method " + method + (arg == "" ? "()" : "(" + arg + ")") + " on " + go.name + "\n";
		}

		/// <summary>The inspector: sets a public field of a component of the object.</summary>
		static string Set(GameObject go, string member, string value)
		{
			// The member is "Type.field", as "raycastfire.Firerate"; a name with no dot throws
			// IndexOutOfRangeException, which Run reports.
			var parts = member.Split('.');
			var c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]);
			var f = c?.GetType().GetField(parts[1], BindingFlags.Public | BindingFlags.Instance);
			if (f == null) return "no field " + member + " on " + go.name + "\n";
			f.SetValue(c, Parse(value, f.FieldType));
			return "";
		}

		/// <summary>A finger of its own on the free screen: down, moving dx, dy pixels over half a
		/// second of game time, then up.</summary>
		static void Swipe(float dx, float dy)
		{
			const int moves = 24;
			var touch = new Touch { fingerId = 7, position = new Vector2(900, 500), phase = TouchPhase.Began };
			Vector2 step = new Vector2(dx, dy) * (1f / moves);
			Input.touchList.Add(touch);
			// With dx 240 each step is 10 pixels: tick 0 is Began, ticks 1 to 24 move 10 each, and
			// tick 25 is Ended, 26 ticks in all.
			for (int i = 0; i <= moves + 1; i++)
			{
				if (i > moves) { touch.phase = TouchPhase.Ended; touch.deltaPosition = new Vector2(0, 0); }
				else if (i > 0) { touch.phase = TouchPhase.Moved; touch.deltaPosition = step; touch.position += step; }
				// The finger, added last, is rewritten in place each tick and then removed, so any
				// other touches stay as they were.
				Input.touchList[Input.touchList.Count - 1] = touch;
				Engine.Tick();
			}
			Input.touchList.RemoveAt(Input.touchList.Count - 1);
		}

		/// <summary>A finger on a joystick: x and y from -1 to 1 across its pad.</summary>
		static string Drag(GameObject go, float x, float y)
		{
			var rect = (RectTransform)go.transform;
			// For a 200 by 200 pad, x 0 and y 0 put the pointer 100 left of and 100 above the
			// rect's position.
			var ped = new PointerEventData(null) { position = (Vector2)rect.position + new Vector2((x - 1) * rect.sizeDelta.x / 2, (y + 1) * rect.sizeDelta.y / 2) };
			foreach (var c in go.GetComponents<Component>())
			{
				// The first drag of an object sends pointer-down, and a component that handles
				// both gets only that; later drags until release send OnDrag.
				if (!held.Contains(go) && c is IPointerDownHandler down) down.OnPointerDown(ped);
				else if (c is IDragHandler drag) drag.OnDrag(ped);
			}
			held.Add(go);
			return "";
		}
	}
}
