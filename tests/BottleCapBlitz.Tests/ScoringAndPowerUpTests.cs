using System;
using System.Collections.Generic;
using System.Linq;
using BottleCapBlitz.Example;
using UnityEngine;
using Xunit;

namespace BottleCapBlitz.Tests
{
	public class ScoringAndPowerUpTests
	{
		/// The loaded cap on screen, and how long after a tap it leaves.
		static readonly Vector2 Cap = new Vector2(159f, 100f);
		/// <summary>
		/// The cap leaves 2/30 s after the tap, then flies at 600 screen points a second, as Aim
		/// and Passes model it.
		/// </summary>
		const float Launch = 2f / 30f;

		static readonly PlayerDefs.eUnlockType[] AllFruit = { PlayerDefs.eUnlockType.UNLOCK_CHERRY, PlayerDefs.eUnlockType.UNLOCK_WATERMELON,
			PlayerDefs.eUnlockType.UNLOCK_STRAWBERRY, PlayerDefs.eUnlockType.UNLOCK_LIME, PlayerDefs.eUnlockType.UNLOCK_ORANGE, PlayerDefs.eUnlockType.UNLOCK_BLUEBERRY };

		static GameStatsData Stats { get { return GameObject.FindWithTag("MainSceneManager").GetComponent<MainSceneManagerScript>().StatsData; } }

		static string Label(string name)
		{
			var line = Play.Screen().Split('\n').FirstOrDefault(l => l.StartsWith("  label  " + name + ": "));
			return line == null ? null : line.Substring(line.IndexOf(": ") + 2);
		}

		/// A later round: the tutorial done, the player at level 4 (pebbles and harder waves, no daily challenges yet)
		/// with those unlocks and that cap; Play pressed.
		static void StartRound(PlayerDefs.eUnlockType[] unlocks = null, ShopDefs.eShopItemType cap = 0)
		{
			Play.Start(() =>
			{
				Play.SkipTutorial();
				PlayerPrefs.SetInt("playerLevelKey", 4);
				PlayerPrefs.SetInt("currentSelectedProjectileKey", (int)cap);
				var earned = new int[PlayerDefs.UNLOCK_TYPE_COUNT];
				foreach (var u in unlocks ?? new PlayerDefs.eUnlockType[0]) earned[(int)u] = 1;
				PlayerPrefs.SetString("unlocksEarnedArrayKey", string.Join(",", earned));
			});
			Play.Do("click PlayBtn");
		}

		/// The wave manager's word on the specials: "start X", "end X".
		static List<string> Specials()
		{
			var said = new List<string>();
			var waves = GameObject.FindWithTag("WaveManager").GetComponent<WaveManager>();
			waves.SpecialStartEvent += e => said.Add("start " + e.SpecialType);
			waves.SpecialEndEvent += e => said.Add("end " + e.SpecialType);
			return said;
		}

		/// Where the player sees the item going: its screen point t seconds on.
		static Vector2 At(GameObject item, float t)
		{
			// Projects p + v t + a t²/2 in screen points, velocity and acceleration scaled by the
			// same 6. E.g. v = (0, 60), a = (0, -120), t = 0.5: p + (0, 30) - (0, 15) = p + (0,
			// 15).
			Vector2 p = Camera.main.WorldToScreenPoint(item.transform.position), v = item.rigidbody.velocity * 6f;
			Vector2 a = item.rigidbody.isKinematic ? Vector3.zero
				: (Physics.gravity + item.GetComponent<ItemScript>().ConstantForceVel / Time.fixedDeltaTime) * 6f;
			return p + v * t + a * t * t / 2f;
		}

		/// Where to tap to hit the item: where it is when the cap (600 points a second) gets there.
		static Vector2 Aim(GameObject item)
		{
			float t = 0f;
			// The flight time depends on where the item will be, so it is refined four times from
			// 0. E.g. an item 300 points from the cap: first t = 2/30 + 0.5 ≈ 0.57, then
			// recomputed from where it is at 0.57.
			for (int i = 0; i < 4; i++) t = Launch + Vector2.Distance(At(item, t), Cap) / 600f;
			return At(item, t);
		}

