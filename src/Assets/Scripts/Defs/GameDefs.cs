using UnityEngine;

public class GameDefs : ScriptableObject
{
	//##############################################################################################
	// items
	//##############################################################################################

	// everything that is thrown up the screen.
	// the numbers index the saved "items smashed" counts, so keep them as they are.
	public enum eItemType
	{
		ICECUBE_PLAIN_TINY		= 0,
		ICECUBE_PLAIN_SMALL		= 1,
		ICECUBE_PLAIN_MEDIUM	= 2,
		ICECUBE_PLAIN_LARGE		= 3,
		ICECUBE_MEGA			= 4,
		SPECIAL_CHERRY			= 5,
		SPECIAL_STRAWBERRY		= 6,
		SPECIAL_WATERMELON		= 7,
		SPECIAL_BLUEBERRY		= 8,
		SPECIAL_ORANGE			= 9,
		SPECIAL_APPLE			= 10,
		SPECIAL_LIME			= 11,
		BLACK_PEBBLE			= 12
	};

	/// <summary>
	/// This is computed once when the type loads. With values 0 to 12 and no gaps it is 13.
	/// </summary>
	public static int ITEM_TYPE_COUNT = EnumUtils.EnumCount<eItemType>();

	// the power-ups, with the fruit that gives each one
	public enum eSpecialType
	{
		SPECIAL_BOMB,			// cherry
		SPECIAL_RAPID_FIRE,		// strawberry
		SPECIAL_BULLET_TIME,	// watermelon
		SPECIAL_FREEZE,			// blueberry
		SPECIAL_TINY_CUBES,		// orange
		SPECIAL_MEGA_CUBE,		// apple
		SPECIAL_DOUBLE_POINTS	// lime
	};

	// true for the fruit
	public static bool IsItemTypeSpecial(eItemType type)
	{
		// The fruit are exactly values 5 to 11. Cubes, the mega cube and pebbles all return false.
		switch (type)
		{
		case eItemType.SPECIAL_CHERRY:
		case eItemType.SPECIAL_STRAWBERRY:
		case eItemType.SPECIAL_WATERMELON:
		case eItemType.SPECIAL_BLUEBERRY:
		case eItemType.SPECIAL_ORANGE:
		case eItemType.SPECIAL_APPLE:
		case eItemType.SPECIAL_LIME:
			return true;
		}

		return false;
	}

	// the name of the object pool's prefab for each item
	public static string GetItemPrefabName(eItemType type)
	{
		switch (type)
		{
		case eItemType.ICECUBE_PLAIN_TINY:
			return "IceCubeTinyPrefab";
		case eItemType.ICECUBE_PLAIN_SMALL:
			return "IceCubeSmallPrefab";
		case eItemType.ICECUBE_PLAIN_MEDIUM:
			return "IceCubeMediumPrefab";
		case eItemType.ICECUBE_PLAIN_LARGE:
			return "IceCubeLargePrefab";
		case eItemType.ICECUBE_MEGA:
			return "MegaCubePrefab";
		case eItemType.SPECIAL_CHERRY:
			return "CherryCubePrefab";
		case eItemType.SPECIAL_STRAWBERRY:
			return "StrawberryCubePrefab";
		case eItemType.SPECIAL_WATERMELON:
			return "WatermelonCubePrefab";
		case eItemType.SPECIAL_BLUEBERRY:
			return "BlueberryCubePrefab";
		case eItemType.SPECIAL_ORANGE:
			return "OrangeCubePrefab";
		case eItemType.SPECIAL_APPLE:
			return "AppleCubePrefab";
		case eItemType.SPECIAL_LIME:
			return "LimeCubePrefab";
		case eItemType.BLACK_PEBBLE:
			return "BlackPebblePrefab";
		}

		// This is reached only for a value outside the enum, such as a cast int.
		return null;
	}

	//##############################################################################################
	// round timings (seconds)
	//##############################################################################################
	public const float GAME_TIME = 60f;
	public const float EXTRA_GAME_TIME_FOR_BOOST = 10f;
	public const float GAME_OVER_DELAY = 2f;

	// no new fruit once less than this is left on the clock
	public const float MIN_SPECIAL_TIME = 5f;

	public const float NEXT_WAVE_DELAY_AFTER_BAD_HIT = 1.5f;

