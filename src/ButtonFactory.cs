/*
 * Always returns a TouchButton, so every Button handles both touch and mouse input.
 */
using UnityEngine;

public class ButtonFactory
{
		public static AbstractButton GetPlatformSpecificButtonImplementation()
		{
			return new TouchButton();
		}
}
