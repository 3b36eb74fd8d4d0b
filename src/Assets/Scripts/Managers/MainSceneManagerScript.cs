using UnityEngine;

/*!
 * \brief The scene's manager (tagged MainSceneManager): holds the live stats of the session
 */
public class MainSceneManagerScript : MonoBehaviour
{
	[HideInInspector]
	public GameStatsData StatsData;

	private void Awake()
	{
		StatsData = ScriptableObject.CreateInstance<GameStatsData>();
	}

	/*!
	 * \brief Ends the paused condition when a game is quit from the pause menu, so time goes again
	 */
	public void PauseActive()
	{
		Managers.ApplicationManager.SetTimeScale(1f);
	}
}
