/// <summary>
/// Holds static switches for testing behaviours, all false here, along with a GameDefs item type.
/// They are plain static fields, so code can change them at run time.
/// </summary>
public class TestDefs
{
	public static bool TESTING_RATE_APP_ALWAYS_ON = false;
	
	public static bool TESTING_TURN_OFF_AIMING_LINE = false;

	public static bool TESTING_SKIP_TO_GAMEPLAY = false;
	public static bool TESTING_SKIP_TUTORIAL = false;

	public static bool TESTING_TURN_OFF_SOUND = false;

	public static bool TESTING_3_SECOND_GAME_TIME = false;
	
	public static bool TESTING_LEVEL_UP = false;

	public static bool TESTING_UNLOCK_SPECIALS_ON_HS_BTN = false;

	public static bool TESTING_WIPE_SAVE_DATA_ON_ACH_BTN = false;
	
	public static bool TESTING_ALL_SPECIALS_UNLOCKED = false;
	
	public static bool TESTING_WIPE_SAVE_DATA_ON_LOAD = false;
	
	/// <summary>
	/// TESTING_SPECIAL_TYPE is paired with this flag and names the special item type,
	/// SPECIAL_BLUEBERRY here.
	/// </summary>
	public static bool TESTING_SPECIAL_TYPE_FLAG = false;
	public static GameDefs.eItemType TESTING_SPECIAL_TYPE = GameDefs.eItemType.SPECIAL_BLUEBERRY;
}
