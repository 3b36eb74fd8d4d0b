using UnityEngine;
using Managers;

public class EnergyDefs : ScriptableObject
{
	public const int kStartingEnergy = 3;
	/// <summary>
	/// Limits only regeneration; AddEnergy does not clamp, so the count can go above this.
	/// </summary>
	public const int kEnergyRegenerationCap = 5;

	/// <summary>
	/// Evaluates to 0*3600 + 8*60 + 0 = 480 seconds; a const may use the consts declared below it.
	/// </summary>
	public const float kTimeBetweenRegenerationInSeconds = kRegenerationHours*3600 + kRegenerationMinutes*60 + kRegenerationSeconds;
	public const int kRegenerationSeconds = 0;
	public const int kRegenerationMinutes = 8;
	public const int kRegenerationHours = 0;


	public static void OnAppOpen()
	{
		if (!AppDefs.kEnergyMechanicEnabled)
		{
			return;
		}

		// if not already set, set it to now offset by kRegenerationSeconds,
		// otherwise time comparisons will be comparing Time to -1, and break.
		if (ApplicationManager.SavedData.AppLastEnergyRegenTimeInSeconds < 0.0) 
		{
			ResetRegenerationTimeStampToNowWithOffset(kRegenerationSeconds);
		}

		// check for regeneration
		CheckForEnergyRegeneration();
	}

	public static void AddEnergy(int incrementAmount) 
	{
		if (!AppDefs.kEnergyMechanicEnabled)
		{
			return;
		}

		ApplicationManager.SavedData.CurrentEnergyCount += incrementAmount;
		
		// also save data.
		ApplicationManager.SavedData.SaveData();
	}

	public static void RemoveEnergy(int removeAmount)
	{
		if (!AppDefs.kEnergyMechanicEnabled)
		{
			return;
		}
		
		// get our starting value
		int previousValue = ApplicationManager.SavedData.CurrentEnergyCount;
		
		// only take as much as we have
		int takeValue = Mathf.Min(previousValue, removeAmount);
		
		// subtract that amount
		ApplicationManager.SavedData.CurrentEnergyCount -= takeValue;
		
		// if we went from full to not-full, set the regeneration start time to the current time
		if (previousValue >= kEnergyRegenerationCap && ApplicationManager.SavedData.CurrentEnergyCount < kEnergyRegenerationCap)
		{
			// While full, CheckForEnergyRegeneration returns before touching the timestamp, so it
			// would be stale here and grant energy at once unless restarted.
			ResetRegenerationTimeStampToNowWithOffset(kRegenerationSeconds); //0 being your offset in seconds
		}
		
		// also save data.
		ApplicationManager.SavedData.SaveData();
	}
	
	/// <summary>
	/// Example: 1000 seconds elapsed gives 2 intervals, and the 40 seconds left over are carried
	/// into the new start time.
	/// </summary>
	public static void CheckForEnergyRegeneration()
	{
		if (!AppDefs.kEnergyMechanicEnabled)
		{
			return;
		}

		int currentEnergy = ApplicationManager.SavedData.CurrentEnergyCount;
		
		// if we're already full just return
		if (currentEnergy >= kEnergyRegenerationCap)
		{
			return;
		}

		// get when we last set our start time
		double regenStartTimeInSeconds = ApplicationManager.SavedData.AppLastEnergyRegenTimeInSeconds;

		// get our time now
		double timeNow = TimeDefs.GetTimeSpanSinceStartOfTimeToNow().TotalSeconds;
		
		// difference in seconds
		double timeDeltaInSeconds = timeNow - regenStartTimeInSeconds;
		
		// 'minutes' since last regen
		int nextEnergyRegenCount = Mathf.FloorToInt((float)timeDeltaInSeconds/kTimeBetweenRegenerationInSeconds);
		
		//if at least one regeneration point...
		if (nextEnergyRegenCount > 0)
		{
			// take the lesser of the next value or the amount necessary to get to the cap
			int convertToEnergyCount = Mathf.Min((kEnergyRegenerationCap-currentEnergy), nextEnergyRegenCount);
			
			// add the new energy!
			AddEnergy(convertToEnergyCount);
			
			// keep the leftover time towards the next regeneration
			int offset = Mathf.FloorToInt((float)timeDeltaInSeconds -  nextEnergyRegenCount * kTimeBetweenRegenerationInSeconds);
			
			// set the new 'zero'
			ResetRegenerationTimeStampToNowWithOffset(offset);
		}
	}
	
	// sets the time to "minutes ago" + the offset 
	// an offset of 0 makes the regen happen at "minutes"
	// an offset of -5 makes the regen happen 5 seconds early
	protected static void ResetRegenerationTimeStampToNowWithOffset(int offsetInSeconds)
	{
		// Stores now minus the offset, so a positive offset moves the start back and the next
		// regeneration comes sooner: an offset of 100 leaves 380 seconds to wait.
		ApplicationManager.SavedData.AppLastEnergyRegenTimeInSeconds = TimeDefs.GetTimeSpanSinceStartOfTimeToNow().TotalSeconds - offsetInSeconds;
		
		// we need to save it so it gets persisted
		ApplicationManager.SavedData.SaveData();
	}

	public static double GetSecondsUntilNextEnergyRegeneration()
	{
		// get when we last set our start time
		double regenStartTimeInSeconds = ApplicationManager.SavedData.AppLastEnergyRegenTimeInSeconds;
		
		// get our time now
		double timeNow = TimeDefs.GetTimeSpanSinceStartOfTimeToNow().TotalSeconds;

		double timeDeltaInSeconds = timeNow - regenStartTimeInSeconds;
		// Goes negative once an interval is overdue or while energy is full; it is not clamped.
		double secondsUntilNextRegen = kTimeBetweenRegenerationInSeconds - timeDeltaInSeconds;

		return secondsUntilNextRegen;
	}
}
