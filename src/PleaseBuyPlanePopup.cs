/*
 * Offers the next unowned plane for purchase. Awake looks for a plane after the stored
 * BoughtPlaneNumber whose configured price the player can afford; otherwise it destroys the
 * popup's parent. Pressing the button deducts the price, makes planeName the selected plane,
 * reskins the player plane and pulses the button, while the press and release handlers shrink and
 * restore the button.
 */
using System;
using UnityEngine;

public class PleaseBuyPlanePopup : PlaneBlankAnimation
{
	private int planePrice;

	[SerializeField]
	private GameObject coinOnLabel;

	private bool buyPlaneActive;

	private bool clicked;

	private void Awake()
	{
		if (PlayerPrefs.GetInt("BuyAllPlanes", 0) == 1)
		{
			UnityEngine.Object.Destroy(base.transform.parent.gameObject);
		}
		int countOfAllCoins = HelperClass.CountOfAllCoins;
		// The loop stops before the last plane in the list. A candidate must have no stored value
		// (default -1) and an index above BoughtPlaneNumber; for example, with BoughtPlaneNumber 2
		// the search starts at index 3.
		for (int i = 0; i < HelperClass.Planes.Length - 1; i++)
		{
			string key = HelperClass.Planes[i];
			if (PlayerPrefs.GetInt(key, -1) <= -1 && PlayerPrefs.GetInt("BoughtPlaneNumber", 0) < i)
			{
				planePrice = int.Parse(ISN_Singleton<ConfigManager>.Instance.configDict[key + "Price"].ToString());
				if (countOfAllCoins >= planePrice)
				{
					buyPlaneActive = true;
					HelperClass.BoughtPlane = key;
					buttonLabel.text = planePrice.ToString();
					// Storing the index moves the starting point, so the next popup offers a later
					// plane.
					PlayerPrefs.SetInt("BoughtPlaneNumber", i);
					if (PlayerPrefs.GetInt(key, -1) > -1)
					{
						UnityEngine.Object.Destroy(base.transform.parent.gameObject);
					}
					break;
				}
				// The first candidate that costs too much removes the popup and ends the search, so a
				// cheaper plane later in the list is never offered.
				UnityEngine.Object.Destroy(base.transform.parent.gameObject);
				break;
			}
		}
		if (!buyPlaneActive)
		{
			UnityEngine.Object.Destroy(base.transform.parent.gameObject);
		}
	}

	private void Back()
	{
		AudioManager.Instance.PlayButtonTap();
		UnityEngine.Object.Destroy(base.transform.parent.gameObject);
	}

	protected override void SelectPlane()
	{
		AudioManager.Instance.PlayButtonTap();
		if (!clicked)
		{
			// clicked lets the price come off only once per popup, even with repeated taps; the
			// tap sound still plays on every tap.
			clicked = true;
			HelperClass.CountOfAllCoins -= planePrice;
			coinOnLabel.SetActive(false);
			// Every plane marked 1 is reset to 0 before planeName is set to 1, which leaves
			// exactly one plane marked 1.
			foreach (string plane in HelperClass.Planes)
			{
				if (PlayerPrefs.GetInt(plane, -1) == 1)
				{
					PlayerPrefs.SetInt(plane, 0);
				}
			}
			PlayerPrefs.SetInt(planeName.ToLower(), 1);
			PlaneController.getSelf(base.gameObject).ChangeSkin();
			StartCoroutine("PulseButton");
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		GetComponent<tk2dUIItem>().OnDownUIItem += PressButtonDown;
		GetComponent<tk2dUIItem>().OnUp += LeaveButton;
	}

	private void PressButtonDown(tk2dUIItem btn)
	{
		iTween.Stop(button.gameObject);
		iTween.ScaleTo(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "z", 0.8f, "time", 0.03f, "easetype", iTween.EaseType.linear));
	}

	private void LeaveButton()
	{
		iTween.Stop(button.gameObject);
		iTween.ScaleTo(button.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.03f, "easetype", iTween.EaseType.linear));
	}

	/// <summary>
	/// Removes this class's handlers; the base's OnDisable removes those its OnEnable added.
	/// </summary>
	private void OnDestroy()
	{
		GetComponent<tk2dUIItem>().OnDownUIItem -= PressButtonDown;
		GetComponent<tk2dUIItem>().OnUp -= LeaveButton;
	}
}
