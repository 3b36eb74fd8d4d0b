/*
 * Turns a challenge number from 1 to 42 into a ChallengeInfo record, built fresh on each call by
 * the switch in GetChallengeInfoForNumber. Each case pairs a challenge type with a flag for
 * whether the goal must be met in one game, a description made by formatting a text template with
 * that case's target constants, and one or two target values. The two integer arrays hold
 * challenge numbers in a shuffled order, and every entry in them has a matching case in the
 * switch. Any number without a case yields null.
 */
using UnityEngine;

/// <summary>
/// This file holds the definitions and text of the game challenges
/// </summary>
public class ChallengeDefs : ScriptableObject
{
	#region ENUMS
	
	/// <summary>
	/// This enum holds the type of challenge
	/// </summary>
	public enum eChallengeType
	{
		/// <summary>
		/// Members have no explicit values, so they count up from 0 in declaration order
		/// (SMASH_X_ICE_CUBES is 0, HIT_A_PEBBLE_AND_SCORE_X is 24); inserting or reordering a
		/// member changes the integer value of every member after it.
		/// </summary>
		SMASH_X_ICE_CUBES,
		SMASH_X_CHERRIES,
		SMASH_X_STRAWBERRIES,
		SMASH_X_WATERMELONS,
		SMASH_X_BLUEBERRIES,
		SMASH_X_ORANGES,
		SMASH_X_APPLES,
		SMASH_X_LIMES,
		GET_X_CLOSE_SHAVES,
		GET_X_CLOSE_SHAVES_WITHOUT_BULLET_TIME,
		GET_X_CLOSE_SHAVES_WITH_ONE_BOTTLE_CAP,
		SMASH_UP_X_ICE_CUBES_USING_CHERRY,
		TAKE_OUT_X_PEBBLES_USING_CHERRY,
		HIT_X_PEBBLES_IN_RAPID_FIRE,
		SMASH_X_ICE_CUBES_IN_BULLET_TIME,
		SMASH_X_FROZEN_ICE_CUBES,
		HIT_X_BOTTLE_CAPS_AGAINST_MEGA_CUBE,
		EARN_X_POINTS_IN_DOUBLE_POINTS_MODE,
		/// <summary>
		/// The only type whose description takes two placeholders; its ChallengeInfo stores the
		/// number of times as TargetValue1 and the combo size as TargetValue2, as cases 34 and 35
		/// show.
		/// </summary>
		GET_A_X_OR_GREATER_COMBO_X_TIMES,
		GET_A_COMBO_CHAIN_OF_X,
		FINISH_A_GAME_WITH_AN_ACCURACY_OF_X,
		EARN_X_XP,
		USE_X_BOOSTS,
		SCORE_X_POINTS_WITHOUT_HITTING_ANY_FRUIT,
		HIT_A_PEBBLE_AND_SCORE_X
	};
	
	/// <summary>
	/// The start date for the daily challenges
	/// </summary>
	public static System.DateTime kDailyChallengeStartDate = new System.DateTime(2013, 1, 1, 12, 0, 0);
	
	/// <summary>
	/// This holds the order in a random fasion of the challenge numbers
	/// </summary>
	public static int[] DailyChallengeLargeNumberArray = new int[] {
		42, 31, 41, 17, 26, 1, 15, 38, 21, 5, 32, 7, 20, 39, 13, 29, 11, 40, 23, 9, 33, 27, 3, 35, 18, 8, 22, 12, 6, 34, 4, 28, 10, 19, 25, 36, 2, 14, 30, 16, 24, 37
	};

	/// <summary>
	/// This holds the order in a random fasion of the challenge numbers
	/// </summary>
	public static int[] DailyChallengeSmallNumberArray = new int[] {
	   31, 41, 26, 1, 38, 21, 7, 39, 13, 23, 27, 3, 35, 8, 22, 34, 4, 36, 2, 30, 37
	};
	
	#endregion

