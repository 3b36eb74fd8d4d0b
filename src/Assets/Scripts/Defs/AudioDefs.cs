/*
 * Holds the sound settings as static fields: for most clips a bare name, a load path made by
 * putting ResourceDefs.AUDIO_SFX (or AUDIO_ST for the menu track) in front of that name, and a
 * volume float. The fields are set once, top to bottom, when the type is first used. Each path
 * therefore keeps the name it read at that moment, and changing a _NAME field later leaves its
 * path unchanged. The closing ignoreArrayForBulletTime array holds bare names, not paths.
 */
using UnityEngine;

/// <summary>
/// class for storing audio definitions for Ice Cube Dash project
/// </summary>
public class AudioDefs : ScriptableObject
{
	/// <summary>
	/// BGM file path and volume for main menu
	/// </summary>
	public static string ST_MAIN_MENU = ResourceDefs.AUDIO_ST + "MainMenuSoundtrackAud";
	/// <summary>
	/// A plain float; nothing here clamps it to a range.
	/// </summary>
	public static float ST_V_MAIN_MENU = 0.6f;

	/// <summary>
	/// SFX file paths and volumes
	/// </summary>
	private const string SFX_BOMB_NAME = "bomb";
	/// <summary>
	/// SFX_BOMB_NAME is a compile-time const and the only private name, so the bomb is the one
	/// sound whose bare name other classes cannot read from this type.
	/// </summary>
	public static string SFX_BOMB = ResourceDefs.AUDIO_SFX + SFX_BOMB_NAME;
	public static float SFX_V_BOMB = 0.65f;

	
	/// <summary>
	/// From here on each name is a mutable static, and the path on the next line copies its value
	/// when the type initializes.
	/// </summary>
	public static string SFX_BOTTLE_CAP_FLYING_NAME = "bottle_cap_flying";
	public static string SFX_BOTTLE_CAP_FLYING = ResourceDefs.AUDIO_SFX + SFX_BOTTLE_CAP_FLYING_NAME;
	public static float SFX_V_BOTTLE_CAP_FLYING = 0.5f;
	
	public static string SFX_BOTTLE_CAP_WHOOSH_NAME = "bottle_cap_whoosh_1";
	public static string SFX_BOTTLE_CAP_WHOOSH = ResourceDefs.AUDIO_SFX + SFX_BOTTLE_CAP_WHOOSH_NAME;
	public static float SFX_V_BOTTLE_CAP_WHOOSH = 0.3f;

	/// <summary>
	/// This name and the exit name below are also read by ignoreArrayForBulletTime at the end; that
	/// array is initialized after them, and if it were moved above them it would read null.
	/// </summary>
	public static string SFX_BULLET_TIME_ENTER_NAME = "bullet_time_enter";
	public static string SFX_BULLET_TIME_ENTER = ResourceDefs.AUDIO_SFX + SFX_BULLET_TIME_ENTER_NAME;
	public static float SFX_V_BULLET_TIME_ENTER = 0.5f;
	
	public static string SFX_BULLET_TIME_EXIT_NAME = "bullet_time_exit";
	public static string SFX_BULLET_TIME_EXIT = ResourceDefs.AUDIO_SFX + SFX_BULLET_TIME_EXIT_NAME;
	public static float SFX_V_BULLET_TIME_EXIT = 0.5f;

	public static string SFX_BUTTON_NAME = "button";
	public static string SFX_BUTTON = ResourceDefs.AUDIO_SFX + SFX_BUTTON_NAME;
	public static float SFX_V_BUTTON = 1f;

	public static string SFX_CLOSE_SHAVE_NAME = "close_shave";
	public static string SFX_CLOSE_SHAVE = ResourceDefs.AUDIO_SFX + SFX_CLOSE_SHAVE_NAME;
	public static float SFX_V_CLOSE_SHAVE = 0.4f;

