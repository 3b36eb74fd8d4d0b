/*
 * Rotates this object while a single touch drags, if that touch began inside TouchArea. Each
 * frame's drag becomes an angle and a distance, which are applied as an Euler rotation. After each
 * application the distance shrinks by a tenth, so the turning eases out once the finger stops
 * moving. Before the area test, touch positions are scaled to a 480-pixel screen height, and an
 * empty Rect accepts any touch.
 */
using UnityEngine;

public class RotateObjectToTouchScript : MonoBehaviour
	{

		public bool IsRotationEnabled;
		public Rect TouchArea;
		
		private Vector3 lastTouchPos1;
		private Vector3 currentTouchPos1;
		
		private float distance;
		private float angle;
		
		private bool isInitialTouchInTouchArea;
		
		
		void Start()
		{
			lastTouchPos1 = Vector3.zero;
			currentTouchPos1 = Vector3.zero;
			
			isInitialTouchInTouchArea = false;
		}
		
		void Update()
		{
			if(!IsRotationEnabled)
				return;
			
			
			if(GetTouchCount() == 1)
			{
				if(GetTouchPhase(0) == TouchPhase.Began)
				{
					lastTouchPos1 = GetTouchPos(0);
					currentTouchPos1 = GetTouchPos(0);
					
					// Example: on a 960-pixel-high screen, a touch at (200, 400) is tested as
					// (100, 200).
					if(TouchArea.Contains(currentTouchPos1 * (480f / Screen.height))  || TouchArea == new Rect())
					{
						isInitialTouchInTouchArea = true;
					}
				}
				else if(GetTouchPhase(0) == TouchPhase.Ended)
				{
					lastTouchPos1 = GetTouchPos(0);
					currentTouchPos1 = GetTouchPos(0);
					
					isInitialTouchInTouchArea = false;
				}
				else if(GetTouchPhase(0) == TouchPhase.Moved)
				{
					currentTouchPos1 = GetTouchPos(0);
					
					float lastX = lastTouchPos1.x;
					float currentX = currentTouchPos1.x;
					
					float lastY = lastTouchPos1.y;
					float currentY = currentTouchPos1.y;
					
					angle = Mathf.Atan2(currentY - lastY, currentX - lastX);
					distance = 
						Mathf.Sqrt((lastX - currentX) * (lastX - currentX) + (lastY - currentY) * (lastY - currentY));
					
					// Scales the drag length before it is used as degrees; e.g. a 20-pixel drag
					// gives 15.
					distance *= 0.75f;
					
					lastTouchPos1 =  GetTouchPos(0);
				}
			}
			else
			{
				// With zero touches or several touches, the rotation stops being applied.
				lastTouchPos1 = GetTouchPos(0);
				
				isInitialTouchInTouchArea = false;
			}
			
			
			if(!isInitialTouchInTouchArea)
				return;
			
			// A horizontal drag turns the object about y and a vertical drag turns it about x;
			// e.g. a pure right drag (angle 0) of 10 gives y -10 and x 0.
			float y2 = -distance * Mathf.Cos(angle);
			float x2 = distance * Mathf.Sin(angle);
			
			gameObject.transform.rotation = Quaternion.Euler(x2, y2, 0) * gameObject.transform.rotation;
			
			distance *= 0.9f;
		}
		
		private int GetTouchCount()
		{
			int count = 0;
			
			count = Input.touches.Length;
			
			return count;
		}
		
		Vector3 GetTouchPos(int touchNum)
		{
			
			if(GetTouchCount() <= touchNum)
				return Vector3.zero;
			
			return Input.touches[touchNum].position;
		}
		
		TouchPhase GetTouchPhase(int touchNum)
		{	
			TouchPhase phase = TouchPhase.Stationary;
			
			if(GetTouchCount() <= touchNum)
				return phase;
			
			if(Input.touches.Length > 0)
			{
				switch(Input.touches[touchNum].phase)
				{
				case TouchPhase.Began:
					phase = TouchPhase.Began;
					break;
				case TouchPhase.Moved:
					phase = TouchPhase.Moved;
					break;
				case TouchPhase.Ended:
					phase = TouchPhase.Ended;
					break;
				}
			}
			
			return phase;
		}
	}