	#region SENTENCE_TERMINATING

	/// <summary>
	/// Appended last to every description, after any single-game suffix, so each description ends
	/// in a full stop.
	/// </summary>
	protected const string kSentenceTerminateExtension = ".";
	/// <summary>
	/// Each case that wants this text appends it itself, between the formatted template and the
	/// full stop. It is not derived from the IsSingleSession flag, so changing one leaves the other
	/// as it was; case 20, for example, sets the flag without this suffix.
	/// </summary>
	protected const string kInASingleSessionExtension = " in a single game";
	/// <summary>
	/// Public, unlike the two extensions above, and it holds a {0} placeholder, so it has to be
	/// formatted with a remaining count before it is appended; GetChallengeInfoForNumber never adds
	/// it. Formatting it with 3 gives " 3 left to go."
	/// </summary>
	public const string kLeftToGoExtension = " {0} left to go.";

	#endregion

	#region CHALLENGE_TEXT

	/// <summary>
	/// Except for the combo template, each template below has one {0} placeholder that
	/// string.Format fills with the case's float target. A whole float such as 2 prints as "2", so
	/// case 3 reads "Smash 2 cherries in a single game."
	/// </summary>
	private const string kSmashXIceCubesDescription = "Smash {0} ice cubes";
	
	private const string kSmashXCherriesDescription = "Smash {0} cherries";

	private const string kSmashXStrawberriesDescription = "Smash {0} strawberries";

	private const string kSmashXWatermelonsDescription = "Smash {0} watermelons";

	private const string kSmashXBlueberriesDescription = "Smash {0} blueberries";

	private const string kSmashXOrangesDescription = "Smash {0} oranges";
	
	private const string kSmashXApplesDescription = "Smash {0} apples";

	private const string kSmashXLimesDescription = "Smash {0} limes";
	
	/// <summary>
	/// Shared by cases 16 and 17, which differ only in target and suffix.
	/// </summary>
	private const string kGetXCloseShavesDescription = "Get {0} close shaves on pebbles";

	/// <summary>
	/// The "without being in bullet time" condition lives only in the type and this text; the
	/// ChallengeInfo carries nothing else for it.
	/// </summary>
	private const string kGetXCloseShavesWithoutBulletTimeDescription = "Get {0} close shaves on pebbles without being in bullet time";
	
	private const string kGetXCloseShavesWithOneBottleCapDescription = "Get {0} close shaves on pebbles using a single bottle cap";

	private const string kSmashUpXIceCubesUsingCherryDescription = "Smash {0} ice cubes using cherry bombs";
	
	private const string kTakeOutXPebblesUsingCherryDescription = "Take out {0} pebbles using cherry bombs";
	
	private const string kHitXPebblesInRapidFireDescription = "Hit {0} pebbles while in rapid fire";

	private const string kSmashXIceCubesInBulletTimeDescription = "Smash {0} ice cubes in bullet time";

	private const string kSmashXFrozenIceCubesDescription = "Smash {0} ice cubes which are frozen to the screen";

	private const string kHitXBottleCapsAgainstMegaCubeDescription = "Hit {0} bottle caps against the mega cube";
	
	private const string kEarnXPointsInDoublePointsModeDescription = "Earn {0} points when in double points";
	
	/// <summary>
	/// Takes two arguments: {0} is the combo size, printed right after a literal X, and {1} is how
	/// many times. With case 34's constants it reads "Get a X3 or greater combo 5 times in a single
	/// game."
	/// </summary>
	private const string kGetAXOrGreaterComboXTimeDescription = "Get a X{0} or greater combo {1} times";
	
	private const string kGetAComboChainOfXDescription = "Get a combo chain of {0} or greater";

	/// <summary>
	/// The % sign is literal text after the placeholder, so the target is stored as a whole
	/// percentage, 95 in case 37, not as a fraction.
	/// </summary>
	private const string kFinishAGameWithAnAccuracyOfXDescription = "Finish a game with an accuracy of at least {0}%";
	
