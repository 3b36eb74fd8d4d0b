/*
 * Checks the pause menu reached during a round: the clock freezes and resumes, Home ends the round
 * at the main menu, Retry starts a new one, and the sound checkboxes act at once and are saved.
 * Every test goes through PauseARound, which starts past the tutorial, presses Play, waits 8
 * seconds and pauses, then runs any further commands. The helpers look up the round manager,
 * countdown label and audio sources in the scene on each read.
 */
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class PauseTests
	{
		/// <summary>
		/// Looked up on each read, so after Retry it returns the new round's manager, not the old
		/// one.
		/// </summary>
		static InGameManagerScript Round { get { return GameObject.FindWithTag("InGameManager").GetComponent<InGameManagerScript>(); } }

		static string CountDown { get { return GameObject.Find("CountDownLabel").GetComponent<UILabel>().text; } }

		static AudioSource[] Sounds { get { return GameObject.Find("AudioManager").GetComponents<AudioSource>(); } }

		static void PauseARound(params string[] then)
		{
			Play.Start(Play.SkipTutorial);
			// Pauses 8 seconds into the round, then runs the caller's commands from the paused
			// menu.
			Play.Do("click PlayBtn", "wait 8", "click PauseBtn");
			Play.Do(then);
		}

		[Fact]
		public void PauseFreezesTheRoundClockAndResumeContinuesIt()
		{
			PauseARound();
			float left = Round.TimeLeft;
			string shown = CountDown;
			// Three seconds while paused must change neither TimeLeft nor the label text.
			Play.Run(3f);

			Assert.Equal("PauseGameState", Play.State);
			Assert.Contains("label  TitleLabel: Paused", Play.Screen());
			Assert.Equal(left, Round.TimeLeft);
			Assert.Equal(shown, CountDown);
			Play.Do("click ContinueBtn", "wait 2");
			Assert.Equal("InGameState", Play.State);
			// Two seconds after Continue the clock has lost between 2 and 3 seconds, allowing for
			// the frames the resume takes.
			Assert.InRange(Round.TimeLeft, left - 3f, left - 2f);

			// Escape both pauses and resumes, as the rest of this test checks.
			Play.Do("key escape");
			left = Round.TimeLeft;
			Play.Run(3f);
			Assert.Equal("PauseGameState", Play.State);
			Assert.Equal(left, Round.TimeLeft);
			Play.Do("key escape", "wait 1");
			Assert.Equal("InGameState", Play.State);
			Assert.True(Round.TimeLeft < left);
			Assert.DoesNotContain("Paused", Play.Screen());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void HomeFromPauseEndsTheRoundAtTheMainMenu()
		{
			PauseARound("click HomeBtn", "wait 3");

			Assert.Equal("MainMenuState", Play.State);
			Assert.Equal("InGameState", Managers.ApplicationManager.LastState.GetType().Name);
			// Home removes the Game object, counts no completed game, and leaves the time scale at
			// 1.
			Assert.Null(GameObject.FindWithTag("Game"));
			Assert.Contains("button PlayBtn", Play.Screen());
			Assert.DoesNotContain("Paused", Play.Screen());
			Assert.Equal(0, Play.Saved.TotalGamesCompleted);
			Assert.Equal(1f, Time.timeScale);
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void RetryFromPauseStartsAFreshRound()
		{
			PauseARound();
			var first = GameObject.FindWithTag("Game").GetComponent<GameScript>();
			Play.Do("click RetryBtn", "wait 1.5");

			Assert.Equal("InGameState", Play.State);
			var game = Assert.Single(GameObject.FindGameObjectsWithTag("Game"));
			Assert.NotSame(first, game.GetComponent<GameScript>());
			// Retry resets TimeLeft to the full GAME_TIME, which then runs down again.
			Assert.Equal(GameDefs.GAME_TIME, Round.TimeLeft);
			Play.Run(3f);
			Assert.True(Round.TimeLeft < GameDefs.GAME_TIME);
			Assert.DoesNotContain("Paused", Play.Screen());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void PauseMenuSoundCheckboxesToggleTheAudioAndAreSaved()
		{
			PauseARound("click SoundCheckbox");

			Assert.False(Managers.AudioManager.IsSoundFX);
			Assert.Equal(0, PlayerPrefs.GetInt("isSoundFXSavDatKey"));
			// With sound effects off no source on the audio manager plays, and the key is saved as
			// 0.
			Assert.DoesNotContain(Sounds, s => s.isPlaying);
			Play.Do("click SoundCheckbox", "click MusicCheckbox");
			Assert.True(Managers.AudioManager.IsSoundFX);
			// Turning effects back on restarts the looping sea waves clip while music stays off.
			Assert.Contains(Sounds, s => s.isPlaying && s.loop && s.clip.name == AudioDefs.SFX_SEA_WAVES_NAME);
			Assert.False(Managers.AudioManager.IsSoundTrack);
			Assert.Contains("button MusicCheckbox [off]", Play.Screen());
			Assert.Empty(Play.Errors);

			// Restart must load music off and effects on from the save.
			Play.Restart();
			Assert.False(Play.Saved.IsSoundtrackSavDat);
			Assert.True(Play.Saved.IsSoundFXSavDat);
			Assert.Contains("button MusicCheckbox [off]", Play.Screen());
		}
	}
}
