// Stand-in for 2D Toolkit's tk2dCamera and its UI widgets (plain replacement, not the real toolkit).
using UnityEngine;

public class tk2dCameraSettings
{
	public float orthographicPixelsPerMeter = 32;
}

public class tk2dCamera : MonoBehaviour
{
	private static tk2dCamera instance;
	public Vector2 TargetResolution = new Vector2(1136, 640);
	public tk2dCameraSettings CameraSettings = new tk2dCameraSettings();

	public static tk2dCamera Instance
	{
		get
		{
			if (instance == null)
				instance = (tk2dCamera)FindObjectOfType(typeof(tk2dCamera));
			return instance;
		}
	}

	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}

	// The visible screen in world units, centred on the camera.
	public Rect ScreenExtents
	{
		get
		{
			float w = TargetResolution.x / CameraSettings.orthographicPixelsPerMeter, h = TargetResolution.y / CameraSettings.orthographicPixelsPerMeter;
			return new Rect(-w / 2, -h / 2, w, h);
		}
	}

	// One world unit shows as orthographicPixelsPerMeter pixels.
	void Awake()
	{
		instance = this;
		Camera c = ScreenCamera;
		if (c != null)
		{
			c.orthographic = true;
			c.orthographicSize = TargetResolution.y / CameraSettings.orthographicPixelsPerMeter / 2;
		}
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	private float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text = "";
}