	private const string kEarnXXpDescription = "Earn {0} XP or greater";

	private const string kUseXBoostsDescription = "Use {0} boosts";

	private const string kScoreXPointsWithoutHittingAnyFruitDescription = "Score {0} points in a game without hitting any fruit";

	/// <summary>
	/// Filled only with the score; the second target value of case 42 never appears in this text.
	/// </summary>
	private const string kHitAPebbleAndScoreXDescription = "Hit a pebble, and still achieve a score of {0}";

	#endregion
	
	#region CHALLENGE_VALUES
	
	/// <summary>
	/// Targets are floats because ChallengeInfo stores them as floats. Challenge1 constants feed
	/// the first case of a type and Challenge2 the second. Where a type has both, the first is the
	/// single-game case with the smaller target, for example 100 ice cubes in case 1 against 500
	/// across games in case 2.
	/// </summary>
	private const float kSmashXIceCubesChallenge1TargetValue1 = 100;
	private const float kSmashXIceCubesChallenge2TargetValue1 = 500;
	
	private const float kSmashXCherriesChallenge1TargetValue1 = 2;
	private const float kSmashXCherriesChallenge2TargetValue1 = 10;

	private const float kSmashXStrawberriesChallenge1TargetValue1 = 2;
	private const float kSmashXStrawberriesChallenge2TargetValue1 = 10;

	private const float kSmashXWatermelonsChallenge1TargetValue1 = 2;
	private const float kSmashXWatermelonsChallenge2TargetValue1 = 10;

	private const float kSmashXBlueberriesChallenge1TargetValue1 = 2;
	private const float kSmashXBlueberriesChallenge2TargetValue1 = 10;

	private const float kSmashXOrangesChallenge1TargetValue1 = 2;
	private const float kSmashXOrangesChallenge2TargetValue1 = 10;

	/// <summary>
	/// Apples have only a Challenge1 target, used by case 13, which is not single-game. Cases 23
	/// and 40 likewise have one target and no single-game flag.
	/// </summary>
	private const float kSmashXApplesChallenge1TargetValue1 = 5;
	
	private const float kSmashXLimesChallenge1TargetValue1 = 2;
	private const float kSmashXLimesChallenge2TargetValue1 = 10;
	
	/// <summary>
	/// Five close shaves in one game for case 16, fifteen across games for case 17.
	/// </summary>
	private const float kGetXCloseShavesChallenge1TargetValue1 = 5;
	private const float kGetXCloseShavesChallenge2TargetValue1 = 15;

	private const float kGetXCloseShavesWithoutBulletTimeChallenge1TargetValue1 = 4;
	private const float kGetXCloseShavesWithoutBulletTimeChallenge2TargetValue1 = 10;
	
	private const float kGetXCloseShavesWithOneBottleCapChallenge1TargetValue1 = 2;

	private const float kSmashUpXIceCubesUsingCherryChallenge1TargetValue1 = 8;
	private const float kSmashUpXIceCubesUsingCherryChallenge2TargetValue1 = 25;
	
	private const float kTakeOutXPebblesUsingCherryChallenge1TargetValue1 = 2;
	
	private const float kHitXPebblesInRapidFireChallenge1TargetValue1 = 2;
	private const float kHitXPebblesInRapidFireChallenge2TargetValue1 = 8;
	
	private const float kSmashXIceCubesInBulletTimeChallenge1TargetValue1 = 15;
	private const float kSmashXIceCubesInBulletTimeChallenge2TargetValue1 = 50;

	private const float kSmashXFrozenIceCubesChallenge1TargetValue1 = 10;
	private const float kSmashXFrozenIceCubesChallenge2TargetValue1 = 35;

	private const float kHitXBottleCapsAgainstMegaCubeChallenge1TargetValue1 = 25;
	private const float kHitXBottleCapsAgainstMegaCubeChallenge2TargetValue1 = 100;
	
