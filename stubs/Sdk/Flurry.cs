// Stand-in for Flurry analytics (the studio's ELLERAFlurry wrapper): keeps and logs the events.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ELLERAFlurry
{
	public class LoggedEvent
	{
		public string Name;
		public Hashtable Params;
	}

	// Every event logged, in order (Params is null for LogEvent).
	public static List<LoggedEvent> Events = new List<LoggedEvent>();

	public static void LogEvent(string eventName)
	{
		LogEventWithParams(eventName, null);
	}

	public static void LogEventWithParams(string eventName, Hashtable parameters)
	{
		LoggedEvent loggedEvent = new LoggedEvent();
		loggedEvent.Name = eventName;
		loggedEvent.Params = parameters;
		Events.Add(loggedEvent);

		string text = "Flurry: " + eventName;
		if(parameters != null)
		{
			List<string> pairs = new List<string>();
			foreach(DictionaryEntry entry in parameters)
			{
				pairs.Add(entry.Key + "=" + entry.Value);
			}
			pairs.Sort();
			text += " (" + string.Join(", ", pairs) + ")";
		}
		Debug.Log(text);
	}

	public static void Reset()
	{
		Events.Clear();
	}
}
