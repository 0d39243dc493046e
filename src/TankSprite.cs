/*
 * changeSpriteTank sets the tank object's SpriteRenderer to the empty tank sprite.
 */
using UnityEngine;
using UnityEngine.UI; 

public class TankSprite : MonoBehaviour {

	public Sprite emptyTank;
	public Sprite fullTank;
	public GameObject tank;

	public TankSprite () {
	}
	
	private void changeSpriteTank(){
		tank.GetComponent<SpriteRenderer>().sprite = emptyTank;
	}
}