	private const float kEarnXPointsInDoublePointsModeChallenge1TargetValue1 = 75;
	private const float kEarnXPointsInDoublePointsModeChallenge2TargetValue1 = 400;
	
	/// <summary>
	/// Value1 fills the template's {0}, the combo size, and Value2 fills its {1}, the number of
	/// times.
	/// </summary>
	private const float kGetAXOrGreaterComboXTimeChallenge1TargetValue1 = 3;
	private const float kGetAXOrGreaterComboXTimeChallenge1TargetValue2 = 5;
	
	private const float kGetAXOrGreaterComboXTimeChallenge2TargetValue1 = 4;
	private const float kGetAXOrGreaterComboXTimeChallenge2TargetValue2 = 10;
	
	private const float kGetAComboChainOfXChallenge1TargetValue1 = 12;
	
	private const float kFinishAGameWithAnAccuracyOfXChallenge1TargetValue1 = 95;
	
	private const float kEarnXXpChallenge1TargetValue1 = 40;
	private const float kEarnXXpChallenge2TargetValue1 = 100;

	private const float kUseXBoostsChallenge1TargetValue1 = 5;

	/// <summary>
	/// Only Value1, 200, appears in case 41's description; Value2, 1, is passed on as TargetValue2
	/// with no text for it.
	/// </summary>
	private const float kScoreXPointsWithoutHittingAnyFruitChallenge1TargetValue1 = 200;
	private const float kScoreXPointsWithoutHittingAnyFruitChallenge1TargetValue2 = 1;

	/// <summary>
	/// Likewise case 42 shows 700 in its text and passes 1 as TargetValue2 without mentioning it.
	/// </summary>
	private const float kHitAPebbleAndScoreXChallenge1TargetValue1 = 700;
	private const float kHitAPebbleAndScoreXChallenge1TargetValue2 = 1;

	#endregion

