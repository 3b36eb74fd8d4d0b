/*
 * Boots the game from one scene object and runs its state machine. Awake loads the saved data,
 * creates the input, social and purchase managers, and adds every state as a component of this
 * same object, so SetState can find a state by its type with GetComponent. The preloader is
 * activated first, and the first real switch is requested at once. A switch has two steps:
 * SetState asks the current state to deactivate, and only when that state reports back through
 * StateDeactivatedHandler does the next state become current and activate.
 */
using System;
using UnityEngine;

namespace Managers
{
	/*!
	 * \brief The start of the game: carried by an object of the first scene. Loads the saved data, makes the
	 * managers and the states, and runs the state machine.
	 */
	public class ApplicationManager : MonoBehaviour
	{
		public static GameSavedData SavedData { get; private set; }
		public static InputManagerScript InputManager { get; private set; }
		public static SocialManager SocialManager { get; private set; }
		public static IAPManager IAPManager { get; private set; }

		public static BaseStateClass CurrentState { get; private set; }
		public static BaseStateClass LastState { get; private set; }
		public static BaseStateClass NextState { get; private set; }

		protected static ApplicationManager _instance;
		protected static bool _isChangingState;

		private void Awake()
		{
			_instance = this;

			SavedData = new GameSavedData();
			// Wiping runs before loading, so the load then finds the reset data.
			if (TestDefs.TESTING_WIPE_SAVE_DATA_ON_LOAD)
			{
				SavedData.ResetData();
			}
			SavedData.LoadData();

			InputManager = gameObject.AddComponent<InputManagerScript>();
			SocialManager = new SocialManager();
			IAPManager = new IAPManager();

			gameObject.AddComponent<MainMenuState>();
			gameObject.AddComponent<BoostShopState>();
			gameObject.AddComponent<ShopMenuState>();
			gameObject.AddComponent<InGameState>();
			gameObject.AddComponent<PauseGameState>();
			gameObject.AddComponent<ResultsMenuState>();

			EnergyDefs.OnAppOpen();
			ChallengeManager.DailyChallengeRemoveLocalNotifications();

			_isChangingState = false;
			LastState = null;
			NextState = null;
			// The preloader is added apart from the other states and made current directly, so the
			// first SetState below has a state to deactivate.
			CurrentState = gameObject.AddComponent<PreloaderState>();
			CurrentState.OnActivate();

			SetState(TestDefs.TESTING_SKIP_TO_GAMEPLAY ? typeof(InGameState) : typeof(MainMenuState));
		}

		private void Update()
		{
			EnergyDefs.CheckForEnergyRegeneration();

			if (PlayerDefs.AreDailyChallengesActive())
			{
				ChallengeManager.DailyChallengeUpdate();
			}
		}

		private void OnApplicationPause(bool pause)
		{
			// Leaving the app saves the data and adds the daily challenge notifications. Coming
			// back removes them and runs the same energy step as at launch.
			if (pause)
			{
				ChallengeManager.DailyChallengeAddLocalNotifications();
				SavedData.SaveData();
			}
			else
			{
				ChallengeManager.DailyChallengeRemoveLocalNotifications();
				EnergyDefs.OnAppOpen();
			}
		}

		/*!
		 * \brief Deactivates the current state, then activates the state of the given type
		 */
		public static void SetState(Type stateType)
		{
			// A request made while a switch is still waiting for its deactivate callback is
			// dropped, not queued.
			if (_isChangingState)
			{
				return;
			}

			_isChangingState = true;
			// The type must be one of the state components added in Awake.
			NextState = (BaseStateClass)_instance.GetComponent(stateType);
			CurrentState.OnDeactivateCompleteEvent = StateDeactivatedHandler;
			CurrentState.OnDeactivate(stateType);
		}

		protected static void StateDeactivatedHandler()
		{
			CurrentState.OnDeactivateCompleteEvent = null;
			LastState = CurrentState;
			CurrentState = NextState;
			// The flag is cleared before OnActivate, so the newly active state may itself call
			// SetState.
			_isChangingState = false;

			CurrentState.OnActivate();
		}

		public static void SetTimeScale(float scale)
		{
			Time.timeScale = scale;
		}
	}
}
