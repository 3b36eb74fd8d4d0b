// Stand-in for the device's local notifications: records what is scheduled, nothing is delivered.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
	public class Notification
	{
		public DateTime When;
		public string Message;
		public string Key;
	}

	// The notifications scheduled now (one per key).
	public static List<Notification> Scheduled = new List<Notification>();

	public static void Schedule(DateTime when, string message, string key)
	{
		Scheduled.RemoveAll(n => n.Key == key);
		Notification notification = new Notification();
		notification.When = when;
		notification.Message = message;
		notification.Key = key;
		Scheduled.Add(notification);
		Debug.Log("LocalNotifications: scheduled " + key + " at " + when.ToString("yyyy-MM-dd HH:mm") + ": " + message);
	}

	public static void CancelAll()
	{
		Debug.Log("LocalNotifications: cancelled all " + Scheduled.Count);
		Scheduled.Clear();
	}

	public static void Reset()
	{
		Scheduled.Clear();
	}
}