	/// <summary>
	/// This function returns the challenge info by number for the game challenge
	/// </summary>
	public static ChallengeInfo GetChallengeInfoForNumber(int challengeNumber)
	{
		// Stays null when no case matches, so any number outside 1 to 42, including 0 and
		// negatives, returns null, and callers must check for that before use.
		ChallengeInfo challengeInfo = null;
		
		// Each matching call builds a new ChallengeInfo from constants, so changing the returned
		// fields does not affect later lookups.
		switch ( challengeNumber )
		{
			// Every case passes its own label as the number argument, so the returned Number
			// always equals challengeNumber.
			case 1:
				// The description is built as template, then " in a single game", then ".", giving
				// "Smash 100 ice cubes in a single game."; one-value challenges pass 0 as
				// TargetValue2.
				challengeInfo = new ChallengeInfo(1, eChallengeType.SMASH_X_ICE_CUBES, true, (string.Format(kSmashXIceCubesDescription, kSmashXIceCubesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXIceCubesChallenge1TargetValue1, 0);
				break;
			
			case 2:
				// The across-games version drops the single-game suffix and keeps only the full
				// stop: "Smash 500 ice cubes."
				challengeInfo = new ChallengeInfo(2, eChallengeType.SMASH_X_ICE_CUBES, false, (string.Format(kSmashXIceCubesDescription, kSmashXIceCubesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXIceCubesChallenge2TargetValue1, 0);
				break;

			case 3:
				challengeInfo = new ChallengeInfo(3, eChallengeType.SMASH_X_CHERRIES, true, (string.Format(kSmashXCherriesDescription, kSmashXCherriesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXCherriesChallenge1TargetValue1, 0);
				break;
			
			case 4:
				challengeInfo = new ChallengeInfo(4, eChallengeType.SMASH_X_CHERRIES, false, (string.Format(kSmashXCherriesDescription, kSmashXCherriesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXCherriesChallenge2TargetValue1, 0);
				break;

			case 5:
				challengeInfo = new ChallengeInfo(5, eChallengeType.SMASH_X_STRAWBERRIES, true, (string.Format(kSmashXStrawberriesDescription, kSmashXStrawberriesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXStrawberriesChallenge1TargetValue1, 0);
				break;
			
			case 6:
				challengeInfo = new ChallengeInfo(6, eChallengeType.SMASH_X_STRAWBERRIES, false, (string.Format(kSmashXStrawberriesDescription, kSmashXStrawberriesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXStrawberriesChallenge2TargetValue1, 0);
				break;

			case 7:
				challengeInfo = new ChallengeInfo(7, eChallengeType.SMASH_X_WATERMELONS, true, (string.Format(kSmashXWatermelonsDescription, kSmashXWatermelonsChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXWatermelonsChallenge1TargetValue1, 0);
				break;
			
			case 8:
				challengeInfo = new ChallengeInfo(8, eChallengeType.SMASH_X_WATERMELONS, false, (string.Format(kSmashXWatermelonsDescription, kSmashXWatermelonsChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXWatermelonsChallenge2TargetValue1, 0);
				break;

			case 9:
				challengeInfo = new ChallengeInfo(9, eChallengeType.SMASH_X_BLUEBERRIES, true, (string.Format(kSmashXBlueberriesDescription, kSmashXBlueberriesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXBlueberriesChallenge1TargetValue1, 0);
				break;
			
			case 10:
				challengeInfo = new ChallengeInfo(10, eChallengeType.SMASH_X_BLUEBERRIES, false, (string.Format(kSmashXBlueberriesDescription, kSmashXBlueberriesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXBlueberriesChallenge2TargetValue1, 0);
				break;

			case 11:
				challengeInfo = new ChallengeInfo(11, eChallengeType.SMASH_X_ORANGES, true, (string.Format(kSmashXOrangesDescription, kSmashXOrangesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXOrangesChallenge1TargetValue1, 0);
				break;
			
			case 12:
				challengeInfo = new ChallengeInfo(12, eChallengeType.SMASH_X_ORANGES, false, (string.Format(kSmashXOrangesDescription, kSmashXOrangesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXOrangesChallenge2TargetValue1, 0);
				break;
			
			case 13:
				// Apples have only this one challenge, so the limes pair that follows starts on an
				// even number, 14, unlike the earlier fruit pairs.
				challengeInfo = new ChallengeInfo(13, eChallengeType.SMASH_X_APPLES, false, (string.Format(kSmashXApplesDescription, kSmashXApplesChallenge1TargetValue1)) + kSentenceTerminateExtension, kSmashXApplesChallenge1TargetValue1, 0);
				break;
				
			case 14:
				challengeInfo = new ChallengeInfo(14, eChallengeType.SMASH_X_LIMES, true, (string.Format(kSmashXLimesDescription, kSmashXLimesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXLimesChallenge1TargetValue1, 0);
				break;
			
			case 15:
				challengeInfo = new ChallengeInfo(15, eChallengeType.SMASH_X_LIMES, false, (string.Format(kSmashXLimesDescription, kSmashXLimesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXLimesChallenge2TargetValue1, 0);
				break;
				
			case 16:
				challengeInfo = new ChallengeInfo(16, eChallengeType.GET_X_CLOSE_SHAVES, true, (string.Format(kGetXCloseShavesDescription, kGetXCloseShavesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kGetXCloseShavesChallenge1TargetValue1, 0);
				break;
			
			case 17:
				challengeInfo = new ChallengeInfo(17, eChallengeType.GET_X_CLOSE_SHAVES, false, (string.Format(kGetXCloseShavesDescription, kGetXCloseShavesChallenge2TargetValue1)) + kSentenceTerminateExtension, kGetXCloseShavesChallenge2TargetValue1, 0);
				break;
				
			case 18:
				challengeInfo = new ChallengeInfo(18, eChallengeType.GET_X_CLOSE_SHAVES_WITHOUT_BULLET_TIME, true, (string.Format(kGetXCloseShavesWithoutBulletTimeDescription, kGetXCloseShavesWithoutBulletTimeChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kGetXCloseShavesWithoutBulletTimeChallenge1TargetValue1, 0);
				break;
			
			case 19:
				challengeInfo = new ChallengeInfo(19, eChallengeType.GET_X_CLOSE_SHAVES_WITHOUT_BULLET_TIME, false, (string.Format(kGetXCloseShavesWithoutBulletTimeDescription, kGetXCloseShavesWithoutBulletTimeChallenge2TargetValue1)) + kSentenceTerminateExtension, kGetXCloseShavesWithoutBulletTimeChallenge2TargetValue1, 0);
				break;
			
			case 20:
				// The flag marks this case single-game, but no suffix is appended, so the text
				// reads "Get 2 close shaves on pebbles using a single bottle cap."
				challengeInfo = new ChallengeInfo(20, eChallengeType.GET_X_CLOSE_SHAVES_WITH_ONE_BOTTLE_CAP, true, (string.Format(kGetXCloseShavesWithOneBottleCapDescription, kGetXCloseShavesWithOneBottleCapChallenge1TargetValue1)) + kSentenceTerminateExtension, kGetXCloseShavesWithOneBottleCapChallenge1TargetValue1, 0);
				break;
			
			case 21:
				challengeInfo = new ChallengeInfo(21, eChallengeType.SMASH_UP_X_ICE_CUBES_USING_CHERRY, true, (string.Format(kSmashUpXIceCubesUsingCherryDescription, kSmashUpXIceCubesUsingCherryChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashUpXIceCubesUsingCherryChallenge1TargetValue1, 0);
				break;
			
			case 22:
				challengeInfo = new ChallengeInfo(22, eChallengeType.SMASH_UP_X_ICE_CUBES_USING_CHERRY, false, (string.Format(kSmashUpXIceCubesUsingCherryDescription, kSmashUpXIceCubesUsingCherryChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashUpXIceCubesUsingCherryChallenge2TargetValue1, 0);
				break;
			
			case 23:
				// Not single-game; the text is "Take out 2 pebbles using cherry bombs."
				challengeInfo = new ChallengeInfo(23, eChallengeType.TAKE_OUT_X_PEBBLES_USING_CHERRY, false, (string.Format(kTakeOutXPebblesUsingCherryDescription, kTakeOutXPebblesUsingCherryChallenge1TargetValue1)) + kSentenceTerminateExtension, kTakeOutXPebblesUsingCherryChallenge1TargetValue1, 0);
				break;
				
			case 24:
				challengeInfo = new ChallengeInfo(24, eChallengeType.HIT_X_PEBBLES_IN_RAPID_FIRE, true, (string.Format(kHitXPebblesInRapidFireDescription, kHitXPebblesInRapidFireChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kHitXPebblesInRapidFireChallenge1TargetValue1, 0);
				break;
				
			case 25:
				challengeInfo = new ChallengeInfo(25, eChallengeType.HIT_X_PEBBLES_IN_RAPID_FIRE, false, (string.Format(kHitXPebblesInRapidFireDescription, kHitXPebblesInRapidFireChallenge2TargetValue1)) + kSentenceTerminateExtension, kHitXPebblesInRapidFireChallenge2TargetValue1, 0);
				break;
				
			case 26:
				// Fifteen ice cubes in bullet time within one game; case 27 raises this to 50
				// across games.
				challengeInfo = new ChallengeInfo(26, eChallengeType.SMASH_X_ICE_CUBES_IN_BULLET_TIME, true, (string.Format(kSmashXIceCubesInBulletTimeDescription, kSmashXIceCubesInBulletTimeChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXIceCubesInBulletTimeChallenge1TargetValue1, 0);
				break;
			
			case 27:
				challengeInfo = new ChallengeInfo(27, eChallengeType.SMASH_X_ICE_CUBES_IN_BULLET_TIME, false, (string.Format(kSmashXIceCubesInBulletTimeDescription, kSmashXIceCubesInBulletTimeChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXIceCubesInBulletTimeChallenge2TargetValue1, 0);
				break;

			case 28:
				challengeInfo = new ChallengeInfo(28, eChallengeType.SMASH_X_FROZEN_ICE_CUBES, true, (string.Format(kSmashXFrozenIceCubesDescription, kSmashXFrozenIceCubesChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kSmashXFrozenIceCubesChallenge1TargetValue1, 0);
				break;
			
			case 29:
				challengeInfo = new ChallengeInfo(29, eChallengeType.SMASH_X_FROZEN_ICE_CUBES, false, (string.Format(kSmashXFrozenIceCubesDescription, kSmashXFrozenIceCubesChallenge2TargetValue1)) + kSentenceTerminateExtension, kSmashXFrozenIceCubesChallenge2TargetValue1, 0);
				break;

			case 30:
				challengeInfo = new ChallengeInfo(30, eChallengeType.HIT_X_BOTTLE_CAPS_AGAINST_MEGA_CUBE, true, (string.Format(kHitXBottleCapsAgainstMegaCubeDescription, kHitXBottleCapsAgainstMegaCubeChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kHitXBottleCapsAgainstMegaCubeChallenge1TargetValue1, 0);
				break;
			
			case 31:
				challengeInfo = new ChallengeInfo(31, eChallengeType.HIT_X_BOTTLE_CAPS_AGAINST_MEGA_CUBE, false, (string.Format(kHitXBottleCapsAgainstMegaCubeDescription, kHitXBottleCapsAgainstMegaCubeChallenge2TargetValue1)) + kSentenceTerminateExtension, kHitXBottleCapsAgainstMegaCubeChallenge2TargetValue1, 0);
				break;
				
			case 32:
				// Seventy-five points in double points mode within one game; case 33 asks for 400
				// across games.
				challengeInfo = new ChallengeInfo(32, eChallengeType.EARN_X_POINTS_IN_DOUBLE_POINTS_MODE, true, (string.Format(kEarnXPointsInDoublePointsModeDescription, kEarnXPointsInDoublePointsModeChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kEarnXPointsInDoublePointsModeChallenge1TargetValue1, 0);
				break;
			
			case 33:
				challengeInfo = new ChallengeInfo(33, eChallengeType.EARN_X_POINTS_IN_DOUBLE_POINTS_MODE, false, (string.Format(kEarnXPointsInDoublePointsModeDescription, kEarnXPointsInDoublePointsModeChallenge2TargetValue1)) + kSentenceTerminateExtension, kEarnXPointsInDoublePointsModeChallenge2TargetValue1, 0);
				break;
			
			case 34:
				// The description is formatted with Value1 then Value2, but the constructor
				// receives Value2 first, so TargetValue1 is 5, the number of times, and
				// TargetValue2 is 3, the combo size.
				challengeInfo = new ChallengeInfo(34, eChallengeType.GET_A_X_OR_GREATER_COMBO_X_TIMES, true, (string.Format(kGetAXOrGreaterComboXTimeDescription, kGetAXOrGreaterComboXTimeChallenge1TargetValue1, kGetAXOrGreaterComboXTimeChallenge1TargetValue2)) + kInASingleSessionExtension + kSentenceTerminateExtension, kGetAXOrGreaterComboXTimeChallenge1TargetValue2, kGetAXOrGreaterComboXTimeChallenge1TargetValue1);
				break;
			
			case 35:
				// Same order as case 34: TargetValue1 gets 10, the number of times, and
				// TargetValue2 gets 4, the combo size, with no single-game suffix.
				challengeInfo = new ChallengeInfo(35, eChallengeType.GET_A_X_OR_GREATER_COMBO_X_TIMES, false, (string.Format(kGetAXOrGreaterComboXTimeDescription, kGetAXOrGreaterComboXTimeChallenge2TargetValue1, kGetAXOrGreaterComboXTimeChallenge2TargetValue2)) + kSentenceTerminateExtension, kGetAXOrGreaterComboXTimeChallenge2TargetValue2, kGetAXOrGreaterComboXTimeChallenge2TargetValue1);
				break;

			case 36:
				// The flag marks this case single-game without a suffix; the text reads "Get a
				// combo chain of 12 or greater."
				challengeInfo = new ChallengeInfo(36, eChallengeType.GET_A_COMBO_CHAIN_OF_X, true, (string.Format(kGetAComboChainOfXDescription, kGetAComboChainOfXChallenge1TargetValue1)) + kSentenceTerminateExtension, kGetAComboChainOfXChallenge1TargetValue1, 0);
				break;

			case 37:
				// Formats to "Finish a game with an accuracy of at least 95%."; the single-game
				// flag is set, but no suffix is added to the text.
				challengeInfo = new ChallengeInfo(37, eChallengeType.FINISH_A_GAME_WITH_AN_ACCURACY_OF_X, true, (string.Format(kFinishAGameWithAnAccuracyOfXDescription, kFinishAGameWithAnAccuracyOfXChallenge1TargetValue1)) + kSentenceTerminateExtension, kFinishAGameWithAnAccuracyOfXChallenge1TargetValue1, 0);
				break;
			
			case 38:
				// Forty XP in one game here; case 39 raises the target to 100 across games.
				challengeInfo = new ChallengeInfo(38, eChallengeType.EARN_X_XP, true, (string.Format(kEarnXXpDescription, kEarnXXpChallenge1TargetValue1)) + kInASingleSessionExtension + kSentenceTerminateExtension, kEarnXXpChallenge1TargetValue1, 0);
				break;
			
			case 39:
				challengeInfo = new ChallengeInfo(39, eChallengeType.EARN_X_XP, false, (string.Format(kEarnXXpDescription, kEarnXXpChallenge2TargetValue1)) + kSentenceTerminateExtension, kEarnXXpChallenge2TargetValue1, 0);
				break;
				
			case 40:
				// Counted across games: the single-game flag is off and the text is "Use 5
				// boosts."
				challengeInfo = new ChallengeInfo(40, eChallengeType.USE_X_BOOSTS, false, (string.Format(kUseXBoostsDescription, kUseXBoostsChallenge1TargetValue1)) + kSentenceTerminateExtension, kUseXBoostsChallenge1TargetValue1, 0);
				break;
			
			case 41:
				// The text reads "Score 200 points in a game without hitting any fruit."; the
				// second target, 1, goes only into TargetValue2.
				challengeInfo = new ChallengeInfo(41, eChallengeType.SCORE_X_POINTS_WITHOUT_HITTING_ANY_FRUIT, true, (string.Format(kScoreXPointsWithoutHittingAnyFruitDescription, kScoreXPointsWithoutHittingAnyFruitChallenge1TargetValue1)) + kSentenceTerminateExtension, kScoreXPointsWithoutHittingAnyFruitChallenge1TargetValue1, kScoreXPointsWithoutHittingAnyFruitChallenge1TargetValue2);
				break;
				
			case 42:
				// The text reads "Hit a pebble, and still achieve a score of 700."; TargetValue1
				// holds the score and TargetValue2 holds 1.
				challengeInfo = new ChallengeInfo(42, eChallengeType.HIT_A_PEBBLE_AND_SCORE_X, true, (string.Format(kHitAPebbleAndScoreXDescription, kHitAPebbleAndScoreXChallenge1TargetValue1)) + kSentenceTerminateExtension, kHitAPebbleAndScoreXChallenge1TargetValue1, kHitAPebbleAndScoreXChallenge1TargetValue2);
				break;
		}
		
		return challengeInfo;
	}
}
