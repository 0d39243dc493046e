using UnityEngine;

/// <summary>
/// Touch joystick drawn by a GUITexture. The position field holds the knob offset divided by
/// radius, so each axis stays within [-1, 1].
/// </summary>
[RequireComponent(typeof(GUITexture))]
public class BPJoystick : MonoBehaviour
{
	public Vector2 position = Vector2.zero;	// [-1, 1] in x,y
	
	/// <summary>
	/// Filled once, on the first Update of any instance, and shared by every joystick so one can
	/// make the others drop a finger.
	/// </summary>
	private static BPJoystick[] joysticks;					// A static collection of all joysticks
	private static bool enumeratedJoysticks = false;
	private static float tapTimeDelta  = 0.3f;				// Time allowed between taps
	
	private Vector2 tempPosVec;
	private int tapCount;											
	private int lastFingerId = -1;							// Finger last used for this joystick
	private float tapTimeWindow; 							// How much time there is left for a tap to occur

	public static float ScreenWidth { get { return tk2dCamera.Instance.TargetResolution.x; } }
	public static float PixelsPerMeter { get { return tk2dCamera.Instance.CameraSettings.orthographicPixelsPerMeter; } }
	public static float ScreenHeight { get { return tk2dCamera.Instance.TargetResolution.y; } }
	
	private GUITexture gui;										
	private Rect defaultRect;										
	private Vector2 guiTouchOffset;										
	private Vector2 guiCenter;								// Joystick graphic center													

	public float radius;                                   
	
	/// <summary>
	/// Caches the resting inset and its center; ResetJoystick restores this rect. With the
	/// transform at zero, the inset is in raw screen pixels, matching Touch.position.
	/// </summary>
	void OnEnable() {
		enumeratedJoysticks = false;
		gui = (GUITexture) GetComponent(typeof(GUITexture));
            defaultRect = gui.pixelInset;
            transform.position = Vector3.zero;        
            guiTouchOffset.x = defaultRect.width * 0.5f;          
            guiTouchOffset.y = defaultRect.height * 0.5f;         
            guiCenter.x = defaultRect.x + guiTouchOffset.x;       
            guiCenter.y = defaultRect.y + guiTouchOffset.y;       
		}
	
	void Start()
	{
		gui = (GUITexture)GetComponent (typeof(GUITexture));
		defaultRect = gui.pixelInset;
		transform.position = Vector3.zero;
		guiTouchOffset.x = defaultRect.width * 0.5f;
		guiTouchOffset.y = defaultRect.height * 0.5f;
		guiCenter.x = defaultRect.x + guiTouchOffset.x;
		guiCenter.y = defaultRect.y + guiTouchOffset.y;
	}
	
	public Vector2 getGUICenter()
	{
		return guiCenter;
	}
	
	void Disable()
	{
		gameObject.SetActive(false); 								
	}	                                                				// Shutdown the joystick.
	
	void ResetJoystick()
	{
		gui.pixelInset = defaultRect;
		lastFingerId = -1;												// Release tracked finger
		tempPosVec = Vector2.zero;
		position = Vector2.zero;										// Return Joystick position
	}
	
	public bool IsFingerDown()
	{
		return (lastFingerId != -1);
	}
	
	public void LatchedFinger(int fingerId)
	{
		if(lastFingerId == fingerId)
		{
			ResetJoystick();
		}
	}																	// Release tracked finger if it was last used for this joystick
	
	void Update()
	{
		if (!enumeratedJoysticks)
		{
			joysticks = (BPJoystick[])FindObjectsOfType(typeof(BPJoystick));			// Collect all joysticks in the game, so we can relay finger latching messages
			enumeratedJoysticks = true;
		}
		
		int fingerCount = Input.touchCount;									// Get count of all current touches
		
		// The window counts down every frame. Once it runs out, the tap count goes back to 0.
		if (tapTimeWindow > 0)												// Handle finger touch tap timing
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;
			
		if(fingerCount == 0)												// This resets the joystick in case we pause.
		{
			ResetJoystick();
		}																	// No fingers? We be done! Reset joystick...		
		else
		{
			for(int index = 0; index < fingerCount; index++)				// Start tracking touches
			{
				Touch touch = Input.GetTouch(index);						// Get the touch at the current index
				// With Screen.width 1080, touches with x below 270 are skipped, so they can
				// neither grab nor move this joystick.
				if(touch.position.x < Screen.width / 4f)
				{
					continue;												// Ignore touches on the left quarter of the screen
				}
				Vector2 guiTouchPos = touch.position;
				bool alreadyConsumed = false;								// In case we are overlapping another joystick on screen
				
				if(gui.HitTest(touch.position))								// See if finger is within the joystick
				{
					alreadyConsumed = true;
				}															// Detect finger inside joystick. Should only consume new fingers! 
				if(alreadyConsumed)											// If the finger's already over us, we only test the latest finger to see if it has impacted us (fixes dual-joystick lock)
				{
					// Only a finger this joystick is not already holding starts a tap. A held
					// finger does not add taps each frame.
					if(lastFingerId == -1 || lastFingerId != touch.fingerId)
					{
						lastFingerId = touch.fingerId;	
						// Latches the finger if this is a new touch.
						
						if(tapTimeWindow > 0)								// Accumulate taps if it is within the time window
							tapCount++;
						else
						{
							tapCount = 1;									// Otw a new tap is beginning
							tapTimeWindow = tapTimeDelta;
						}
						
						foreach(BPJoystick j in joysticks)					// Latch finger to this joystick; release from other joysticks
						{	
							if(j != this)
								j.LatchedFinger(touch.fingerId);				// This will force another joystick to release this finger.
						}													// (This is why we use a collection of all joysticks in the game)
					}														
				}

				if (lastFingerId == touch.fingerId)							// Finger is/was over joystick. Calculate position.
				{
							
					// Change the number of taps to the max number of taps seen
					if (touch.tapCount > tapCount) 
						tapCount = touch.tapCount;

					// Offset from the center, clamped to the radius
					tempPosVec = guiTouchPos - guiCenter;
					// With radius 50, an offset of (60, 80) has length 100 and is scaled to (30,
					// 40).
					tempPosVec = Vector2.ClampMagnitude(tempPosVec, radius);
					
					
					// Place the joystick relative to the center
					guiTouchPos = tempPosVec + guiCenter;
					Rect pi = gui.pixelInset;
					pi.x = guiTouchPos.x - guiTouchOffset.x;                         // Move the joystick graphic to toss position
					pi.y = guiTouchPos.y - guiTouchOffset.y;                         // Move the joystick graphic to toss position
					gui.pixelInset = pi;
					
					// Ending the touch empties tempPosVec, so the position computed below drops to
					// zero in the same frame.
					if(touch.phase == TouchPhase.Ended)						// Finger's gone. Deal with the fallout.
					{
						ResetJoystick();
					}														// Finger-up? Reset joystick.
				}
			}
		}
		// Radius must be above 0; with 0 this is 0/0 and gives NaN. Example: (30, 40) with radius
		// 50 gives (0.6, 0.8).
		position.x = tempPosVec.x / radius;						// Update the joystick's position, got it down to 2 lines!
		position.y = tempPosVec.y / radius;	
		
	}																		// Update the joystick's position
} 
