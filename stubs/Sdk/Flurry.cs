// Stand-in for Flurry analytics (the studio's ELLERAFlurry wrapper): logs the events.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ELLERAFlurry
{
	public static void LogEvent(string eventName)
	{
		LogEventWithParams(eventName, null);
	}

	public static void LogEventWithParams(string eventName, Hashtable parameters)
	{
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
}
