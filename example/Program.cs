// Starts Bottle Cap Blitz on the engine stand-in and takes typed commands, one a line (type "help").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace BottleCapBlitz.Example
{
	public static class Program
	{
		public const float FrameTime = 1f / 30f;

		static string s_lastState;

		const string Help = @"commands:
  click NAME        click the button of that name as screen shows it, or the one that sends that message
  answer TITLE      press the button of that title on the alert or rate prompt on screen
  touch X Y         a finger touches the screen at X Y (pixels, origin bottom left; the screen is 320x480)
  release X Y       the finger lifts at X Y
  tap X Y           touch and release
  key NAME          press a key (escape is the Android back key)
  wait SECONDS      let the game run
  screen            list the active labels, buttons, items in flight and shop caps
  pause / resume    the app goes to the background / comes back
  quit";

		public static int Main(string[] args)
		{
			Engine.Logged += line => Console.WriteLine("  | " + line);
			Scene.Build();
			ReportState();
			Run(0.5f);
			Console.WriteLine(Help);
			string line;
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0) continue;
				Console.WriteLine("> " + line);
				try
				{
					if (!Execute(line)) break;
				}
				catch (Exception e)
				{
					Console.WriteLine("  ! " + e.GetType().Name + ": " + e.Message);
				}
			}
			return 0;
		}

		/// Runs one typed command; false when the command is quit.
		public static bool Execute(string line)
		{
			var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string cmd = parts[0].ToLowerInvariant();
			float F(int i) { return float.Parse(parts[i], CultureInfo.InvariantCulture); }
			switch (cmd)
			{
				case "click":
					var target = FindButton(string.Join(" ", parts.Skip(1)));
					if (target == null) { Console.WriteLine("  no active button named " + string.Join(" ", parts.Skip(1))); break; }
					target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					Run(0.5f);
					break;
				case "touch": Input.SetTouch(0, new Vector2(F(1), F(2)), TouchPhase.Began); Run(0.1f); break;
				case "release": Input.SetTouch(0, new Vector2(F(1), F(2)), TouchPhase.Ended); Run(0.1f); break;
				case "tap":
					Input.SetTouch(0, new Vector2(F(1), F(2)), TouchPhase.Began);
					Input.SetTouch(0, new Vector2(F(1), F(2)), TouchPhase.Ended);
					Run(0.5f);
					break;
				case "answer":
					if (!Answer(string.Join(" ", parts.Skip(1)))) Console.WriteLine("  no alert or prompt with that button on screen");
					Run(0.5f);
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
					Run(0.5f);
					break;
				case "wait": Run(F(1)); break;
				case "screen": Console.WriteLine(ScreenListing()); break;
				case "pause": Engine.ApplicationPause(true); Run(0.1f); break;
				case "resume": Engine.ApplicationPause(false); Run(0.1f); break;
				case "quit": return false;
				default: Console.WriteLine(Help); break;
			}
			return true;
		}

		/// Runs frames for the given seconds, reporting each change of state.
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f && !Application.QuitRequested; t += FrameTime)
			{
				Engine.Frame(FrameTime);
				ReportState();
			}
		}

		static void ReportState()
		{
			var state = Managers.ApplicationManager.CurrentState;
			string name = state == null ? "none" : state.GetType().Name;
			if (name == s_lastState) return;
			s_lastState = name;
			Console.WriteLine("[state] " + name);
		}

		static IEnumerable<GameObject> ActiveObjects()
		{
			return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject);
		}

		/// The user presses the button of that title on the alert or the rate prompt on screen.
		static bool Answer(string title)
		{
			var alert = ELLERAAndroidAlert.Pending;
			var prompt = ELLERARatePrompt.Pending;
			if (alert != null && (title == alert.Button1Title || title == alert.Button2Title))
				ELLERAAndroidAlert.Answer(title == alert.Button1Title ? "button1" : "button2");
			else if (prompt != null && (title == prompt.Button1Title || title == prompt.Button2Title))
				ELLERARatePrompt.Answer(title == prompt.Button1Title ? "button1" : "button2");
			else return false;
			return true;
		}

		/// The active button of that name (an object with a button script, or any active object of that name).
		public static GameObject FindButton(string name)
		{
			var buttons = Buttons(ActiveObjects().ToList());
			var matches = ActiveObjects().Where(g => (ShownName(g) == name || g.name == name || Action(g) == name
				|| (buttons.TryGetValue(g, out var shown) && shown == name)) && g.GetComponents<Collider>().All(c => c.enabled))
				.OrderBy(g => !OnScreen(g)).ToList();
			return matches.FirstOrDefault(g => g.GetComponents<UIButtonMessage>().Length > 0 || g.GetComponents<UICheckbox>().Length > 0)
				?? matches.FirstOrDefault();
		}

		/// Whether the object lies on the screen (NGUI points from the screen's centre): only there can a finger reach it.
		static bool OnScreen(GameObject g)
		{
			var p = g.transform.position;
			return Mathf.Abs(p.x) <= Screen.width / 2f && Mathf.Abs(p.y) <= Screen.height / 2f;
		}

		/// An object's name as the example shows it: without the "Prefab(Clone)" of an instance.
		static string ShownName(GameObject g)
		{
			return g.name.Replace("(Clone)", "").Replace("Prefab", "");
		}

		/// What a button does: the message it sends (two buttons of one prefab share a name, not this).
		static string Action(GameObject g)
		{
			var message = g.GetComponents<UIButtonMessage>().FirstOrDefault();
			return message == null || string.IsNullOrEmpty(message.functionName) ? null : message.functionName;
		}

		/// The active buttons with the names the screen shows: buttons that share a name and a message are told
		/// apart by the texts of their item's labels and their icons' sprite names, e.g. "CoinShopMenuItemBtn (2000 Coins, Buy)".
		static Dictionary<GameObject, string> Buttons(List<GameObject> objects)
		{
			var buttons = objects.Where(g => g.GetComponents<UIButtonMessage>().Length > 0 || g.GetComponents<UICheckbox>().Length > 0).ToList();
			return buttons.ToDictionary(g => g, g =>
			{
				if (buttons.Count(o => ShownName(o) == ShownName(g) && Action(o) == Action(g)) < 2) return ShownName(g);
				var texts = g.transform.parent.gameObject.GetComponentsInChildren<UILabel>().Where(l => l.enabled && l.gameObject.activeInHierarchy)
					.Select(l => l.text).Concat(g.GetComponentsInChildren<UISprite>().Where(s => s.gameObject.activeInHierarchy).Select(s => s.spriteName))
					.Where(t => !string.IsNullOrEmpty(t)).Distinct();
				return ShownName(g) + " (" + string.Join(", ", texts).Replace("\n", " ") + ")";
			});
		}

		/// The screen as a player reads it: the active labels, the items in flight and the shop's caps with the
		/// screen points where a tap reaches them, and the active buttons.
		public static string ScreenListing()
		{
			var objects = ActiveObjects().ToList();
			var labels = objects.SelectMany(g => g.GetComponents<UILabel>()).Where(l => l.enabled && !string.IsNullOrEmpty(l.text))
				.Select(l => "  label  " + ShownName(l.gameObject) + ": " + l.text.Replace("\n", " "));
			var buttons = Buttons(objects).Select(b => "  button " + b.Value
				+ (b.Key.GetComponents<UICheckbox>().Length > 0 ? " [" + (b.Key.GetComponents<UICheckbox>()[0].isChecked ? "on" : "off") + "]" : "")
				+ (Action(b.Key) != null ? " -> " + Action(b.Key) : ""));
			var items = objects.Where(g => g.CompareTag("Item") && Camera.main != null).Select(g =>
			{
				var p = Camera.main.WorldToScreenPoint(g.transform.position);
				return "  item   " + ShownName(g) + " at " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
			});
			var caps = objects.SelectMany(g => g.GetComponents<BottleCapShopMenuItemScript>()).Select(c =>
			{
				var p = GameObject.FindWithTag("NGUICamera").camera.WorldToScreenPoint(c.transform.position);
				return "  cap    " + c.ItemData.ItemName + " (" + c.ItemData.ItemCoinPrice + " coins) at " + Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
			});
			labels = labels.Concat(items).Concat(caps);
			return "[screen] " + (Managers.ApplicationManager.CurrentState == null ? "" : Managers.ApplicationManager.CurrentState.GetType().Name) + "\n"
				+ string.Join("\n", labels.Concat(buttons.Distinct()));
		}
	}
}
