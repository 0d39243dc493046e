/*
 * Holds one wheel segment's prize type and amount, shows the matching icon, and shows the amount
 * as a plain number for coins, as "X n" for tanks and not at all for planes.
 */
using System;
using UnityEngine;

public class DailyBonus : MonoBehaviour
{
	/// <summary>
	/// The numeric values make up the sprite names, e.g. Coin becomes "Icon 3", so changing them
	/// changes which icon is used.
	/// </summary>
	public enum Type:int{
		Tank = 1,
		Coin = 3,
		Plane = 2,
	}
	[SerializeField]
	private tk2dSprite	spr_icon;
	[SerializeField]
	private tk2dTextMesh tm_count;
	
	public Type bonusType{get;private set;}
	public int bonusAmount{get;private set;}

	public void SetValue(Type aType, int amount){
		bonusType = aType;
		bonusAmount = amount;
		spr_icon.SetSprite("Icon " + (int)aType);
		tm_count.gameObject.SetActive (true);
		switch (aType) {
		case Type.Coin:
			tm_count.text = amount.ToString ();
			break;
		case Type.Tank:
			tm_count.text = string.Format ("X {0}", amount);
			break;
		default:
			tm_count.gameObject.SetActive (false);
			break;
		}
	}
}
