using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Managers
{
	/*!
	 * \brief Signs the local player in to the platform's social service, submits and loads leaderboard scores,
	 * reports achievement progress and shows the native leaderboard and achievement overlays
	 */
	public class SocialManager
	{
		public delegate void ScoreSubmittedHandler(string leaderboardId);
		public delegate void ScoreLoadedHandler(List<ELLERASocialScoreInfo> scores);

		public event ScoreSubmittedHandler ScoreSubmittedSuccessEventHandler;
		public event ScoreSubmittedHandler ScoreSubmittedFailedEventHandler;
		public event ScoreLoadedHandler ScoreLoadedSuccessEventHandler;
		public event ScoreLoadedHandler ScoreLoadedFailedEventHandler;

		/*!
		 * \brief Constructor: starts signing the local player in
		 */
		public SocialManager()
		{
			// No callback is passed, so sign-in completion is never reported here; callers poll
			// IsAuthenticated().
			Social.localUser.Authenticate(null);
		}

		public bool IsAuthenticated()
		{
			return Social.localUser.authenticated;
		}

		public string GetLocalUserID()
		{
			return Social.localUser.id;
		}

		/*!
		 * \brief Reports the score to the leaderboard; the answer comes through ScoreSubmittedSuccess/FailedEventHandler
		 */
		public void SubmitScore(int score, string leaderboardId)
		{
			Social.ReportScore(score, leaderboardId, success =>
			{
				if (success)
				{
					if (ScoreSubmittedSuccessEventHandler != null)
					{
						ScoreSubmittedSuccessEventHandler(leaderboardId);
					}
				}
				else if (ScoreSubmittedFailedEventHandler != null)
				{
					ScoreSubmittedFailedEventHandler(leaderboardId);
				}
			});
		}

		/*!
		 * \brief Loads the leaderboard's scores and the names of their players; the answer comes through
		 * ScoreLoadedSuccess/FailedEventHandler (a board that comes back empty could not be loaded)
		 */
		public void LoadScores(string leaderboardId)
		{
			Social.LoadScores(leaderboardId, scores =>
			{
				// An empty result counts as a failed load, so a board with no scores is never
				// reported as a success. The failure handler gets an empty list, never null.
				if (scores.Length == 0)
				{
					if (ScoreLoadedFailedEventHandler != null)
					{
						ScoreLoadedFailedEventHandler(new List<ELLERASocialScoreInfo>());
					}
					return;
				}

				string[] userIds = new string[scores.Length];
				for (int i = 0; i < scores.Length; i++)
				{
					userIds[i] = scores[i].userID;
				}

				// A second request turns user IDs into player names. Success is raised only from
				// inside this nested callback, after both requests have answered.
				Social.LoadUsers(userIds, users =>
				{
					Dictionary<string, IUserProfile> profiles = new Dictionary<string, IUserProfile>();
					foreach (IUserProfile user in users)
					{
						// The indexer is used rather than Add, so a duplicate user ID keeps the
						// last profile instead of throwing.
						profiles[user.id] = user;
					}

					List<ELLERASocialScoreInfo> scoreList = new List<ELLERASocialScoreInfo>();
					foreach (IScore score in scores)
					{
						IUserProfile profile;
						profiles.TryGetValue(score.userID, out profile);

						ELLERASocialScoreInfo scoreInfo = new ELLERASocialScoreInfo();
						// When no profile came back for a score, its raw user ID is shown as the
						// name, and socialProfile stays null.
						scoreInfo.displayName = profile != null ? profile.userName : score.userID;
						scoreInfo.rank = score.rank;
						scoreInfo.formattedScore = score.formattedValue;
						scoreInfo.playerId = score.userID;
						scoreInfo.socialProfile = profile;
						scoreList.Add(scoreInfo);
					}

					if (ScoreLoadedSuccessEventHandler != null)
					{
						ScoreLoadedSuccessEventHandler(scoreList);
					}
				});
			});
		}

		/*!
		 * \brief Reports the achievement's progress, in percent
		 */
		public void SubmitAchievement(string id, float percent)
		{
			// No callback is passed, so whether the progress report succeeded is never known here.
			Social.ReportProgress(id, percent, null);
		}

		public void ShowLeaderboardUIOverlay()
		{
			Social.ShowLeaderboardUI();
		}

		public void ShowAchievementUIOverlay()
		{
			Social.ShowAchievementsUI();
		}
	}
}
