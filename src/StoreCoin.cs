using UnityEngine;

public class StoreCoin : MonoBehaviour {

	public tk2dTextMesh countOfCoins;

	void UpdateCoin()
	{
		int number = HelperClass.CountOfAllCoins;
		// Capped at six digits to fit the label; negative totals show as 0.
		number = Mathf.Clamp (number, 0, 999999);
		countOfCoins.text = number.ToString();
	}
	// Update is called once per frame
	void Update () {
		UpdateCoin ();
	}
}