	/// <summary>
	/// Only a prefix, so the path on the next line also stops at the underscore; the exclusion
	/// array appends the digits 1 to 8, giving combo_1 through combo_8.
	/// </summary>
	public static string SFX_COMBO_NAME = "combo_";
	public static string SFX_COMBO = ResourceDefs.AUDIO_SFX + SFX_COMBO_NAME;
	public static float SFX_V_COMBO = 0.75f;

	public static string SFX_DOUBLE_POINTS_LOOP_NAME = "double_points_loop";
	public static string SFX_DOUBLE_POINTS_LOOP = ResourceDefs.AUDIO_SFX + SFX_DOUBLE_POINTS_LOOP_NAME;
	public static float SFX_V_DOUBLE_POINTS_LOOP = 0.4f;

	public static string SFX_FOG_HORN_NAME = "fog_horn";
	public static string SFX_FOG_HORN = ResourceDefs.AUDIO_SFX + SFX_FOG_HORN_NAME;
	public static float SFX_V_FOG_HORN = 0.13f;
	
	public static string SFX_FREEZE_1_NAME = "cube_freeze_1";
	public static string SFX_FREEZE_1 = ResourceDefs.AUDIO_SFX + SFX_FREEZE_1_NAME;
	
	public static string SFX_FREEZE_2_NAME = "cube_freeze_2";
	public static string SFX_FREEZE_2 = ResourceDefs.AUDIO_SFX + SFX_FREEZE_2_NAME;

	/// <summary>
	/// One volume shared by both freeze variants above.
	/// </summary>
	public static float SFX_V_FREEZE = 0.5f;

	public static string SFX_FREEZE_POWER_UP_NAME = "freeze_power_up";
	public static string SFX_FREEZE_POWER_UP = ResourceDefs.AUDIO_SFX + SFX_FREEZE_POWER_UP_NAME;
	public static float SFX_V_FREEZE_POWER_UP = 0.6f;

	public static string SFX_FRUIT_SPLAT_NAME = "fruit_splat";
	public static string SFX_FRUIT_SPLAT = ResourceDefs.AUDIO_SFX + SFX_FRUIT_SPLAT_NAME;
	/// <summary>
	/// Above 1, like the jet plane volume; it is stored as given and nothing here limits it.
	/// </summary>
	public static float SFX_V_FRUIT_SPLAT = 1.5f;

	public static string SFX_ICE_CUBE_SMASH_NAME = "ice_cube_smash";
	public static string SFX_ICE_CUBE_SMASH = ResourceDefs.AUDIO_SFX + SFX_ICE_CUBE_SMASH_NAME;
	public static float SFX_V_ICE_CUBE_SMASH = 0.45f;

	public static string SFX_ICE_CUBE_THROW_NAME = "ice_cube_throw";
	public static string SFX_ICE_CUBE_THROW = ResourceDefs.AUDIO_SFX + SFX_ICE_CUBE_THROW_NAME;
	public static float SFX_V_ICE_CUBE_THROW = 0.35f;

	public static string SFX_JET_PLANE_NAME = "jet_plane";
	public static string SFX_JET_PLANE = ResourceDefs.AUDIO_SFX + SFX_JET_PLANE_NAME;
	public static float SFX_V_JET_PLANE = 1.4f;

	public static string SFX_LEVEL_UP_NAME = "level_up";
	public static string SFX_LEVEL_UP = ResourceDefs.AUDIO_SFX + SFX_LEVEL_UP_NAME;
	public static float SFX_V_LEVEL_UP = 0.6f;

	public static string SFX_MEGA_CUBE_SMASH_NAME = "mega_ice_cube_smash_1";
	public static string SFX_MEGA_CUBE_SMASH = ResourceDefs.AUDIO_SFX + SFX_MEGA_CUBE_SMASH_NAME;
	public static float SFX_V_MEGA_CUBE_SMASH = 0.6f;

	public static string SFX_PEBBLE_HIT_NAME = "pebble_hit_v2";
	public static string SFX_PEBBLE_HIT = ResourceDefs.AUDIO_SFX + SFX_PEBBLE_HIT_NAME;
	public static float SFX_V_PEBBLE_HIT = 0.6f;

