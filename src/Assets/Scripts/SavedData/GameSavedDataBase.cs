/*
 * Keeps game progress in Unity's PlayerPrefs and gives subclasses typed getters and setters for
 * its keys, with arrays stored as comma-joined strings. LoadData first fills defaults through the
 * overridable LoadDefaultData, then overwrites the two save-version numbers with any stored
 * values. SaveData writes them back and flushes PlayerPrefs to disk. ResetData wipes every
 * PlayerPrefs key, not only this class's, and then saves fresh defaults.
 */
using System;
using UnityEngine;

/*!
 * \brief Saved data on PlayerPrefs: the save version numbers and typed access to the keys
 */
public abstract class GameSavedDataBase
{
	protected const int kCurrentSaveDataVersionNumber = 2;

	private const string saveDataVersionNumberKey			= "saveDataVersionNumberKey";
	private const string saveDataOriginalVersionNumberKey	= "saveDataOriginalVersionNumberKey";

	protected int saveDataVersionNumber;
	protected int saveDataOriginalVersionNumber;

	protected virtual void LoadDefaultData()
	{
		saveDataVersionNumber = kCurrentSaveDataVersionNumber;
		saveDataOriginalVersionNumber = kCurrentSaveDataVersionNumber;
	}

	public virtual void LoadData()
	{
		LoadDefaultData();

		if (CheckIfKeyExistsInSaveData(saveDataVersionNumberKey))
		{
			// Mathf.Max raises any stored value below 1 to 1, so a stored 0 or -3 loads as 1.
			saveDataVersionNumber = Mathf.Max(1, GetInt(saveDataVersionNumberKey));
		}
		if (CheckIfKeyExistsInSaveData(saveDataOriginalVersionNumberKey))
		{
			saveDataOriginalVersionNumber = Mathf.Max(1, GetInt(saveDataOriginalVersionNumberKey));
		}
	}

	public virtual void SaveData()
	{
		SetInt(saveDataVersionNumberKey, saveDataVersionNumber);
		SetInt(saveDataOriginalVersionNumberKey, saveDataOriginalVersionNumber);
		PlayerPrefs.Save();
	}

	public void ResetData()
	{
		PlayerPrefs.DeleteAll();
		// Defaults must be reloaded before SaveData, since the fields still hold the old version
		// numbers and SaveData would write them back.
		LoadDefaultData();
		SaveData();
	}

	protected bool CheckIfKeyExistsInSaveData(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	/// <summary>
	/// Booleans are stored as the ints 1 and 0, and any nonzero stored int reads as true.
	/// </summary>
	protected bool GetBool(string key) { return PlayerPrefs.GetInt(key) != 0; }
	protected int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	protected float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
	protected string GetString(string key) { return PlayerPrefs.GetString(key); }

	protected void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	protected void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	protected void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
	protected void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

	protected bool[] GetBoolArray(string key)
	{
		return Array.ConvertAll(GetIntArray(key), value => value != 0);
	}

	protected int[] GetIntArray(string key)
	{
		string saved = PlayerPrefs.GetString(key);
		// A missing key reads as an empty string, which int.Parse would reject, so it gives an
		// empty array; an array {3, 0, 7} is stored as "3,0,7".
		if (saved.Length == 0) return new int[0];
		return Array.ConvertAll(saved.Split(','), int.Parse);
	}

	protected void SetBoolArray(string key, bool[] values)
	{
		SetIntArray(key, Array.ConvertAll(values, value => value ? 1 : 0));
	}

	protected void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}
