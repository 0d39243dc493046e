/*
 * Adds touch input to ClickButton's mouse handling, with its own pressed flag so mouse and touch
 * are tracked separately. A touch that begins inside m_Rect reports Pressed once. Release is
 * reported in the first frame with no touch inside the rectangle.
 */
using UnityEngine;

class TouchButton : ClickButton
{
		private bool m_Pressed;
		
		public override void Update()
		{
				base.Update();
				
				for (int i = 0; i < Input.touchCount; i++)
				{
						Touch touch = Input.GetTouch(i);
		
						if (m_Rect.Contains(touch.position))
						{
								if (m_Pressed)
								{
										// While held, any touch inside the rectangle keeps the
										// button pressed by returning before the release check.
										return;
								}

								if (touch.phase == TouchPhase.Began)
								{
										m_Button.Pressed();
										m_Pressed = true;
										return;
								}
						}
				}
				
				if (m_Pressed)
				{
						m_Button.Released();
						m_Pressed = false;
				}
		}
}
