/*
 * Holds one GameObject reference set in the Inspector, with no behaviour of its own.
 */
using UnityEngine;

public class VisibleElement : MonoBehaviour
{
	public GameObject self;
}
