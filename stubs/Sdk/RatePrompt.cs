// Stand-in for the studio's rate-the-app prompt (ELLERARatePrompt): shows once the player has enough levels, answers only when told to.
using System.Collections.Generic;
using UnityEngine;

public static class ELLERARatePrompt
{
	public class Prompt
	{
		public int LevelsComplete;
		public string Title;
		public string Message;
		public string Button1Title;
		public string Button2Title;
		public string CallbackObjectName;
		public string CallbackMethod;
	}

	// Levels the player must have completed before the prompt shows.
	public static int LevelsRequired = 3;
	// Every prompt shown (at most one until Reset).
	public static List<Prompt> Shown = new List<Prompt>();
	// The prompt on screen, waiting for an answer (null when none).
	public static Prompt Pending;

	// The device is Android: the iOS prompt never shows.
	public static bool CheckForiOSPromptBasedOnNumLevelsComplete(int levelsComplete)
	{
		return false;
	}

	// Returns true when the prompt is shown now.
	public static bool CheckForAndroidPromptBasedOnNumLevelsComplete(int levelsComplete, string title, string message,
		string button1Title, string button2Title, string callbackObjectName, string callbackMethod)
	{
		if(levelsComplete < LevelsRequired || Shown.Count > 0)
		{
			return false;
		}
		Prompt prompt = new Prompt();
		prompt.LevelsComplete = levelsComplete;
		prompt.Title = title;
		prompt.Message = message;
		prompt.Button1Title = button1Title;
		prompt.Button2Title = button2Title;
		prompt.CallbackObjectName = callbackObjectName;
		prompt.CallbackMethod = callbackMethod;
		Shown.Add(prompt);
		Pending = prompt;
		Debug.Log("Rate prompt: " + title + ": " + message + " [" + button1Title + "] [" + button2Title + "]");
		return true;
	}

	// The user presses a button of the pending prompt: "button1" (rate) or "button2" (no).
	public static void Answer(string button)
	{
		Prompt prompt = Pending;
		if(prompt == null)
		{
			return;
		}
		Pending = null;
		GameObject target = GameObject.Find(prompt.CallbackObjectName);
		if(target != null)
		{
			target.SendMessage(prompt.CallbackMethod, button);
		}
	}

	public static void Reset()
	{
		LevelsRequired = 3;
		Shown.Clear();
		Pending = null;
	}
}
