/*
 * Carries one touch's id and screen position to touch event handlers.
 */
using System;
using UnityEngine;

public class TouchEventArgs : EventArgs
{
	public int touchId;
	public Vector2 touchPosition;

	public TouchEventArgs(int touchId, Vector2 touchPosition)
	{
		this.touchId = touchId;
		this.touchPosition = touchPosition;
	}
}
