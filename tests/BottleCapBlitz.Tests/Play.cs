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
		public static readonly List<string> Log = new List<string>();

		static Play()
		{
			Engine.Logged += line => Log.Add(line);
			PlayerPrefs.Folder = Path.Combine(Path.GetTempPath(), "bottlecapblitz-tests-" + Environment.ProcessId);
		}

		/// A first run: no saved data, every stand-in as new, the game started on the example's scene.
		public static void Start(Action beforeStart = null)
		{
			Reset();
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
			PlayerPrefs.Reload();
			Scene.Build();
			Run(0.5f);
		}

		static void Reset()
		{
			Engine.Reset();
			Log.Clear();
			Chartboost.Reset(); ELLERAVungle.Reset(); VungleAndroidManager.Reset(); ELLERAFlurry.Reset();
			ELLERAAndroidAlert.Reset(); ELLERARatePrompt.Reset(); IOSPluginUtils.Reset(); AppStore.Reset();
			LocalNotifications.Reset(); SocialStandIn.Reset();
			AppDefs.promptNoMoreEnergyOnMainMenuCreate = false;
		}

		public static void Run(float seconds) { Program.Run(seconds); }

		public static void Do(params string[] commands)
		{
			foreach (var c in commands) Program.Execute(c);
		}

		public static string Screen() { return Program.ScreenListing(); }

		public static string State { get { var s = Managers.ApplicationManager.CurrentState; return s == null ? "" : s.GetType().Name; } }

		public static GameSavedData Saved { get { return Managers.ApplicationManager.SavedData; } }

		/// Script errors the game logged (Unity logs them and goes on).
		public static List<string> Errors { get { return Log.FindAll(l => l.StartsWith("Exception") || l.StartsWith("Error")); } }
	}
}
