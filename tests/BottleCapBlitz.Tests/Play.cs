using System;
using System.Collections.Generic;
using System.IO;
using BottleCapBlitz.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BottleCapBlitz.Tests
{
	/// Drives the game as the example does: the scene, the frame loop, typed commands; a fresh save for each test.
	public static class Play
	{
		/// <summary>
		/// Shared by every test; parallel runs stay off by the assembly attribute above, as this
		/// log and the game's statics are process-wide.
		/// </summary>
		public static readonly List<string> Log = new List<string>();

		static Play()
		{
			Engine.Logged += line => Log.Add(line);
			// One save folder per process, so separate test processes do not share saves.
			PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "bottlecapblitz-tests-" + Environment.ProcessId);
		}

		/// A first run: no saved data, every stand-in as new, the game started on the example's scene.
		public static void Start(Action beforeStart = null)
		{
			Reset();
			// Cleared and saved before beforeStart, so the keys it sets are the only save the game
			// loads.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			beforeStart?.Invoke();
			Scene.Build();
			Run(0.5f);
		}

		/// A later run of the game on what was saved.
		public static void Restart()
		{
			Reset();
			// Reads back the previous run's save without clearing it.
			PlayerPrefs.Reload();
			Scene.Build();
			Run(0.5f);
		}

		static void Reset()
		{
			Engine.Reset();
			Log.Clear();
			Chartboost.Reset(); ELLERAVungle.Reset(); VungleAndroidManager.Reset();
			ELLERAAndroidAlert.Reset(); ELLERARatePrompt.Reset(); IOSPluginUtils.Reset(); AppStore.Reset();
			LocalNotifications.Reset(); SocialStandIn.Reset();
			// Statics that would otherwise carry the last test's tutorial and popup flags into
			// this one.
			AppDefs.promptNoMoreEnergyOnMainMenuCreate = false;
			TutorialDefs.isGameInTutorial = false;
			FreshChallenges.Forget();
		}

		/// The challenge manager's statics outlive a scene (the game has one); each test builds a new one.
		class FreshChallenges : ChallengeManager
		{
			/// <summary>
			/// Reached through a subclass so the statics can be set by their bare names.
			/// </summary>
			public static void Forget()
			{
				_statsData = null;
				_areStatsUsable = false;
				_dailyChallengeOldValue1 = _dailyChallengeOldValue2 = 0f;
				DailyChallengeWaitingToBeRewarded = null;
			}
		}

		public static void Run(float seconds) { Program.Run(seconds); }

		public static void Do(params string[] commands)
		{
			foreach (var c in commands) Program.Execute(c);
		}

		public static string Screen() { return Program.ScreenListing(); }

		/// Marks the tutorial as done in the save, as after a first round (call it in Start's beforeStart).
		public static void SkipTutorial() { PlayerPrefs.SetInt("tutorialNumberCompletedKey", 1); }

		/// The items in flight, as the player sees them: screen points of the active items (pebbles last).
		public static List<KeyValuePair<string, Vector2>> Items()
		{
			var list = new List<KeyValuePair<string, Vector2>>();
			foreach (var g in GameObject.FindGameObjectsWithTag("Item"))
			{
				var p = Camera.main.WorldToScreenPoint(g.transform.position);
				list.Add(new KeyValuePair<string, Vector2>(g.name, new Vector2(p.x, p.y)));
			}
			// False sorts before true, so pebbles go last; List.Sort is unstable, so the order
			// among the rest is not kept.
			list.Sort((a, b) => a.Key.Contains("Pebble").CompareTo(b.Key.Contains("Pebble")));
			return list;
		}

		/// Plays for the given seconds as a player would: every half second, taps the first item on screen above
		/// the fire line (pebbles only when hitPebbles), else waits.
		public static void TapItems(float seconds, bool hitPebbles = false)
		{
			for (float t = 0f; t < seconds; t += 0.5f)
			{
				// Screen box x 0 to 320, y 110 to 480; with no match Find returns a pair whose Key
				// is null.
				var target = Items().Find(i => i.Value.x > 0 && i.Value.x < 320 && i.Value.y > 110 && i.Value.y < 480
					&& (hitPebbles || !i.Key.Contains("Pebble")));
				if (target.Key != null) Do("tap " + (int)target.Value.x + " " + (int)target.Value.y);
				else Run(0.5f);
			}
		}

		/// From the main menu through the first round's tutorial: Play, the eight sections, to the round's start.
		public static void PlayTutorial()
		{
			Do("click PlayBtn", "wait 8", "tap 160 300");
			TapItems(30f);
			Do("tap 160 300");
		}

		/// <summary>
		/// Empty string when no state is current.
		/// </summary>
		public static string State { get { var s = Managers.ApplicationManager.CurrentState; return s == null ? "" : s.GetType().Name; } }

		public static GameSavedData Saved { get { return Managers.ApplicationManager.SavedData; } }

		/// Script errors the game logged (Unity logs them and goes on).
		public static List<string> Errors { get { return Log.FindAll(l => l.StartsWith("Exception") || l.StartsWith("Error")); } }
	}
}
