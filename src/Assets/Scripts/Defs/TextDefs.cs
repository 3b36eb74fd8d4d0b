/*
 * Keeps all player-facing text as const strings, grouped by the screen that shows it. Most are
 * complete texts, but some are fragments. Those holding {0} are format strings whose number the
 * caller fills in, and those starting with a space are meant to follow a number. Several unlock
 * descriptions end with a space so that another sentence can be joined on. Being const, each text
 * is built into its callers when they are compiled.
 */
using UnityEngine;

public class TextDefs : ScriptableObject
{
	//##############################################################################################
	// shared buttons and titles
	//##############################################################################################
	public const string TXT_BTN_BUY = "Buy";
	public const string TXT_BTN_FREE = "Free";
	public const string TXT_TITLE_PAUSE_MENU = "Paused";
	public const string TXT_UNLOCKED = "Unlocked!";
	/// <summary>
	/// Has the same text as TXT_CHALLENGE_REWARD further down but is a separate constant, so
	/// changing one leaves the other as it is.
	/// </summary>
	public const string TXT_REWARD = "Reward";

	//##############################################################################################
	// in game
	//##############################################################################################
	public const string TXT_COMBO_POPUP_LABEL = "Combo";
	public const string TXT_BOMB_COMBO_POPUP_LABEL = "Bomb Combo";
	public const string TXT_CLOSE_SHAVE_POPUP_LABEL = "Close Shave!";
	public const string TXT_MEGA_BONUS_POPUP_LABEL = "Mega Bonus!";
	public const string TXT_MEGA_CUBE_HITS_LABEL = "Mega Cube Hits";
	public const string TXT_COMBO_CHAIN_LABEL = "Combo Chain";

	// tutorial 1
	public const string TXT_POP_UP_TUT_1_SECTION_1_DESC = "Tap above the line to flick a bottle cap.";
	/// <summary>
	/// The eight step texts carry the numbers 1 to 8 in their names and read as one sequence, from
	/// the first tap to the start of play.
	/// </summary>
	public const string TXT_POP_UP_TUT_1_SECTION_2_DESC = "Ice cubes are on their way. Get ready!";
	public const string TXT_POP_UP_TUT_1_SECTION_3_DESC = "Tap the ice cube to smash it!";
	public const string TXT_POP_UP_TUT_1_SECTION_4_DESC = "Aim where the ice cube is going.";
	public const string TXT_POP_UP_TUT_1_SECTION_5_DESC = "Now one from the other side.";
	public const string TXT_POP_UP_TUT_1_SECTION_6_DESC = "Smash two cubes with one cap for a combo!";
	public const string TXT_POP_UP_TUT_1_SECTION_7_DESC = "Line them up for a bigger combo!";
	public const string TXT_POP_UP_TUT_1_SECTION_8_DESC = "You're ready. Flick a cap to start!";

	//##############################################################################################
	// results
	//##############################################################################################

	// score bonuses
	public const string TXT_MAX_COMBO_TITLE = "Max Combo";
	public const string TXT_MAX_COMBO_CHAIN_TITLE = "Max Combo Chain";
	public const string TXT_ACCURACY_TITLE = "Accuracy";
	public const string TXT_NO_PEBBLES_HIT_TITLE = "No Pebbles Hit";
	public const string TXT_ALL_FRUIT_HIT_TITLE = "All Fruit Hit";
	public const string TXT_PERCENT_SCORE_BONUS_TITLE = "Score Bonus";

	// level up
	public const string TXT_RESULTS_LEVEL_UP_BAR_LABEL = "Level";
	public const string TXT_LEVEL_UP_DESCRIPTION = "You reached a new level!";
	/// <summary>
	/// Format string: {0} takes the number of level-ups still needed, so 3 gives "Level up 3 more
	/// times to earn a score bonus."
	/// </summary>
	public const string TXT_NEXT_SCORE_BONUS_1ST_TIME = "Level up {0} more times to earn a score bonus.";
	/// <summary>
	/// The singular and plural forms are separate texts, so the caller picks one by the count: 1
	/// gives "Next score bonus in 1 level." and 4 gives "Next score bonus in 4 levels."
	/// </summary>
	public const string TXT_NEXT_SCORE_BONUS_SINGLE = "Next score bonus in {0} level.";
	public const string TXT_NEXT_SCORE_BONUS_PLURAL = "Next score bonus in {0} levels.";
	/// <summary>
	/// With 5 as {0} this reads "+5% Score"; the percent sign is literal text, not part of the
	/// format item.
	/// </summary>
	public const string TXT_REWARD_SCORE_BONUS = "+{0}% Score";