	// combo chain: time allowed for the next combo; from the third chain on it is multiplied by the gain
	public const float COMBO_CHAIN_TIME = 3f;
	public const float COMBO_CHAIN_EASIER_TIME = 4f;
	public const float COMBO_CHAIN_GAIN = 0.9f;

	//##############################################################################################
	// specials
	//##############################################################################################
	public const float SPECIAL_BULLET_TIME_DELAY = 0.5f;
	public const float SPECIAL_BULLET_TIME_DURATION = 5f;
	public const float SPECIAL_BULLET_TIME_TIME_SCALE = 0.5f;

	public const float SPECIAL_DOUBLE_POINTS_DURATION = 8f;

	public const float SPECIAL_FREEZE_IN_DURATION = 0.5f;
	public const float SPECIAL_FREEZE_MODE_DURATION = 5f;
	public const float SPECIAL_FREEZE_OUT_DURATION = 0.5f;

	public const float SPECIAL_MEGA_CUBE_DURATION = 7f;
	public const int SPECIAL_MEGA_CUBE_HITS = 20;

	public const int SPECIAL_NUM_TINY_CUBE_WAVES = 8;

	public const float SPECIAL_RAPID_FIRE_DURATION = 5f;

	//##############################################################################################
	// player levels
	//##############################################################################################
	public const int PEBBLES_INTRODUCED_AT_LEVEL_NUM = 2;
	public const int DAILY_CHALLENGES_AT_LEVEL_NUM = 5;
	public const int DAILY_CHALLENGES_LARGE_ARRAY_AT_LEVEL_NUM = 10;

	//##############################################################################################
	// render queues
	//##############################################################################################
	public const int RENDER_QUEUE_DEFAULT_TRANSPARENT = 3000;
	/// <summary>
	/// Higher queues draw later, so deflected projectiles render over deflected bad items, and both
	/// render over the default transparent queue.
	/// </summary>
	public const int RENDER_QUEUE_DEFLECTED_BAD_ITEM = 3100;
	public const int RENDER_QUEUE_DEFLECTED_PROJECTILE = 3200;

	//##############################################################################################
	// screen
	//##############################################################################################

	// the screen the game is laid out for, in points
	public const int RESOLUTION_WIDTH = 320;
	public const int RESOLUTION_HEIGHT = 480;

	// touches below this height (points from the bottom of the 480 high screen) do not fire
	public const float MIN_TOUCH_Y_FOR_FIRE = 100f;

	// the layout is scaled to fit inside the screen; any extra room is shared out on both sides
	private static float GetPixelsPerPoint()
	{
		// Taking the smaller ratio keeps the whole 320 x 480 layout on screen. For example, 640 x
		// 1136 pixels gives min(2, 2.37) = 2 pixels per point.
		return Mathf.Min((float)Screen.width / RESOLUTION_WIDTH, (float)Screen.height / RESOLUTION_HEIGHT);
	}

	public static Vector3 PixelsToPoints(Vector3 pixels)
	{
		// The z component is divided as well.
		return pixels / GetPixelsPerPoint();
	}

	// half the room beyond 320 x 480, in points: widgets pinned to an edge move out by it
	public static Vector3 GetOffsetVectorForNGUIWidgets()
	{
		Vector3 screenPoints = PixelsToPoints(new Vector3(Screen.width, Screen.height, 0f));

		// With 640 x 1136 pixels the screen is 320 x 568 points, giving an offset of (0, 44).
		return new Vector3((screenPoints.x - RESOLUTION_WIDTH) / 2f, (screenPoints.y - RESOLUTION_HEIGHT) / 2f, 0f);
	}

	// the same room in the world units of the game's orthographic camera
	public static Vector3 GetOffsetVectorForGameOrthoCamera(Camera orthoCam)
	{
		float screenPointsHigh = PixelsToPoints(new Vector3(0f, Screen.height, 0f)).y;
		// orthographicSize is half the view height in world units, hence the factor of 2. For
		// example, size 5 over 568 points gives 10 / 568 units per point, turning a 44 point
		// offset into about 0.77 units.
		float unitsPerPoint = orthoCam.orthographicSize * 2f / screenPointsHigh;

		return GetOffsetVectorForNGUIWidgets() * unitsPerPoint;
	}
}
