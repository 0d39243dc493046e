// Stand-in for the standard assets' CrossPlatformInput and AbstractButton (own replacement, touch-device flavour).
using UnityEngine;

public static class CrossPlatformInput
{
	/// <summary>An on-screen button under an input name, held between Pressed and Released.</summary>
	public class VirtualButton
	{
		public readonly string name;
		public bool pressed;

		public VirtualButton(string name)
		{
			this.name = name;
		}

		public void Pressed()
		{
			pressed = true;
		}

		public void Released()
		{
			pressed = false;
		}
	}

	/// <summary>On a touch device axes come from on-screen sticks, and the game registers none: every axis rests at 0.</summary>
	public static float GetAxis(string name)
	{
		return 0f;
	}
}

public abstract class AbstractButton
{
	protected Rect m_Rect;
	protected CrossPlatformInput.VirtualButton m_Button;

	public void Enable(string name, bool pairedWithInputManager, Rect rect)
	{
		m_Rect = rect;
		m_Button = new CrossPlatformInput.VirtualButton(name);
	}

	public void Disable()
	{
		m_Button.Released();
	}

	public abstract void Update();
}
