// Stand-in for UnityEngine.Social (Game Center / Play Games): a local player, scores and achievements kept in memory, answers on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		string leaderboardID { get; }
		long value { get; }
		string userID { get; }
		string formattedValue { get; }
		int rank { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ILocalUser localUser
		{
			get { return SocialStandIn.LocalUser; }
		}

		// Answers true and keeps the score (the player's best per board) when the local user is signed in.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = SocialStandIn.LocalUser.authenticated;
			if(ok)
			{
				SocialStandIn.AddScore(board, SocialStandIn.LocalUser.id, SocialStandIn.LocalUser.userName, score);
			}
			SocialStandIn.Answer(callback, ok);
		}

		// Answers the board's scores, best first (an empty array when not signed in).
		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			IScore[] scores = SocialStandIn.LocalUser.authenticated ? SocialStandIn.GetScores(board) : new IScore[0];
			Engine.NextFrame(() =>
			{
				if(callback != null)
				{
					callback(scores);
				}
			});
		}

		// Answers the profiles of the known users among userIDs.
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			List<IUserProfile> users = new List<IUserProfile>();
			foreach(string userID in userIDs)
			{
				IUserProfile user = SocialStandIn.GetUser(userID);
				if(user != null)
				{
					users.Add(user);
				}
			}
			Engine.NextFrame(() =>
			{
				if(callback != null)
				{
					callback(users.ToArray());
				}
			});
		}

		// Answers true and keeps the progress (the highest reported) when the local user is signed in.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = SocialStandIn.LocalUser.authenticated;
			if(ok)
			{
				double old;
				if(!SocialStandIn.Achievements.TryGetValue(achievementID, out old) || progress > old)
				{
					SocialStandIn.Achievements[achievementID] = progress;
				}
			}
			SocialStandIn.Answer(callback, ok);
		}

		// Shows (prints) each board: rank, name, score.
		public static void ShowLeaderboardUI()
		{
			SocialStandIn.LeaderboardUIShown++;
			Debug.Log("Social: leaderboard" + (SocialStandIn.Boards.Count == 0 ? ": no scores" : ""));
			foreach(string board in SocialStandIn.Boards)
			{
				foreach(IScore score in SocialStandIn.GetScores(board))
				{
					Debug.Log("  " + board + " #" + score.rank + " " + SocialStandIn.GetUser(score.userID).userName + " " + score.formattedValue);
				}
			}
		}

		// Shows (prints) each achievement with its progress.
		public static void ShowAchievementsUI()
		{
			SocialStandIn.AchievementsUIShown++;
			Debug.Log("Social: achievements" + (SocialStandIn.Achievements.Count == 0 ? ": none reported" : ""));
			foreach(KeyValuePair<string, double> achievement in SocialStandIn.Achievements)
			{
				Debug.Log("  " + achievement.Key + " " + achievement.Value + "%");
			}
		}
	}

	// The stand-in's state and test hooks (not Unity's API).
	public static class SocialStandIn
	{
		public const string LocalUserId = "local_player";
		public const string LocalUserName = "Player";

		private class UserProfile : IUserProfile
		{
			public string userName { get; set; }
			public string id { get; set; }
			readonly Texture2D _image = new Texture2D(1, 1);
			public Texture2D image { get { return _image; } }
		}

		private class LocalPlayer : UserProfile, ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				Engine.NextFrame(() =>
				{
					authenticated = true;
					if(callback != null)
					{
						callback(true);
					}
				});
			}
		}

		private class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
			public string userID { get; set; }
			public string formattedValue { get { return value.ToString(); } }
			public int rank { get; set; }
		}

		private static LocalPlayer _localUser = NewLocalUser();
		private static Dictionary<string, UserProfile> _users = new Dictionary<string, UserProfile>();
		private static Dictionary<string, List<Score>> _boards = new Dictionary<string, List<Score>>();

		// Achievement id -> progress (percent) reported.
		public static Dictionary<string, double> Achievements = new Dictionary<string, double>();
		// How many times the native leaderboard / achievements overlays were shown.
		public static int LeaderboardUIShown;
		public static int AchievementsUIShown;

		internal static ILocalUser LocalUser
		{
			get { return _localUser; }
		}

		internal static ICollection<string> Boards
		{
			get { return _boards.Keys; }
		}

		// Test hook: a player's score on a board (each player keeps their best).
		public static void AddScore(string board, string userId, string userName, long value)
		{
			UserProfile user;
			if(!_users.TryGetValue(userId, out user))
			{
				user = new UserProfile();
				user.id = userId;
				_users[userId] = user;
			}
			user.userName = userName;

			List<Score> scores;
			if(!_boards.TryGetValue(board, out scores))
			{
				scores = new List<Score>();
				_boards[board] = scores;
			}
			Score score = scores.Find(s => s.userID == userId);
			if(score == null)
			{
				score = new Score();
				score.leaderboardID = board;
				score.userID = userId;
				score.value = value;
				scores.Add(score);
			}
			else if(value > score.value)
			{
				score.value = value;
			}
		}

		// The board's scores, best first, ranked from 1.
		public static IScore[] GetScores(string board)
		{
			List<Score> scores;
			if(!_boards.TryGetValue(board, out scores))
			{
				return new IScore[0];
			}
			List<Score> ordered = scores.OrderByDescending(s => s.value).ToList();
			IScore[] result = new IScore[ordered.Count];
			for(int i = 0; i < ordered.Count; i++)
			{
				Score score = new Score();
				score.leaderboardID = board;
				score.userID = ordered[i].userID;
				score.value = ordered[i].value;
				score.rank = i + 1;
				result[i] = score;
			}
			return result;
		}

		// The profile of a known user (the local user or one added with AddScore), else null.
		public static IUserProfile GetUser(string userId)
		{
			if(userId == _localUser.id)
			{
				return _localUser;
			}
			UserProfile user;
			_users.TryGetValue(userId, out user);
			return user;
		}

		public static void Reset()
		{
			_localUser = NewLocalUser();
			_users.Clear();
			_boards.Clear();
			Achievements.Clear();
			LeaderboardUIShown = 0;
			AchievementsUIShown = 0;
		}

		internal static void Answer(Action<bool> callback, bool ok)
		{
			Engine.NextFrame(() =>
			{
				if(callback != null)
				{
					callback(ok);
				}
			});
		}

		private static LocalPlayer NewLocalUser()
		{
			LocalPlayer user = new LocalPlayer();
			user.id = LocalUserId;
			user.userName = LocalUserName;
			return user;
		}
	}
}
