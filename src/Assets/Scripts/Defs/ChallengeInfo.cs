using UnityEngine;

/// <summary>
/// This file holds all the information that a class ChallengeDefs.cs will return
/// </summary>
public class ChallengeInfo : System.EventArgs
{
	/// <summary>
	/// This holds the number designation of this challenge
	/// </summary>
	public int Number;
	
	/// <summary>
	/// This holds the challenge type
	/// </summary>
	public ChallengeDefs.eChallengeType Type;

	/// <summary>
	/// This flag determines if all challenge goals must be made in a single game session
	/// </summary>
	public bool IsSingleSession;
	
	/// <summary>
	/// This holds the description of the challenge
	/// </summary>
	public string Description;
	
	/// <summary>
	/// This holds the target end points for this challenge
	/// </summary>
	public float TargetValue1;
	public float TargetValue2;
	
	/// <summary>
	/// Copies each argument into its field with no checks, so a null description, negative number
	/// or any pair of target values is kept exactly as passed.
	/// </summary>
	public ChallengeInfo(int number, ChallengeDefs.eChallengeType type, bool isSingleSession, string description, float targetValue1, float targetValue2)
	{
		Number = number;
		Type = type;
		IsSingleSession = isSingleSession;
		Description = description;
		TargetValue1 = targetValue1;
		TargetValue2 = targetValue2;
	}
}
