// Stand-in for the studio's native Android alert (ELLERAAndroidAlert): records the alert, answers only when told to.
using System.Collections.Generic;
using UnityEngine;

public static class ELLERAAndroidAlert
{
	public class Alert
	{
		public string Title;
		public string Button1Title;
		public string Button2Title;
		public string CallbackObjectName;
		public string CallbackMethod;
	}

	// Every alert asked for, in order.
	public static List<Alert> Shown = new List<Alert>();
	// The alert on screen, waiting for an answer (null when none).
	public static Alert Pending;

	public static void ShowAlert(string title, string button1Title, string button2Title, string callbackObjectName, string callbackMethod)
	{
		Alert alert = new Alert();
		alert.Title = title;
		alert.Button1Title = button1Title;
		alert.Button2Title = button2Title;
		alert.CallbackObjectName = callbackObjectName;
		alert.CallbackMethod = callbackMethod;
		Shown.Add(alert);
		Pending = alert;
		Debug.Log("Alert: " + title + " [" + button1Title + "] [" + button2Title + "]");
	}

	// The user presses a button of the pending alert: "button1" or "button2".
	public static void Answer(string button)
	{
		Alert alert = Pending;
		if(alert == null)
		{
			return;
		}
		Pending = null;
		GameObject target = GameObject.Find(alert.CallbackObjectName);
		if(target != null)
		{
			target.SendMessage(alert.CallbackMethod, button);
		}
	}

	public static void Reset()
	{
		Shown.Clear();
		Pending = null;
	}
}
