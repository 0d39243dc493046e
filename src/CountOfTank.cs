/*
 * A MonoBehaviour with only an empty constructor and no state.
 */
using UnityEngine;
using UnityEngine.UI; 

public class CountOfTank : MonoBehaviour {

	public CountOfTank () {
	}
}
