using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstRunSavesDefaultsAndOpensTheMainMenuWithItsSoundtrack()
		{
			Play.Start();

			Assert.Equal("MainMenuState", Play.State);
			Assert.Equal("PreloaderState", Managers.ApplicationManager.LastState.GetType().Name);
			Assert.Contains("button PlayBtn", Play.Screen());
			Assert.Contains("button ShopBtn", Play.Screen());
			Assert.Equal(100, PlayerPrefs.GetInt("coinsKey"));
			Assert.Equal(1, Play.Saved.PlayerLevel);
			var music = GameObject.Find("AudioManager").GetComponent<AudioSource>();
			Assert.True(music.isPlaying);
			Assert.Equal("MainMenuSoundtrackAud", music.clip.name);
			Assert.Empty(Play.Errors);
		}
	}
}
