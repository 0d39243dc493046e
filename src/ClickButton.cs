/*
 * Mouse button that reports Pressed when the left button goes down inside m_Rect, and Released
 * when it comes up anywhere after that press.
 */
using UnityEngine;

class ClickButton : AbstractButton
{
		private bool pressed;	

		#region implemented abstract members of AbstractButton
		public override void Update()
		{

				if (m_Rect.Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && !pressed)
				{
						pressed = true;
						m_Button.Pressed();
						// Returning here skips the release check for the rest of this frame.
						return;
				}

				if (Input.GetMouseButtonUp(0) && pressed)
				{
						pressed = false;
						m_Button.Released();
				}
		}
		#endregion
}