		/// How near the item comes (across or along, whichever is larger) to a cap thrown now at the point.
		static float Passes(GameObject item, Vector2 aim)
		{
			float nearest = float.MaxValue;
			// Samples the first second in 5 ms steps; the cap stays at Cap until Launch. If aim
			// equals Cap, normalized is zero and the cap does not move.
			for (float t = 0f; t < 1f; t += 0.005f)
			{
				var d = At(item, t) - (Cap + (aim - Cap).normalized * 600f * Mathf.Max(0f, t - Launch));
				nearest = Mathf.Min(nearest, Mathf.Max(Mathf.Abs(d.x), Mathf.Abs(d.y)));
			}
			return nearest;
		}

		/// Plays frame by frame, up to the seconds, until the player's pick among the items in play gives
		/// a point, then taps there.
		static bool TapWhen(Func<List<GameObject>, Vector2?> pick, float seconds = 30f)
		{
			for (float t = 0f; t < seconds; t += Program.FrameTime)
			{
				// Only items whose aim point falls in x 10 to 310, y 150 to 470 are offered to the
				// pick.
				var p = pick(GameObject.FindGameObjectsWithTag("Item").Where(g => new Rect(10f, 150f, 300f, 320f).Contains(Aim(g))).ToList());
				if (p != null) { Play.Do("tap " + (int)p.Value.x + " " + (int)p.Value.y); return true; }
				Play.Run(Program.FrameTime);
			}
			return false;
		}

		static Func<List<GameObject>, Vector2?> Named(string name)
		{
			return items => items.Where(i => i.name.Contains(name)).Select(i => (Vector2?)Aim(i)).FirstOrDefault();
		}

		/// A throw through two cubes that passes wide of every other item.
		static Vector2? Pair(List<GameObject> items)
		{
			foreach (var a in items.Where(i => i.name.Contains("Cube")))
				foreach (var b in items.Where(i => i != a && i.name.Contains("Cube")))
					if (Passes(b, Aim(a)) < 8f && items.All(o => o == a || o == b || Passes(o, Aim(a)) > 40f))
						return Aim(a);
			return null;
		}

		/// A throw at a cube that passes a pebble a little wider than the cap, and every other item wider still.
		static Vector2? NearMiss(List<GameObject> items)
		{
			// The pebble must pass between 21 and 27: beyond 21 like every other item, under 27 to
			// count as near.
			return items.Where(c => c.name.Contains("Cube") && items.All(o => o == c || Passes(o, Aim(c)) > 21f) && items.Any(p => p.name.Contains("Pebble")
				&& Passes(p, Aim(c)) < 27f)).Select(c => (Vector2?)Aim(c)).FirstOrDefault();
		}

