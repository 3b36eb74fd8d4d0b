using UnityEngine.SocialPlatforms;

/*!
 * \brief One row of a loaded leaderboard
 */
public class ELLERASocialScoreInfo
{
	public string displayName;
	public int rank;
	/// <summary>
	/// The score is kept as display text. Only the rank is numeric.
	/// </summary>
	public string formattedScore;
	public string playerId;
	public IUserProfile socialProfile;
}
