using System;
using UnityEngine;

/// <summary>
/// This file schedules and removes the device's local notifications
/// </summary>
public class NotificationDefs : ScriptableObject
{
	/// <summary>
	/// Schedules the message to be shown at the date; a notification already scheduled with the same key is replaced
	/// </summary>
	public static void ScheduleLocalNotification(DateTime date, string message, string key)
	{
		// Date, message and key are passed through as given; the date gets no time zone conversion
		// here.
		LocalNotifications.Schedule(date, message, key);
	}

	/// <summary>
	/// Removes every scheduled local notification
	/// </summary>
	public static void UnscheduleAllLocalNotifications()
	{
		LocalNotifications.CancelAll();
	}
}
