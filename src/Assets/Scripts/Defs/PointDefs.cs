using UnityEngine;

// class used to define points and score mechanics for use throughout the app
public class PointDefs : MonoBehaviour {

	///////////////////////////////////////////////////////////////////
	//////////////////// basic point defines //////////////////////////

	// the basic points for each event
	public static int POINTS_ICE_CUBE = 1; // basic ice cube kill
	public static int POINTS_BAD_ITEM = -12; // points lost for killing an item that shouldn't be killed (bird poop, pebbles, etc.)
	public static int POINTS_CLOSE_SHAVE = 8; // points earned for having the near miss event
	public static int POINTS_MEGA_CUBE_EXPLODE = 25; // points earned for the 'explode' event killing a mega cube on the way out
	public static int POINTS_MEGA_CUBE_HIT = 1; // points gained for each time you hit the mega cube

	///////////////////////////////////////////////////////////////////
	//////////////////// point conversions ////////////////////////////

	public static float COINS_PER_SCORE_POINT = 0.1f; // how many coins are earned per score point.
	public static float XP_PER_SCORE_POINT = 0.05f; // how many XP points are earned per score point.

	/// <summary>
	/// Static initializers run in declaration order, so the per-point rates must stay declared
	/// above these. With 0.1 and 0.05 this gives 50 coins and 25 XP per second.
	/// </summary>
	public static float COIN_SCORE_COUNT_SPEED = (COINS_PER_SCORE_POINT * 500); // the speed at which the score counter counts coins (score point*this val per second)
	public static float XP_SCORE_COUNT_SPEED = (XP_PER_SCORE_POINT * 500); // the speed at which the score counter counts xp's (too many and it feels like a jackpot)
	public static float LEVEL_BAR_ANIM_DUR = 0.75f; // the amount of time in seconds for the level bar to travel to its new val



	///////////////////////////////////////////////////////////////////
	//////////////////// multipliers //////////////////////////////////

	// consts that are multiplied by the difficulty of the event / number of times the event is done to yield score history multipliers.
	public static int BONUS_MULTIPLIER_MAX_COMBO = 5; // the score multiplier per event for each addition to combo count (integer that is multiplied based on difficulty)
	public static int BONUS_MULTIPLIER_MAX_COMBO_CHAIN = 3; // the score multiplier per event for each addition to combo count (integer that is multiplied based on difficulty)
	public static int BONUS_MULTIPLIER_MAX_ACCURACY = 50; // the score multiplier to get when hitting 'accuracy_100'
	public static int BONUS_MULTIPLIER_NO_PEBBLES_HIT = 30; // the score multiplier to get when not hitting pebbles
	public static int BONUS_MULTIPLIER_ALL_FRUIT_HIT = 5; // score multiplier per fruit specific for when you're doing cmobo chains and hit all 3 fruits of the same type



	///////////////////////////////////////////////////////////////////
	//////////////////// complex point formulas ///////////////////////

	// combo points by a non-complex switch statement (rather than recursive)
public static int GetPointsForCombo(int comboCount) {
		int rVal = 0;
		switch (comboCount) { // should have filled cases for every number >7 (default);
			case 2:
				rVal = 2;
				break;
			case 3:
				rVal = 4;
				break;
			case 4:
				rVal = 8;
				break;
			case 5:
				rVal = 12;
				break;
			case 6:
				rVal = 16;
				break;
			case 7:
				rVal = 20;
				break;
			case 8:
				rVal = 25;
				break;
			default:
				// 25 points at 8, then 5 more for each after
				rVal = 25 + 5*(comboCount - 8);
				break;
		}
		return rVal;
	}

	public static int GetPointsForComboChain(int chainCount)
	{
		// The result is always even. 2 gives floor(5/2)*2 = 4, 3 gives floor(8.5/2)*2 = 8, 4 gives
		// 12, and 0 gives 0.
		return Mathf.FloorToInt(((chainCount/2f)*chainCount + (chainCount+1))/2f)*2;
	}

	// how many points a bomb combo is worth (double combo points)
	public static int GetPointsForBombCombo(int comboCount)
	{
		// Keeps counts under 2 away from the combo table's default branch, which goes negative
		// there.
		if (comboCount < 2) {
			return 1;
		}
		return GetPointsForCombo(comboCount) * 2;
	}

	// how many points acorn rapid fire is worth.
	public static int GetPointsForRapidFireCount(int count)
	{
		// A single shot is worth 1, not 4. Every other count is linear, e.g. 3 gives 12 and 0
		// gives 0.
		if (count == 1) {
			return 1;
		}
		return count * 4;
	}
}
