using System.Collections.Generic;
using System.Linq;
using BottleCapBlitz.Example;
using Managers;
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class EngineAndStartTests
	{
		/// <summary>
		/// Sets touch 0 to the point and phase and runs one frame, so the input manager sees each
		/// phase on its own frame.
		/// </summary>
		static void Touch(float x, float y, TouchPhase phase)
		{
			Input.SetTouch(0, new Vector2(x, y), phase);
			Engine.Frame(Program.FrameTime);
		}

		/// <summary>
		/// True when no AudioSource in the scene is playing, including when there are none at all.
		/// </summary>
		static bool Silent()
		{
			return !Object.FindObjectsOfType(typeof(AudioSource)).Any(s => ((AudioSource)s).isPlaying);
		}

		[Fact]
		public void TouchesOnThePhoneBecomeTouchAndSwipeEvents()
		{
			// Resets the engine directly rather than through Play, because this test needs only
			// the input manager and no scene.
			Engine.Reset();
			var input = new GameObject("InputManager").AddComponent<InputManagerScript>();
			var events = new List<string>();
			input.OnTouchBegan += e => events.Add("began " + e.touchPosition.x + "," + e.touchPosition.y);
			input.OnTouchEnded += e => events.Add("ended " + e.touchPosition.x + "," + e.touchPosition.y);
			input.OnCompleteSwipe += e => events.Add("swipe " + e.StartPos.y + "-" + e.EndPos.y);

			// Only the second pair, 40 points apart vertically, adds a swipe (100-140), and it
			// comes after that pair's ended event; the first pair, 10 points apart, adds none.
			Touch(100f, 100f, TouchPhase.Began);
			Touch(110f, 110f, TouchPhase.Ended);
			Touch(100f, 100f, TouchPhase.Began);
			Touch(100f, 140f, TouchPhase.Ended);

			Assert.Equal(new[] { "began 100,100", "ended 110,110", "began 100,100", "ended 100,140", "swipe 100-140" }, events);
		}

		[Fact]
		public void ThePoolLendsItsObjectsTakesThemBackAndDestroysStrangers()
		{
			Engine.Reset();
			var poolObj = new GameObject("ObjectPool");
			// The object stays inactive while the component is added and Entries filled in;
			// activating it afterwards lets the pool set itself up from that list.
			poolObj.SetActive(false);
			var pool = poolObj.AddComponent<ObjectPoolScript>();
			pool.Entries = new List<ObjectPoolScript.ObjectPoolEntry>
			{
				new ObjectPoolScript.ObjectPoolEntry { Prefab = new GameObject("CapPrefab"), Count = 1 }
			};
			poolObj.SetActive(true);

			var cap = pool.GetObjectForType("CapPrefab", true);
			Assert.True(cap.activeSelf);
			// With Count 1 the only cap is already lent, so a second request returns null.
			Assert.Null(pool.GetObjectForType("CapPrefab", true));
			// Repool deactivates the cap, puts it back under the pool, and makes it the object
			// lent on the next request.
			cap.GetComponent<PooledObjectScript>().Repool();
			Assert.False(cap.activeSelf);
			Assert.Same(poolObj.transform, cap.transform.parent);
			Assert.Same(cap, pool.GetObjectForType("CapPrefab", true));

			var stranger = new GameObject("Stranger");
			// An object the pool did not create is destroyed; the destruction shows after the next
			// frame, when Unity's overloaded == makes it equal null.
			pool.PoolObject(stranger);
			Engine.Frame(Program.FrameTime);
			Assert.True(stranger == null);
		}

		[Fact]
		public void ASecondRunLoadsWhatTheFirstSavedAndRegainsTheEnergyOfTheTimeAway()
		{
			Play.Start();
			Play.Saved.PlayerCoins = 250;
			Play.Saved.CurrentEnergyCount = 1;
			// Moves the last regen time back two intervals plus 5 seconds, so the restart should
			// add 2 energy: 1 + 2 = 3, shown as 3/5.
			Play.Saved.AppLastEnergyRegenTimeInSeconds -= 2 * EnergyDefs.kTimeBetweenRegenerationInSeconds + 5;
			Play.Saved.SaveData();

			Play.Restart();

			Assert.Equal("MainMenuState", Play.State);
			Assert.Equal(250, Play.Saved.PlayerCoins);
			Assert.Contains("CountLabel: 3/5", Play.Screen());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void TheShopOpensAndClosesOnlyAsEachMenuFinishesLeaving()
		{
			Play.Start(Play.SkipTutorial);
			Program.FindButton("ShopBtn").SendMessage("OnClick");
			// Requests the in-game state while the main menu is still leaving for the shop; the
			// asserts show the pending shop transition is kept.
			ApplicationManager.SetState(typeof(InGameState));
			Engine.Frame(Program.FrameTime);

			Assert.Equal("MainMenuState", Play.State);
			Assert.IsType<ShopMenuState>(ApplicationManager.NextState);
			Assert.Contains("button PlayBtn", Play.Screen());
			// Only after 1.5 seconds has the main menu finished leaving, so ShopMenuState is
			// current and MainMenuState is the last state.
			Play.Run(1.5f);
			Assert.Equal("ShopMenuState", Play.State);
			Assert.IsType<MainMenuState>(ApplicationManager.LastState);
			Assert.DoesNotContain("button PlayBtn", Play.Screen());

			Play.Do("click BackBtn", "wait 1");
			Assert.Equal("MainMenuState", Play.State);
			Assert.IsType<ShopMenuState>(ApplicationManager.LastState);
			Assert.Contains("button PlayBtn", Play.Screen());
			Assert.DoesNotContain("button BackBtn", Play.Screen());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void TheSoundTogglesAreSavedAndSilenceTheGame()
		{
			Play.Start(Play.SkipTutorial);
			Assert.False(Silent());
			// Turns both music and sound effects off; Restart must then read both as off from the
			// save and start silent.
			Play.Do("click MusicCheckbox", "click SoundCheckbox");

			Assert.False(AudioManager.IsSoundTrack);
			Assert.False(AudioManager.IsSoundFX);
			Assert.True(Silent());
			Play.Restart();
			Assert.Contains("button SoundCheckbox [off]", Play.Screen());
			Assert.Contains("button MusicCheckbox [off]", Play.Screen());
			Assert.True(Silent());
			// Starting a round with both off still plays nothing.
			Play.Do("click PlayBtn", "wait 3");
			Assert.Equal("InGameState", Play.State);
			Assert.True(Silent());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void EnergyComesBackEveryEightMinutesUpToTheCap()
		{
			Play.Start();
			Assert.Equal(3, Play.Saved.CurrentEnergyCount);

			// One interval plus 5 seconds back adds one energy, 3 to 4, written to the prefs key
			// within the next frame.
			Play.Saved.AppLastEnergyRegenTimeInSeconds -= EnergyDefs.kTimeBetweenRegenerationInSeconds + 5;
			Play.Run(Program.FrameTime);
			Assert.Equal(4, PlayerPrefs.GetInt("currentEnergyCountKey"));
			// Seven more intervals go past the cap, so the count stops at kEnergyRegenerationCap
			// and the regen timer label is no longer shown.
			Play.Saved.AppLastEnergyRegenTimeInSeconds -= 7 * EnergyDefs.kTimeBetweenRegenerationInSeconds;
			Play.Run(Program.FrameTime);
			Assert.Equal(EnergyDefs.kEnergyRegenerationCap, PlayerPrefs.GetInt("currentEnergyCountKey"));
			Assert.DoesNotContain("TimerLabel", Play.Screen());
		}
	}
}
