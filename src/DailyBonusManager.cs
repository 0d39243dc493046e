/*
 * Daily bonus menu built on BaseMenu: the back button goes to the main menu and closes it, and
 * DestroyObject removes the object when the scale-out tweens finish.
 */
using UnityEngine;

public class DailyBonusManager : BaseMenu
{
	[SerializeField]
	private tk2dUIItem btn_back;
	
	protected override void Start ()
	{
		base.Start ();
		btn_back.OnClickUIItem += GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem += HideMenu;
	}
	
	public override void HideMenu (tk2dUIItem btn)
	{
		// The handlers are removed after the base tweens start, so repeat clicks cannot start the
		// close again.
		base.HideMenu (btn);
		btn_back.OnClickUIItem -= GUIManager.Instance.MainMenu;
		btn_back.OnClickUIItem -= HideMenu;
	}
	
	protected override void DestroyObject ()
	{
		base.DestroyObject ();
		Destroy (gameObject);
	}
}
