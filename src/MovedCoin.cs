/*
 * Moves this coin object left by 0.6 units for each digit of HelperClass.CountOfAllCoins beyond
 * the first, measured from the position saved in Start.
 */
using UnityEngine;

public class MovedCoin : MonoBehaviour {

	private int countOfCoin = 0;
	private int powOfTen = 0;
	private Vector3 startPosition;
	private bool isCreate = false;

	void OnEnable()
	{
		// isCreate stops the first OnEnable, which runs before Start, from using an unset
		// startPosition.
		if (isCreate) {
			countOfCoin = HelperClass.CountOfAllCoins;
			Debug.Log ("Move Coin");
			int copy = countOfCoin;
			powOfTen = 0;
			// Counts digits minus one. For example, 12345 gives powOfTen 4 and an x shift of -2.4,
			// while 0 to 9 give no shift.
			while(copy !=0)
			{
				copy =copy/ 10;
				if (copy != 0) {
					powOfTen++;
				}
			}
			Vector3 pos = startPosition;
			pos +=new Vector3( -0.6f * powOfTen, 0, 0);
			transform.position = pos;
		}
	}

	void Start () {
		isCreate = true;
		startPosition = transform.position;
		countOfCoin = HelperClass.CountOfAllCoins;
		int copy = countOfCoin;

		while(copy !=0)
		{
			copy =copy/ 10;
			if (copy != 0) {
				powOfTen++;
			}
		}
		Vector3 pos = transform.position;
		pos +=new Vector3( -0.6f * powOfTen, 0, 0);
		transform.position = pos;
	}

	public void Replace()
	{

	}
}
