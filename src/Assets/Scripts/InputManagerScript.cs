using UnityEngine;

/// <summary>
/// Turns touches, or the left mouse button on desktop, into touch and swipe events. Per-finger
/// swipe state is indexed by fingerId, so only ids below _NUM_TOUCHES_ALLOWED are tracked.
/// </summary>
public class InputManagerScript : MonoBehaviour
{
	protected static int _NUM_TOUCHES_ALLOWED = 10;
	protected Vector2[] _swipeStartPositions;
	protected bool[] minSwipeDispatched;

	[HideInInspector]
	public float MinSwipeDistance = 30f;

	public delegate void TouchEventHandler(TouchEventArgs eventArgs);
	public delegate void SwipeEventHandler(SwipeEventArgs eventArgs);

	public event TouchEventHandler OnTouchBegan;
	public event TouchEventHandler OnTouchMoved;
	public event TouchEventHandler OnTouchEnded;
	public event SwipeEventHandler OnMinSwipe;
	public event SwipeEventHandler OnCompleteSwipe;

	private void Awake()
	{
		_swipeStartPositions = new Vector2[_NUM_TOUCHES_ALLOWED];
		minSwipeDispatched = new bool[_NUM_TOUCHES_ALLOWED];
	}

	// Update is called once per frame
	private void Update()
	{
		UpdateInput();
	}

	private void UpdateInput()
	{
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			CheckMouseInput();
		}
		else
		{
			CheckTouches();
		}
	}

	public void CheckTouches()
	{
		//Check for multi touch
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				TouchBegan(touch.fingerId, touch.position);
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				TouchMoved(touch.fingerId, touch.position);
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				TouchEnded(touch.fingerId, touch.position);
			}
		}

	}

	/// <summary>
	/// Checks to see if a touch should be dispatched as a mouse click for desktop testing
	/// </summary>
	public void CheckMouseInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			TouchBegan(0, Input.mousePosition);
		}
		// GetMouseButton is also true on the press frame, so a click fires Began and then Moved at
		// the same position in one frame.
		if (Input.GetMouseButton(0))
		{
			TouchMoved(0, Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0))
		{
			TouchEnded(0, Input.mousePosition);
		}
	}

	private void TouchBegan(int touchId, Vector2 position)
	{
		// fingerId is used as an array index, so higher ids get no Began or Moved events.
		if (touchId >= _NUM_TOUCHES_ALLOWED)
			return;

		if (OnTouchBegan != null)
		{
			OnTouchBegan(new TouchEventArgs(touchId, position));
		}

		//Take note of the position for potential CompleteSwipe or MinSwipe events
		if (OnMinSwipe != null || OnCompleteSwipe != null)
		{
			// The start is recorded only if a swipe listener exists when the touch begins.
			_swipeStartPositions[touchId] = position;
			minSwipeDispatched[touchId] = false;
		}
	}

	private void TouchMoved(int touchId, Vector2 position)
	{
		if (touchId >= _NUM_TOUCHES_ALLOWED)
			return;

		if (OnTouchMoved != null)
		{
			OnTouchMoved(new TouchEventArgs(touchId, position));
		}

		//Continually test to see if the MinSwipeDistance has been exceeded and dispatch the event
		if (OnMinSwipe != null && !minSwipeDispatched[touchId])
		{
			var magnitude = (_swipeStartPositions[touchId]-position).magnitude;
			if(magnitude >= MinSwipeDistance)
			{
				OnMinSwipe(new SwipeEventArgs(touchId, _swipeStartPositions[touchId], position));
				// MinSwipe fires at most once per touch. TouchBegan clears the flag for the next
				// touch.
				minSwipeDispatched[touchId] = true;
			}
		}
	}

	private void TouchEnded(int touchId, Vector2 position)
	{
		// This fires before the id check, so ids at or above the limit still get an Ended event
		// without a matching Began.
		if (OnTouchEnded != null)
		{
			OnTouchEnded(new TouchEventArgs(touchId, position));
		}

		if (touchId >= _NUM_TOUCHES_ALLOWED)
			return;

		//Check to see if this was a complete swipe and send that event if so
		if (OnCompleteSwipe != null)
		{
			var magnitude = (_swipeStartPositions[touchId]-position).magnitude;
			// Only the straight start-to-end distance counts. With the default of 30, a 40 px drag
			// that returns to 10 px from its start sends no complete swipe.
			if(magnitude >= MinSwipeDistance)
			{
				OnCompleteSwipe(new SwipeEventArgs(touchId, _swipeStartPositions[touchId], position));
			}
		}
	}
}
