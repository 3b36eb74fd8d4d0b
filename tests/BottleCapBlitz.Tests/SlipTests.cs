using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class SlipTests
	{
		static GameStatsData Stats { get { return GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>().StatsData; } }

		/// Waits (at most the given seconds) for two items about to meet where a cap shot now would meet them, and shoots there.
		static bool ShootAPair(float seconds)
		{
			var shooter = new Vector2(160f, 100f);
			const float capSpeed = 600f;
			var last = Play.Items();
			for (float t = 0f; t < seconds; t += 1f / 30f)
			{
				Play.Run(1f / 30f);
				var now = Play.Items();
				for (int i = 0; i < now.Count; i++)
				{
					for (int j = i + 1; j < now.Count; j++)
					{
						int a = Before(last, now[i]), b = Before(last, now[j]);
						if (a < 0 || b < 0 || now[i].Key.Contains("Pebble") || now[j].Key.Contains("Pebble")) continue;
						Vector2 pi = now[i].Value, pj = now[j].Value, vi = (pi - last[a].Value) * 30f, vj = (pj - last[b].Value) * 30f;
						Vector2 dp = pi - pj, dv = vi - vj;
						float tMeet = dv.sqrMagnitude < 1f ? 0f : Mathf.Max(0f, -(dp.x * dv.x + dp.y * dv.y) / dv.sqrMagnitude);
						Vector2 meet = (pi + pj + (vi + vj) * tMeet) / 2f;
						if ((dp + dv * tMeet).magnitude > 10f || meet.y < 150f || meet.y > 470f || meet.x < 10f || meet.x > 310f
							|| Mathf.Abs((meet - shooter).magnitude / capSpeed - tMeet) > 1f / 60f) continue;
						Play.Do("tap " + (int)meet.x + " " + (int)meet.y);
						return true;
					}
				}
				last = now;
			}
			return false;
		}

		/// The same item a frame before: the nearest of that name.
		static int Before(List<KeyValuePair<string, Vector2>> last, KeyValuePair<string, Vector2> item)
		{
			int best = -1;
			for (int k = 0; k < last.Count; k++)
			{
				float d = (last[k].Value - item.Value).magnitude;
				if (last[k].Key == item.Key && d < 40f && (best < 0 || d < (last[best].Value - item.Value).magnitude)) best = k;
			}
			return best;
		}

		[Fact]
		public void ACopiedSpawnInfoKeepsTheBaseValuesThatEachReadVaries()
		{
			var info = ItemSpawnInfo.GetNew(ISI.X, 0f, ISI.Y, 0f, ISI.V, 60f, ISI.rV, 10f, ISI.A, 90f, ISI.rA, 20f, ISI.D, 1f, ISI.rD, 0.5f,
				ISI.T, GameDefs.eItemType.ICECUBE_PLAIN_SMALL);
			var copy = info.Copy();
			copy.RandVelocityRange = copy.RandAngleDegRange = copy.RandDelayRange = 0f;

			Assert.Equal(new[] { 60f, 90f, 1f }, new[] { copy.Velocity, copy.AngleDeg, copy.Delay });
		}

		[Fact]
		public void TheTotalBoundsOfAnObjectWithoutARendererAreItsChildrens()
		{
			Engine.Reset();
			var root = new GameObject("Root");
			foreach (var x in new[] { 10f, 14f })
			{
				var child = new GameObject("Child");
				child.transform.parent = root.transform;
				child.transform.position = new Vector3(x, 20f, 0f);
				child.AddComponent<Renderer>();
			}

			var bounds = TotalBoundsUtil.GetTotalBounds(root);
			Assert.Equal(new Vector3(12f, 20f, 0f), bounds.center);
			Assert.Equal(new Vector3(9.5f, 19.5f, -0.5f), bounds.min);
		}

		[Fact]
		public void AMomentLateInTheDayFloorsToThatDay()
		{
			var lateToday = DateTime.Today.AddHours(23.5);
			var span = TimeDefs.GetTimeSpanSinceStartOfTimeToDate(lateToday);

			Assert.Equal(DateTime.Today, new DateTime(0).Add(TimeDefs.FloorTimeSpanToNearestDay(span)));
		}

		[Fact]
		public void ANewSoundtrackOutlivesTheFadeOfTheLast()
		{
			Play.Start();
			var soundtrack = GameObject.Find("AudioManager").GetComponent<AudioSource>();
			Managers.AudioManager.StopSoundtrack(1f);
			Play.Run(0.5f);
			var gameTrack = new AudioClip { name = "InGameSoundtrack" };
			Managers.AudioManager.PlaySoundtrack(gameTrack, 1f, 0f);
			Play.Run(1f);
			Assert.True(soundtrack.isPlaying);
			Assert.Equal(1f, soundtrack.volume);
			Assert.Same(gameTrack, soundtrack.clip);
		}

		[Fact]
		public void TheBoostMenuLeftForTheCoinMenuIsSwitchedOff()
		{
			Play.Start(() =>
			{
				Play.SkipTutorial();
				PlayerPrefs.SetString("unlocksEarnedArrayKey", "0,0,0,0,0,0,0,0,0,1");
			});
			Play.Do("click PlayBtn", "wait 1");
			Assert.Equal("BoostShopState", Play.State);
			Assert.Contains("label  TitleLabel: Boosts", Play.Screen());

			Play.Do("click GetCoinsBtn", "wait 1");

			Assert.Contains("label  TitleLabel: Get Coins", Play.Screen());
			Assert.DoesNotContain("label  TitleLabel: Boosts", Play.Screen());
			Assert.Empty(Play.Errors);
		}

		[Fact]
		public void ACapLeftLoadedByAReplayScoresItsComboOnceInTheNextRound()
		{
			Play.Start(() =>
			{
				Play.SkipTutorial();
				PlayerPrefs.SetInt("playerLevelKey", 3); // its waves throw cubes across each other's path
			});
			// Replay from the pause menu with a cap loaded: the next round loads the other cap first, then that one.
			Play.Do("click PlayBtn", "wait 4", "click PauseBtn", "click RetryBtn", "wait 4", "tap 160 400", "wait 1");
			Assert.Equal(1, Stats.NumProjectilesFired);

			Assert.True(ShootAPair(40f));
			Play.Run(1f);

			// Two ice cubes and the combo of two, the combo counted once.
			Assert.Equal(1, Stats.CombosCount);
			Assert.Equal(2 * PointDefs.POINTS_ICE_CUBE + PointDefs.GetPointsForCombo(2), Stats.PointsEarned);
			Assert.Contains("label  ScoreLabel: " + Stats.PointsEarned, Play.Screen());
			Assert.Empty(Play.Errors);
		}
	}
}