		[Fact]
		public void ALaterRoundThrowsTheLevelsWavesAndTheEquippedCapAndEndsInTheResults()
		{
			StartRound(null, ShopDefs.eShopItemType.SHOP_ITEM_BOTTLE_CAP_3);
			Play.Run(1f);
			// The clock shows the full time until the intro ends; 6 seconds in it is 3 down.
			Assert.Equal(((int)GameDefs.GAME_TIME).ToString(), Label("CountDownLabel"));
			Play.Run(5f);	// the clock starts once the cap's intro is over
			Assert.Equal(((int)GameDefs.GAME_TIME - 3).ToString(), Label("CountDownLabel"));

			Func<IEnumerable<GameObject>> thrown = () => GameObject.FindGameObjectsWithTag("Projectile").Where(c => c.transform.parent.name != "CapFlicker");
			// A tap at the loaded cap throws nothing; the loaded cap, under CapFlicker, is left
			// out of thrown.
			Play.Do("touch 160 90", "release 160 90");
			Assert.Empty(thrown());
			Play.Do("touch 160 300", "release 160 300");
			var cap = thrown().Single();
			Assert.NotNull(cap.GetComponent<PooledObjectScript>());
			Assert.Equal("bottleCap21Cola", cap.transform.Find("ProjectileObject").renderer.material.name);

			var seen = new HashSet<string>();
			while (Play.State == "InGameState" && Label("CountDownLabel") != "0")
			{
				seen.UnionWith(Play.Items().Where(i => i.Value.y > 0f).Select(i => i.Key.Replace("(Clone)", "")));
				Play.Run(0.5f);
			}
			Assert.Contains("IceCubeSmallPrefab", seen);
			Assert.Contains("BlackPebblePrefab", seen);
			Assert.NotEmpty(Play.Items());
			Assert.Equal(0, Play.Saved.TotalGamesCompleted);
			while (Play.Items().Count > 0) Play.Run(Program.FrameTime);
			// The round counts as completed only once every item has left and a short wait has
			// passed.
			Play.Run(0.1f);
			Assert.Equal(1, Play.Saved.TotalGamesCompleted);
			Play.Run(GameDefs.GAME_OVER_DELAY + 1f);
			Assert.Equal("ResultsMenuState", Play.State);
			Assert.Empty(Play.Errors);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void HitCubesScoreTwoInOneThrowMakeAComboAndCombosInARowAChainOnceUnlocked(bool chainUnlocked)
		{
			StartRound(chainUnlocked ? new[] { PlayerDefs.eUnlockType.UNLOCK_COMBO_CHAIN } : null);
			Assert.True(TapWhen(Pair));
			Play.Run(1f);
			Assert.Equal(2 * PointDefs.POINTS_ICE_CUBE + PointDefs.GetPointsForCombo(2), Stats.PointsEarned);
			Assert.Equal(Stats.PointsEarned.ToString(), Label("ScoreLabel"));
			Assert.Equal(1, Stats.CombosCount);

			// Until a chain of 2 or four combos; with the chain locked the count label stays 0.
			while (Stats.HighestComboChain < 2 && Stats.CombosCount < 4) { Assert.True(TapWhen(Pair)); Play.Run(0.5f); }
			int score = Stats.PointsEarned;
			Assert.Equal(chainUnlocked ? "2" : "0", Label("ComboChainCountLabel"));
			// The chain's points come after COMBO_CHAIN_TIME, and only when it is unlocked.
			Play.Run(GameDefs.COMBO_CHAIN_TIME);
			Assert.Equal(score + (chainUnlocked ? PointDefs.GetPointsForComboChain(2) : 0), Stats.PointsEarned);
		}

		[Fact]
		public void ANearMissOnAPebbleIsACloseShaveAndAPebbleHitCostsPoints()
		{
			StartRound();
			Assert.True(TapWhen(Pair));
			Assert.True(TapWhen(NearMiss));
			Play.Run(1f);
			Assert.Equal(1, Stats.CloseShaves);
			int score = Stats.PointsEarned;
			// Three cubes: the pair's two and the near miss's one.
			Assert.Equal(3 * PointDefs.POINTS_ICE_CUBE + PointDefs.GetPointsForCombo(2) + PointDefs.POINTS_CLOSE_SHAVE, score);

			Assert.True(TapWhen(Named("Pebble")));
			Play.Run(1f);
			Assert.Equal(1, Stats.PebblesHitByCap);
			Assert.Equal(score + PointDefs.POINTS_BAD_ITEM, Stats.PointsEarned);
			Assert.Equal(Stats.PointsEarned.ToString(), Label("ScoreLabel"));
			Assert.Empty(Play.Items());
		}

		/// Plays a round in which every fruit thrown is that one (the game's test switch, put back after).
		static void EveryFruitIs(GameDefs.eItemType fruit, Action round)
		{
			// Restored in finally, so a failed round leaves the statics as other tests expect
			// them.
			bool flag = TestDefs.TESTING_SPECIAL_TYPE_FLAG;
			var type = TestDefs.TESTING_SPECIAL_TYPE;
			TestDefs.TESTING_SPECIAL_TYPE_FLAG = true;
			TestDefs.TESTING_SPECIAL_TYPE = fruit;
			try { round(); }
			finally { TestDefs.TESTING_SPECIAL_TYPE_FLAG = flag; TestDefs.TESTING_SPECIAL_TYPE = type; }
		}

		/// Hits the fruit (where the pick says), as often as it comes, until its special starts; the specials said so far.
		static List<string> HitFruit(GameDefs.eItemType fruit, GameDefs.eSpecialType special, Func<List<GameObject>, Vector2?> pick = null)
		{
			StartRound(AllFruit);
			var said = Specials();
			while (!said.Contains("start " + special)) Assert.True(TapWhen(pick ?? Named(GameDefs.GetItemPrefabName(fruit))));
			return said;
		}

		/// A throw at the fruit while an ice cube flies inside its blast (the blast's box reaches 90 points each way).
		static Func<List<GameObject>, Vector2?> AmidCubes(GameDefs.eItemType fruit)
		{
			// Within 80 each way, inside the 90-point box with some margin.
			return items => items.Where(f => f.name.Contains(GameDefs.GetItemPrefabName(fruit)) && items.Any(c => c.name.Contains("IceCube")
				&& Mathf.Abs(Aim(c).x - Aim(f).x) < 80f && Mathf.Abs(Aim(c).y - Aim(f).y) < 80f)).Select(f => (Vector2?)Aim(f)).FirstOrDefault();
		}

		[Theory]
		[InlineData(GameDefs.eItemType.SPECIAL_STRAWBERRY, GameDefs.eSpecialType.SPECIAL_RAPID_FIRE, 1f)]
		[InlineData(GameDefs.eItemType.SPECIAL_WATERMELON, GameDefs.eSpecialType.SPECIAL_BULLET_TIME, GameDefs.SPECIAL_BULLET_TIME_TIME_SCALE)]
		[InlineData(GameDefs.eItemType.SPECIAL_BLUEBERRY, GameDefs.eSpecialType.SPECIAL_FREEZE, 1f)]
		[InlineData(GameDefs.eItemType.SPECIAL_ORANGE, GameDefs.eSpecialType.SPECIAL_TINY_CUBES, 1f)]
		[InlineData(GameDefs.eItemType.SPECIAL_LIME, GameDefs.eSpecialType.SPECIAL_DOUBLE_POINTS, 1f)]
		public void AHitFruitStartsItsSpecialWhichEnds(GameDefs.eItemType fruit, GameDefs.eSpecialType special, float timeScaleWhileOn)
		{
			EveryFruitIs(fruit, () =>
			{
				var said = HitFruit(fruit, special);
				float slowest = 1f;
				for (float t = 0f; t < 20f && !said.Contains("end " + special); t += Program.FrameTime)
				{
					Play.Run(Program.FrameTime);
					// Lowest time scale while on: below 1 only for bullet time, per the inline
					// data.
					slowest = Mathf.Min(slowest, Time.timeScale);
				}
				Assert.Contains("end " + special, said);
				Assert.Equal(timeScaleWhileOn, slowest);
				Assert.Equal(1f, Time.timeScale);
				Assert.Empty(Play.Errors);
			});
		}

		[Fact]
		public void ACherrysBlastSmashesTheCubesAroundItIntoABombCombo()
		{
			EveryFruitIs(GameDefs.eItemType.SPECIAL_CHERRY, () =>
			{
				HitFruit(GameDefs.eItemType.SPECIAL_CHERRY, GameDefs.eSpecialType.SPECIAL_BOMB, AmidCubes(GameDefs.eItemType.SPECIAL_CHERRY));
				Play.Run(2f);
				int smashed = Stats.IceCubesHitByBomb;
				Assert.True(smashed > 0);
				// E.g. 2 cubes smashed: 3 × POINTS_ICE_CUBE plus GetPointsForBombCombo(3).
				Assert.Equal((1 + smashed) * PointDefs.POINTS_ICE_CUBE + PointDefs.GetPointsForBombCombo(1 + smashed), Stats.PointsEarned);
				Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(BombBlastScript)));
			});
		}