	// unlocks
	public const string TXT_CHERRY = "Cherry";
	/// <summary>
	/// Each fruit's unlock description ends with a space, so a sentence joined after it, such as
	/// TXT_UNLOCK_DESC_LOOK_OUT_FOR_IT, stays separated. The fruit name constants have no trailing
	/// space.
	/// </summary>
	public const string TXT_CHERRY_UNLOCKED_DESC = "Smash a cherry to set off a bomb. ";
	public const string TXT_STRAWBERRY = "Strawberry";
	public const string TXT_STRAWBERRY_UNLOCKED_DESC = "Smash a strawberry for rapid fire. ";
	public const string TXT_WATERMELON = "Watermelon";
	public const string TXT_WATERMELON_UNLOCKED_DESC = "Smash a watermelon to slow down time. ";
	public const string TXT_BLUEBERRY = "Blueberry";
	public const string TXT_BLUEBERRY_UNLOCKED_DESC = "Smash a blueberry to freeze the ice cubes. ";
	public const string TXT_ORANGE = "Orange";
	public const string TXT_ORANGE_UNLOCKED_DESC = "Smash an orange for a shower of tiny cubes. ";
	public const string TXT_APPLE = "Apple";
	public const string TXT_APPLE_UNLOCKED_DESC = "Smash an apple to bring out the mega cube. ";
	public const string TXT_LIME = "Lime";
	public const string TXT_LIME_UNLOCKED_DESC = "Smash a lime for double points. ";
	public const string TXT_COMBO_CHAIN_UNLOCKED_DESC = "Make combos one after another to build a chain. ";
	/// <summary>
	/// Unlike the descriptions above it, this one ends without a space, so any text joined directly
	/// after it would run straight on.
	/// </summary>
	public const string TXT_BOOSTS_UNLOCKED_DESC = "Buy boosts with coins before each game.";
	public const string TXT_UNLOCK_DESC_LOOK_OUT_FOR_IT = "Look out for it!";
	public const string TXT_UNLOCK_DESC_COMBO_CHAIN_SND = "Listen for the chain sound!";
	/// <summary>
	/// {0} is the fruit count, so 2 gives "Up to 2 fruit per game!"; because "fruit" has no
	/// separate plural form, one text covers every count.
	/// </summary>
	public const string TXT_UNLOCK_DESC_NUM_FRUIT_PER_GAME = "Up to {0} fruit per game!";
	public const string TXT_UNLOCK_DESC_PEBBLES_INTRODUCED = "Watch out for black pebbles!";

	// highscores
	public const string TXT_RESULTS_HIGHSCORE_LOADING = "Loading scores...";
	public const string TXT_RESULTS_HIGHSCORE_LOADING_FAILED = "Could not load scores.";
	public const string TXT_RESULTS_HIGHSCORE_NOT_AUTHENT = "Sign in to see the highscores.";
	public const string TXT_RESULTS_HIGHSCORE_RANK = "#";

	// rate the app
	public const string TXT_RATE_APP_TITLE = "Rate Bottle Cap Blitz";
	public const string TXT_RATE_APP_MSG = "Enjoying the game? Please take a moment to rate it.";
	public const string TXT_RATE_APP_BTN_1_TITLE = "Rate Now";
	public const string TXT_RATE_APP_BTN_2_TITLE = "No Thanks";

	//##############################################################################################
	// main menu
	//##############################################################################################
	public const string TXT_QUIT_ALERT_TITLE = "Quit Bottle Cap Blitz?";
	public const string TXT_QUIT_ALERT_BTN_1_TITLE = "Quit";
	public const string TXT_QUIT_ALERT_BTN_2_TITLE = "Cancel";

	//##############################################################################################
	// daily challenges
	//##############################################################################################
	public const string TXT_CHALLENGE_DAILY_TITLE = "Daily Challenge";
	public const string TXT_CHALLENGE_DAILY_COMPLETE = "Daily Challenge Complete!";
	public const string TXT_CHALLENGE_REWARD = "Reward";
	public const string TXT_CHALLENGE_TODAY_TEXT = "Today";
	public const string TXT_CHALLENGE_DAY_TEXT = "Day";
	/// <summary>
	/// These are two alternative headings for the same time display, and the caller picks one.
	/// Neither text contains the time itself.
	/// </summary>
	public const string TXT_CHALLENGE_DESCRIPTION_TIME_TITLE_1 = "Next challenge in:";
	public const string TXT_CHALLENGE_DESCRIPTION_TIME_TITLE_2 = "Time left:";
	public const string TXT_CHALLENGE_START_NOTIFICATION_DESC = "A new daily challenge is waiting for you!";
	/// <summary>
	/// {0} takes the number of hours left, so 3 gives "Only 3 hours left to finish today's daily
	/// challenge!"
	/// </summary>
	public const string TXT_CHALLENGE_END_NOTIFICATION_DESC = "Only {0} hours left to finish today's daily challenge!";

