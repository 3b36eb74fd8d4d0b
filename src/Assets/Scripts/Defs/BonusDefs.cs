/*
 * Maps each score bonus type to its title text and turns counts into bonus points by scaling them
 * with multipliers from PointDefs. The methods are static and keep no state.
 */
using UnityEngine;

public class BonusDefs : ScriptableObject
{
	public enum eScoreBonusType
	{
		MAX_COMBO,
		MAX_COMBO_CHAIN,
		ACCURACY,
		NO_PEBBLES_HIT,
		ALL_FRUIT_HIT,
		PERCENT_SCORE_BONUS
	};
	
	public static int SCORE_BONUS_TYPE_COUNT = EnumUtils.EnumCount<eScoreBonusType>();
	
	public static string GetBonusTitleFromType( eScoreBonusType type ) 
	{
		switch( type )
		{
		case eScoreBonusType.MAX_COMBO:
			return TextDefs.TXT_MAX_COMBO_TITLE;
		case eScoreBonusType.MAX_COMBO_CHAIN:
			return TextDefs.TXT_MAX_COMBO_CHAIN_TITLE;
		case eScoreBonusType.ACCURACY:
			return TextDefs.TXT_ACCURACY_TITLE;
		case eScoreBonusType.NO_PEBBLES_HIT:
			return TextDefs.TXT_NO_PEBBLES_HIT_TITLE;
		case eScoreBonusType.ALL_FRUIT_HIT:
			return TextDefs.TXT_ALL_FRUIT_HIT_TITLE;
		case eScoreBonusType.PERCENT_SCORE_BONUS:
			return TextDefs.TXT_PERCENT_SCORE_BONUS_TITLE;
		default:
			// Reached only for a value outside the six named members, such as a cast integer.
			return "BONUS TITLE UNKOWN";
		}
	}
	
	public static int GetMaxComboBonusPoints( int maxCombo )
	{
		return maxCombo * PointDefs.BONUS_MULTIPLIER_MAX_COMBO;
	}
	public static int GetMaxComboChainBonusPoints( int maxChain )
	{
		return maxChain * PointDefs.BONUS_MULTIPLIER_MAX_COMBO_CHAIN;
	}
	
	public static int GetAccuracyBonusPoints( int numProjectilesFired, int numProjectilesMissed )
	{
		// Calculate bonus for accuracy
		if( numProjectilesFired == 0 )
			return 0;
		
		// For 10 fired and 3 missed, this ratio is 0.3 and the next line makes it 0.7 of the
		// multiplier; the zero check avoids a NaN.
		float accuracyRatio = (float)numProjectilesMissed / (float)numProjectilesFired;
		accuracyRatio = 1f - accuracyRatio;
		
		return Mathf.RoundToInt( accuracyRatio * PointDefs.BONUS_MULTIPLIER_MAX_ACCURACY );
	}
	
	public static int GetNoPebblesHitBonusPoints( bool pebbleHit )
	{
		return (pebbleHit ? 0 : PointDefs.BONUS_MULTIPLIER_NO_PEBBLES_HIT);
	}
	
	public static int GetAllFruitHitBonusPoints( int numFruitHit )
	{
		return numFruitHit * PointDefs.BONUS_MULTIPLIER_ALL_FRUIT_HIT;
	}
	
	public static int GetPercentScoreBonusPoints( int totalScore, int percentBonus )
	{
		// The ints multiply before the float division: 1234 at 15 percent gives 18510 / 100 =
		// 185.1, which rounds to 185.
		float bonus = totalScore * percentBonus / 100f;
		
		return Mathf.RoundToInt( bonus );
	}
}