	public static string SFX_PEBBLE_THROW_NAME = "pebble_throw";
	public static string SFX_PEBBLE_THROW = ResourceDefs.AUDIO_SFX + SFX_PEBBLE_THROW_NAME;
	public static float SFX_V_PEBBLE_THROW = 0.4f;

	public static string SFX_POINTS_ADDED_NAME = "points_added";
	public static string SFX_POINTS_ADDED = ResourceDefs.AUDIO_SFX + SFX_POINTS_ADDED_NAME;
	public static float SFX_V_POINTS_ADDED = 0.5f;

	public static string SFX_POWER_UP_NAME = "power_up";
	public static string SFX_POWER_UP = ResourceDefs.AUDIO_SFX + SFX_POWER_UP_NAME;
	public static float SFX_V_POWER_UP = 0.65f;

	public static string SFX_PURCHASE_SUCCESSFUL_NAME = "purchase_successful";
	public static string SFX_PURCHASE_SUCCESSFUL = ResourceDefs.AUDIO_SFX + SFX_PURCHASE_SUCCESSFUL_NAME;
	public static float SFX_V_PURCHASE_SUCCESSFUL = 1f;

	public static string SFX_RAPID_FIRE_LOOP_NAME = "rapid_fire_loop";
	public static string SFX_RAPID_FIRE_LOOP = ResourceDefs.AUDIO_SFX + SFX_RAPID_FIRE_LOOP_NAME;
	public static float SFX_V_RAPID_FIRE_LOOP = 0.7f;

	public static string SFX_SEA_WAVES_NAME = "sea_waves_loop_3";
	public static string SFX_SEA_WAVES = ResourceDefs.AUDIO_SFX + SFX_SEA_WAVES_NAME;
	public static float SFX_V_SEA_WAVES = 0.1f;

	public static string SFX_SPARK_NAME = "spark";
	public static string SFX_SPARK = ResourceDefs.AUDIO_SFX + SFX_SPARK_NAME;
	public static float SFX_V_SPARK = 0.7f;

	/// <summary>
	/// Only a bare name is defined for this sound, with no path or volume field.
	/// </summary>
	public static string SFX_START_GAME_NAME = "start_game";

	public static string SFX_TIME_UP_NAME = "time_up";
	public static string SFX_TIME_UP = ResourceDefs.AUDIO_SFX + SFX_TIME_UP_NAME;
	public static float SFX_V_TIME_UP = 0.6f;

	/// <summary>
	/// The name ends in loop, like double_points_loop, rapid_fire_loop and sea_waves_loop_3;
	/// looping playback itself is not set here.
	/// </summary>
	public static string SFX_TIME_WARNING_NAME = "time_warning_loop";
	public static string SFX_TIME_WARNING = ResourceDefs.AUDIO_SFX + SFX_TIME_WARNING_NAME;
	public static float SFX_V_TIME_WARNING = 0.6f;

	public static string SFX_GO_NAME = "go";
	public static string SFX_GO = ResourceDefs.AUDIO_SFX + SFX_GO_NAME;
	/// <summary>
	/// Not in the bullet-time exclusion array, unlike the bullet-time enter and exit sounds and the
	/// eight combo names.
	/// </summary>
	public static float SFX_V_GO = 0.4f;

	// Exclusion list
	public static string[] ignoreArrayForBulletTime = new string[] { 
		SFX_BULLET_TIME_ENTER_NAME, 	
		SFX_BULLET_TIME_EXIT_NAME, 	
		SFX_COMBO_NAME + "1",
		SFX_COMBO_NAME + "2",
		SFX_COMBO_NAME + "3",
		SFX_COMBO_NAME + "4",
		SFX_COMBO_NAME + "5",
		SFX_COMBO_NAME + "6",
		SFX_COMBO_NAME + "7",
		SFX_COMBO_NAME + "8",
	};
}
