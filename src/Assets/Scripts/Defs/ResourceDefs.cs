/// <summary>
/// Holds the folder paths under which the game's prefabs and audio are grouped. Each path ends in a
/// slash, so a caller adds an asset name straight onto it. Nested paths are built by joining
/// earlier fields, for example BOTTLE_CAP_SHOP_MENU_UI becomes
/// "Prefabs/UI/ShopMenus/BottleCapShop/".
/// </summary>
public class ResourceDefs
{
	//UI
	public static string UI = "Prefabs/UI/";
	/// <summary>
	/// Static field initializers run in the order they are written, so a base path must stay above
	/// every field built from it. If a derived field moved above its base, it would read null and
	/// end up as only its suffix.
	/// </summary>
	public static string GAME = "Prefabs/Game/";
	
	//MANAGERS
	public static string MANAGERS = "Prefabs/Managers/";
	
	//AUDIO
	public static string AUDIO_SFX = "Audio/SFX/";
	/// <summary>
	/// The fields are plain static strings, not const or readonly, so any code can change them at
	/// run time.
	/// </summary>
	public static string AUDIO_ST = "Audio/Soundtracks/";
	
	//UI-PRELOADER
	public static string PRELOADER_UI = UI + "PreloaderMenu/";
	
	//UI-FADETRANSITION
	public static string FADE_TRANSITION_UI = UI + "FadeTransition/";
	
	//UI-MAINMENU
	public static string MAIN_MENU_UI = UI + "MainMenu/";
	
	//UI-SHOPMENUS
	public static string SHOP_MENU_UI = UI + "ShopMenus/";
	
	//UI-BOOSTSHOP
	public static string BOOST_SHOP_MENU_UI = UI + "BoostShop/";
	
	//UI-SHOPMENUS
	public static string BOTTLE_CAP_SHOP_MENU_UI = SHOP_MENU_UI + "BottleCapShop/";
	/// <summary>
	/// These are built on SHOP_MENU_UI, not directly on UI, so each shop folder sits inside the
	/// ShopMenus folder.
	/// </summary>
	public static string COIN_SHOP_MENU_UI = SHOP_MENU_UI + "CoinShop/";
	public static string BUCK_SHOP_MENU_UI = SHOP_MENU_UI + "BuckShop/";
	
	//UI-INGAME
	
	//UI-INGAME-GAMEHUD
	public static string GAME_HUD_UI = UI + "InGame/GameHud/";
	
	//UI-INGAME-PAUSEMENU
	public static string PAUSE_MENU_UI = UI + "InGame/PauseMenu/";
	
	//UI-INGAME-TOUCHPULSE
	public static string TOUCH_PULSE_UI = UI + "InGame/TouchPulse/";
	
	//UI-INGAME-GAMETEXTPOPUP
	public static string GAME_TEXT_POPUP_UI = UI + "InGame/GameTextPopup/";
	
	//UI-SHAREDCOMPONENTS
	public static string SHARED_COMPONENTS_UI = UI + "SharedComponents/";
	
	//UI-SHAREDBUTTONS
	public static string SHARED_BUTTONS_UI = UI + "SharedButtons/";
	
	//UI-POPUPS
	public static string POPUPS_UI = UI + "Popups/";
	
	//UI-MENUPARTICLES
	public static string MENU_PARTICLES_UI = UI + "MenuParticles/";
	
	//UI-RESULTSMENU
	public static string RESULTS_MENU_UI = UI + "ResultsMenu/";
	
	//UI-CHALLENGES
	public static string CHALLENGES_UI = UI + "Challenges/";
	
	//GAME
	
	//GAME-PARTICLES
	public static string GAME_PARTICLES = GAME + "Particles/";
	
	//GAME-OVERLAYS
	public static string GAME_OVERLAYS = GAME + "GameOverlays/";
}