	//##############################################################################################
	// boosts
	//##############################################################################################
	public const string TXT_BOOSTS_MENU_TITLE = "Boosts";
	/// <summary>
	/// The limit of three in this text, and the three free pebble hits in the shield text below,
	/// are written into the words. No constant here ties them to the numbers the game uses.
	/// </summary>
	public const string TXT_BOOSTS_DEFAULT_DESC = "Pick up to three boosts for your next game.";
	public const string TXT_BOOSTS_EXTRA_TIME_DESCRIPTION = "Extra Time: more seconds on the clock.";
	public const string TXT_BOOSTS_PEBBLE_HITS_ALLOWED_DESCRIPTION = "Pebble Shield: your first three pebble hits cost no points.";
	public const string TXT_BOOSTS_EXTRA_FRUIT_DESCRIPTION = "Extra Fruit: one more fruit in the game.";
	public const string TXT_BOOSTS_COMBO_CHAIN_DESCRIPTION = "Combo Chain: more time to keep your chain going.";
	public const string TXT_BOOSTS_DOUBLE_XP_DESCRIPTION = "Double XP: earn twice the XP this game.";

	//##############################################################################################
	// shops
	//##############################################################################################
	public const string TXT_COIN_SHOP_PANEL_TITLE = "Get Coins";
	public const string TXT_BUCK_SHOP_PANEL_TITLE = "Get Bucks";

	// shown after the amount, e.g. "500 Coins"
	public const string TXT_SHOP_ITEM_COIN_PACK_TITLE = " Coins";
	/// <summary>
	/// Like the coin text above it, the leading space is the only gap between the amount and the
	/// word: 500 joined with it gives "500 Bucks", and without the space it would read "500Bucks".
	/// The video, follow and like texts use the same pattern.
	/// </summary>
	public const string TXT_SHOP_ITEM_BUCK_PACK_TITLE = " Bucks";
	public const string TXT_SHOP_ITEM_VIDEO_AD_COIN_PACK_TITLE = " Coins for a Video";
	public const string TXT_SHOP_ITEM_TWITTER_COIN_PACK_TITLE = " Coins for a Follow";
	public const string TXT_SHOP_ITEM_FACEBOOK_COIN_PACK_TITLE = " Coins for a Like";

	// bottle caps
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_1_TITLE = "Soda Cap";
	/// <summary>
	/// There are six caps, each with a title and a description that share a number from 1 to 6 in
	/// their names, so adding a cap means adding both constants.
	/// </summary>
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_1_DESC = "The classic cap. Flies true every time.";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_2_TITLE = "Pilsner Cap";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_2_DESC = "A crisp cap that flies a little faster.";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_3_TITLE = "Cola Cap";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_3_DESC = "Fizzy and fast.";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_4_TITLE = "Root Beer Cap";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_4_DESC = "Smooth and even faster.";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_5_TITLE = "Golden Cap";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_5_DESC = "A shiny cap for serious flickers.";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_6_TITLE = "Stout Cap";
	public const string TXT_SHOP_ITEM_BOTTLE_CAP_6_DESC = "The fastest cap there is.";

	//##############################################################################################
	// popups
	//##############################################################################################
	public const string TXT_POP_UP_CONFIRM_UNLOCK_TITLE = "Unlock Item";
	public const string TXT_POP_UP_CONFIRM_UNLOCK_DESC = "Do you want to unlock this item?";
	public const string TXT_POP_UP_NOT_ENOUGH_COINS_TITLE = "Not Enough Coins";
	public const string TXT_POP_UP_NOT_ENOUGH_COINS_DESC = "You need more coins. Get some more?";
	public const string TXT_POP_UP_NO_MORE_LIVES_TITLE = "Out of Energy";
	public const string TXT_POP_UP_NO_MORE_LIVES_DESC = "You have no energy left. It comes back over time.";
	public const string TXT_POP_UP_NO_MORE_OFFERS_TITLE = "No Offers";
	public const string TXT_POP_UP_NO_MORE_OFFERS_DESC = "There are no offers right now. Please try again later.";
	public const string TXT_POP_UP_FREE_COIN_SUCCESS_TITLE = "Free Coins!";
	/// <summary>
	/// {0} is the coin amount, so 50 gives "You earned 50 free coins!"
	/// </summary>
	public const string TXT_POP_UP_FREE_COIN_SUCCESS_DESC = "You earned {0} free coins!";
	/// <summary>
	/// Unlike the popups above, these three titles have no _DESC partner, so they show a title
	/// alone unless the caller adds other text.
	/// </summary>
	public const string TXT_POP_UP_IAP_CONNECTING_TITLE = "Connecting...";
	public const string TXT_POP_UP_PURCHASE_SUCCESS_TITLE = "Purchase Successful";
	public const string TXT_POP_UP_PURCHASE_FAILED_TITLE = "Purchase Failed";
}
