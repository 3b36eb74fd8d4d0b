/*
 * Plays a first run end to end: the tutorial, then a tapped-through round to the results, checking
 * both are counted as completed.
 */
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class RoundTests
	{
		[Fact]
		public void TheFirstRoundTeachesThenPlaysToTheResults()
		{
			Play.Start();
			Play.PlayTutorial();

			Assert.Equal(1, Play.Saved.TutorialNumberCompleted);
			Play.TapItems(75f);

			Assert.Equal("ResultsMenuState", Play.State);
			Assert.Contains("button HomeBtn", Play.Screen());
			Assert.Equal(1, Play.Saved.TotalGamesCompleted);
			Assert.Empty(Play.Errors);
		}
	}
}
