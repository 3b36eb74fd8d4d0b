/*
 * Carries a swipe's touch id with its start and end screen positions.
 */
using System;
using UnityEngine;

public class SwipeEventArgs : EventArgs
{
	public int TouchId;
	public Vector2 StartPos;
	public Vector2 EndPos;

	public SwipeEventArgs(int touchId, Vector2 startPos, Vector2 endPos)
	{
		TouchId = touchId;
		StartPos = startPos;
		EndPos = endPos;
	}
}
