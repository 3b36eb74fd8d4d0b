/*
 * Glides this object's local position from one pose to another over half a second, with each pose
 * chosen by a state type, and then raises OnAnimEvent. Awake records the rest position that every
 * pose is measured from, so AnimateFromAndTo relies on Awake having run.
 */
using System.Collections;
using UnityEngine;

/*!
 * \brief Moves the 3D camera (named and tagged MainCamera3D) between a pose for each state
 */
public class MainCamera3DAnimationScript : MonoBehaviour
{
	protected const float _ANIM_TIME = 0.5f;
	protected static readonly Vector3 _MENU_OFFSET = new Vector3(0f, 0.5f, 0f);

	public delegate void AnimEventHandler();
	public AnimEventHandler OnAnimEvent;

	protected Vector3 _startLocalPosition;

	private void Awake()
	{
		_startLocalPosition = transform.localPosition;
	}

	public void AnimateFromAndTo(System.Type fromState, System.Type toState)
	{
		// Ends any glide still running, so two coroutines never write the position, and the
		// interrupted glide never raises OnAnimEvent.
		StopAllCoroutines();
		transform.localPosition = GetPositionForState(fromState);
		StartCoroutine(AnimateTo(GetPositionForState(toState)));
	}

	protected Vector3 GetPositionForState(System.Type state)
	{
		return state == typeof(InGameState) ? _startLocalPosition : _startLocalPosition + _MENU_OFFSET;
	}

	protected IEnumerator AnimateTo(Vector3 toPosition)
	{
		Vector3 fromPosition = transform.localPosition;
		// Timed on real time rather than game time, so the glide still plays while the time scale
		// is 0.
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - startTime < _ANIM_TIME)
		{
			transform.localPosition = Vector3.Lerp(fromPosition, toPosition, (Time.realtimeSinceStartup - startTime) / _ANIM_TIME);
			yield return null;
		}
		transform.localPosition = toPosition;

		if (OnAnimEvent != null)
		{
			OnAnimEvent();
		}
	}
}