		[Fact]
		public void AtTimeUpTheAppleGivesAMegaCubeThatScoresEachHitAndItsSmash()
		{
			StartRound(new[] { PlayerDefs.eUnlockType.UNLOCK_APPLE });
			var said = Specials();
			Play.Run(1f);
			while (Play.State == "InGameState" && Label("CountDownLabel") != "0") Play.Run(0.5f);
			// No special starts before time is up; the apple's mega cube comes only after.
			Assert.Empty(said);
			while (!said.Contains("start " + GameDefs.eSpecialType.SPECIAL_MEGA_CUBE)) Assert.True(TapWhen(Named("Apple"), 10f));

			for (float t = 0f; t < 10f && !said.Contains("end " + GameDefs.eSpecialType.SPECIAL_MEGA_CUBE); t += 0.2f)
			{
				// Only tapped once above y 150; until then the test waits 0.2 s at a time.
				var mega = Play.Items().Find(i => i.Key.Contains("Mega") && i.Value.y > 150f);
				if (mega.Key == null) Play.Run(0.2f);
				else Play.Do("touch " + (int)mega.Value.x + " " + (int)mega.Value.y, "release " + (int)mega.Value.x + " " + (int)mega.Value.y);
			}
			Assert.True(Stats.HitsOnMegaCube >= GameDefs.SPECIAL_MEGA_CUBE_HITS);
			Assert.Equal(PointDefs.POINTS_ICE_CUBE + Stats.HitsOnMegaCube * PointDefs.POINTS_MEGA_CUBE_HIT + PointDefs.POINTS_MEGA_CUBE_EXPLODE,
				Stats.PointsEarned);
			Play.Run(8f);
			Assert.Equal("ResultsMenuState", Play.State);
			Assert.Empty(Play.Errors);
		}
	}
}
