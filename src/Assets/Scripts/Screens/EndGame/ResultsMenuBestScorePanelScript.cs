/*
 * Holds the inspector-assigned score and best-score labels for other scripts.
 */
using UnityEngine;

public class ResultsMenuBestScorePanelScript : MonoBehaviour
{
	public UILabel scoreNumberLabel;
	public UILabel bestNumberLabel;
}
