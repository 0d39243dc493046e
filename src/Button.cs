/*
 * Unity component that gets a button object from ButtonFactory on enable, gives it the name,
 * pairing flag and this GUIElement's screen rectangle, then updates it each frame and disables it
 * on disable.
 */
using UnityEngine;

[RequireComponent(typeof(GUIElement))]
public class Button : MonoBehaviour
{
		public bool pairedWithInputManager;
		public string buttonName = "Fire1";

		private AbstractButton m_Button;

		// Use this for initialization
		void OnEnable()
		{	
				m_Button = ButtonFactory.GetPlatformSpecificButtonImplementation();
				m_Button.Enable(buttonName, pairedWithInputManager, GetComponent<GUIElement>().GetScreenRect());
		}
		
		void OnDisable()
		{	
				m_Button.Disable();
		}
	
		void Update()
		{
				m_Button.Update();
		}
}
