/*
 * Bundles a special's type, its start position and the Instantly flag into one EventArgs.
 */
using System;
using UnityEngine;

public class SpecialEventArgs : EventArgs
{
	public GameDefs.eSpecialType SpecialType;
	public Vector3 StartPosition;
	public bool Instantly;

	public SpecialEventArgs(GameDefs.eSpecialType specialType, Vector3 startPosition, bool instantly)
	{
		SpecialType = specialType;
		StartPosition = startPosition;
		Instantly = instantly;
	}
}
