// Stand-in for 2D Toolkit's tk2dUIItem (a plain replacement written from its callers, not the real toolkit).
// There is no touch ray casting here: the host and the tests press an item through SimulateDown/SimulateUp/SimulateClick.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";

	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnUpUIItem;
	public event Action<tk2dUIItem> OnClickUIItem;

	private bool pressed;

	// A finger can't reach an inactive object or one whose collider is off.
	private bool CanPress()
	{
		Collider c = GetComponent<Collider>();
		return gameObject.activeInHierarchy && (c == null || c.enabled);
	}

	/// <summary>Finger down on the item: OnDown, OnDownUIItem, then the down message.</summary>
	public bool SimulateDown()
	{
		if (!CanPress())
			return false;
		pressed = true;
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
		Send(SendMessageOnDownMethodName);
		return true;
	}

	/// <summary>Finger lifted on the item: the up events and message, then, if it was pressed, the click ones.</summary>
	public bool SimulateUp()
	{
		if (!CanPress())
			return false;
		bool wasPressed = pressed;
		pressed = false;
		if (OnUp != null) OnUp();
		if (OnUpUIItem != null) OnUpUIItem(this);
		Send(SendMessageOnUpMethodName);
		if (wasPressed)
		{
			if (OnClick != null) OnClick();
			if (OnClickUIItem != null) OnClickUIItem(this);
			Send(SendMessageOnClickMethodName);
		}
		return true;
	}

	/// <summary>A tap: down, then up and click.</summary>
	public bool SimulateClick()
	{
		if (!SimulateDown())
			return false;
		SimulateUp();
		return true;
	}

	private void Send(string method)
	{
		if (sendMessageTarget != null && !string.IsNullOrEmpty(method))
			sendMessageTarget.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}
