/*
 * Holds a child's trigger hit as a pair: the child's own collider and the collider it met.
 */
using System;
using UnityEngine;

public class ChildTriggerEventArgs : EventArgs
{
	public Collider ThisCollider;
	public Collider WithCollider;

	public ChildTriggerEventArgs(Collider thisCollider, Collider withCollider)
	{
		ThisCollider = thisCollider;
		WithCollider = withCollider;
	}
}
