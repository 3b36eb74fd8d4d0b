/*
 * Base for state components: activating or deactivating only raises the matching completion event,
 * so an override that skips the base call raises none.
 */
using UnityEngine;

public abstract class BaseStateClass : MonoBehaviour
{
	public OnActivatedEventHandler OnActivateCompleteEvent;
	public OnActivatedEventHandler OnDeactivateCompleteEvent;

	public virtual void OnActivate()
	{
		// With no subscriber, activation finishes without notifying anyone.
		if (OnActivateCompleteEvent != null)
			OnActivateCompleteEvent();
	}

	public virtual void OnDeactivate(System.Type nextTypeVal)
	{
		if (OnDeactivateCompleteEvent != null)
			OnDeactivateCompleteEvent();
	}

	//Shared by derived classes

	public delegate void OnActivatedEventHandler();
}
