/*
 * Turns raw touches into per-frame gesture values that other scripts poll through the getters.
 * Update tracks presses, then detects pinches, then handles tap and one-finger drag only when no
 * pinch is active, and finally decays drag and zoom toward zero. Zoom comes from the change in
 * distance between two fingers, drag from one finger's movement, and a tap from one finger lifting
 * near where it began. The fingers dictionary separately records each finger's down, held and up
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidTouch : MonoBehaviour
{	
	//ZOOM
	private float zoom = 0;
	/// <summary>
	/// Pixel distance between the two touches at the last pinch frame; each move compares against
	/// it and then replaces it.
	/// </summary>
	private float pinchPrevDistance;
	private bool isPinch = false;

	//DRAG
	private Vector2 drag = new Vector2(0.0f, 0.0f);
	public float dragGravity = 2.0f;
	public float dragSensitivity = 3.0f;

	//ZOOM
	public float zoomGravity = 1.0f;
	public float zoomSensitivity = 3.0f;

	//TAPPING
	private bool isTapped = false;
	public float maxDragForTap = 10;
	private bool isDown = false;
	private bool isUp = false;
	private bool isHeld = false;
	private Vector2 position;

	/* Tap Specific */
	private bool isTapping = false;
	private int tapId;
	private Vector2 tapStart;
	private Vector2 tapPosition;

	//PRESSING
	public Dictionary<int, Finger> fingers;
	public int lastFinger;

	/* Used for tracking all fingers pressing the screen */
	public struct Finger
	{
		public string state;
		public Vector3 position;
		public bool fresh;

		public Finger(string st, Vector3 pos, bool is_fresh)
		{
			state = st;
			position = pos;
			fresh = is_fresh;
		}
	}
	
	void Start()
	{	
		fingers = new Dictionary<int, Finger>();
	}
	
	void Update()
	{
		//PRESSING
		HandlePress();
		
		//ZOOMING
		HandleZoom();

		if(!isPinch)
		{
			//TAPPING
			HandleTap();

			//DRAGGING
			HandleDrag();
		}
		//NOT DRAGGING
		MoveToZero();
	}

	//PRESSING
	void HandlePress()
	{
		Touch[] touches = Input.touches;
		
		if(touches.Length > 0)
		{ 
			//Change the touch state
			for(int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				
				if(touch.phase == TouchPhase.Began)
				{ 
					fingers[touch.fingerId] = new Finger("down", touch.position, true);
					lastFinger = touch.fingerId;
				}
				else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					// A release for a finger never recorded as down is ignored, so no lone up
					// entry is created.
					if(fingers.ContainsKey(touch.fingerId))
					{ 
						fingers[touch.fingerId] = new Finger("up", touch.position, true);
					}
				}
				else if(touch.phase == TouchPhase.Moved)
				{
				}
			}
		}
		
		if(touches.Length == 1)
		{
			lastFinger = touches[0].fingerId;
		}
		
		UpdateOldPresses();
	}
	
	/// <summary>
	/// Builds a new dictionary instead of editing the one being iterated. For one finger: Began in
	/// frame N stores down/fresh, and this pass clears fresh; in frame N+1 the old down entry
	/// becomes held; Ended in frame M stores up/fresh, kept through frame M; in frame M+1 the old
	/// up entry is not copied, so the finger is gone.
	/// </summary>
	void UpdateOldPresses()
	{
		Dictionary<int, Finger> updatedFingers = new Dictionary<int, Finger>();
		
		foreach(KeyValuePair<int, Finger> kv in fingers)
		{
			if(!kv.Value.fresh) // Finger is old
			{
				if(kv.Value.state != "up") // Finger is old but not released
				{
					updatedFingers.Add(kv.Key, fingers[kv.Key]);
				}
				
				if(kv.Value.state.Equals("down"))//Finger is old but was pressed so it goes from down to held
				{
					Finger updatedFinger = kv.Value;
					updatedFinger.state = "held";
					updatedFingers[kv.Key] = updatedFinger;
				}
			}
			else // Finger is new
			{
				Finger updatedFinger = kv.Value;
				updatedFinger.fresh = false;
				updatedFingers[kv.Key] = updatedFinger;
			}
		}
		
		fingers = updatedFingers;
	}

	/* Checks if the screen is being pressed by a specific finger */
	public bool HasFinger(int key)
	{
		return fingers.ContainsKey(key);
	}

	/* Checks if the screen is being pressed */
	public bool HasPress()
	{
		return fingers.Count > 0;
	}
	
	//ZOOM
	void HandleZoom()
	{
		if(Input.touches.Length == 2)
		{ 
			//If pinch starts
			if((Input.touches[0].phase == TouchPhase.Began || Input.touches[1].phase == TouchPhase.Began))
			{ 
				Vector2 touchZeroPrevPos = Input.touches[0].position;
				Vector2 touchOnePrevPos = Input.touches[1].position;
				
				pinchPrevDistance = Vector2.Distance(touchZeroPrevPos, touchOnePrevPos);
				isPinch = true;
			}
			//Pinch does not start
			else if((Input.touches[0].phase == TouchPhase.Moved && isPinch) || (Input.touches[1].phase == TouchPhase.Moved && isPinch)) 
			{ 
				Vector2 touchZeroCurPos = Input.touches[0].position;
				Vector2 touchOneCurPos = Input.touches[1].position;
				
				float curDistance = Vector2.Distance(touchZeroCurPos, touchOneCurPos);
				float delta = curDistance - pinchPrevDistance;
				
				// The distance change is negated, doubled, clamped to ±100 and scaled by frame
				// time, replacing any earlier zoom. Example: fingers spreading 10 pixels at
				// deltaTime 0.02 give -20 × 0.02 = -0.4, which AndroidLook adds to the camera
				// height.
				zoom = Mathf.Clamp(-delta * 2f, -100f, 100f) * Time.deltaTime;
				
				pinchPrevDistance = curDistance;
			}
		}
		
		// The pinch ends when fewer than two of this frame's touches stay down: a pinch finger
		// ends or is cancelled, or both lift while a third finger stays.
		int down = 0;
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				down++;
		}
		if(Input.touches.Length >= 2 && down < 2)
			isPinch = false;
	}
	
	void HandleTap()
	{
		// These one-frame flags are cleared only here, and Update skips this method during a
		// pinch, so while pinching they keep their last values.
		isTapped = false;
		isDown = false;
		isUp = false;

		if(Input.touches.Length == 1)
		{
			Touch touch = Input.touches[0];
			position = touch.position;

			if(touch.phase == TouchPhase.Began)
			{
				isTapping = true;
				tapId = touch.fingerId;
				tapStart = touch.position;
				tapPosition = touch.position;
				isDown = true;
				isHeld = true;
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				// Horizontal travel from the start is compared with maxDragForTap and vertical
				// travel with 100 pixels; exceeding either cancels the tap.
				if(Mathf.Abs(touch.position.x - tapStart.x) > maxDragForTap || Mathf.Abs (touch.position.y - tapStart.y) > 100f)
				{
					//Not a tap
					isTapping = false;
				}
			}
			else if(touch.phase == TouchPhase.Ended)
			{
				// A tap needs the finger that began it and no cancelling move; a Stationary phase
				// changes nothing, and any second touch cancels it through the else branch.
				if(isTapping && touch.fingerId == tapId)
				{
					//Do Tap Code
					isTapped = true;
				}
				tapPosition = touch.position;
				isUp = true;
				isHeld = false;
			}
		}
		else
		{
			isTapping = false;
		}
	}
	
	void HandleDrag()
	{
		if (Input.touches.Length == 1)
		{
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Moved)
			{	
				// Example: a 5-pixel move right gives -0.5, while 30 pixels gives -3, clamped to
				// -1. Drag is set only on Moved frames and otherwise decays in MoveToZero.
				drag.x = Mathf.Clamp(-touch.deltaPosition.x * 0.1f, -1, 1);
				drag.y = Mathf.Clamp(-touch.deltaPosition.y * 0.1f, -1, 1);
			}
		}
	}
	
	/// <summary>
	/// Pulls drag and zoom toward zero by their gravity per second, stopping at zero so the sign
	/// never flips; with dragGravity 2, a drag of -0.5 reaches zero after 0.25 seconds.
	/// </summary>
	void MoveToZero()
	{
		if (drag.x > 0.0f)
		{ 
			drag.x -= dragGravity * Time.deltaTime;
			if (drag.x < 0.0f)
			{
				drag.x = 0.0f;
			}
		}
		else if (drag.x < 0.0f)
		{ 
			drag.x += dragGravity * Time.deltaTime;
			if (drag.x > 0.0f)
			{
				drag.x = 0.0f;
			}
		}
		
		if (drag.y > 0.0f) 
		{ 
			drag.y -= dragGravity * Time.deltaTime;
			if (drag.y < 0.0f)
			{
				drag.y = 0.0f;
			}
		}
		else if (drag.y < 0.0f)
		{ 
			drag.y += dragGravity * Time.deltaTime;
			if (drag.y > 0.0f)
			{
				drag.y = 0.0f;
			}
		}
		
		if (zoom > 0.0f)
		{
			zoom -= zoomGravity * Time.deltaTime;
			if (zoom < 0.0f)
			{
				zoom = 0.0f;
			}
		}
		else if (zoom < 0.0f)
		{
			zoom += zoomGravity * Time.deltaTime;
			if (zoom > 0.0f)
			{
				zoom = 0.0f;
			}
		}
	}
	
	public Vector2 GetDrag()
	{
		return drag;
	}
	
	public float GetZoom()
	{
		return zoom;
	}
	
	public bool IsZooming()
	{
		return isPinch;
	}
	
	public bool IsTapped()
	{
		return isTapped;
	}
	
	public bool IsUp()
	{
		return isUp;
	}
	
	public bool IsDown()
	{
		return isDown;
	}
	
	public bool IsHeld()
	{
		return isHeld;
	}
	
	public Vector2 GetTapPosition()
	{
		return tapPosition;
	}

	public Vector2 GetPosition()
	{
		return position;
	}
}
