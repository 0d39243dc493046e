/*
 * When Burst reports zero tanks, swaps in the emptyTank sprite and starts a ping-pong scale pulse.
 * When the count is nonzero again, it restores fullTank and tweens back to the scale recorded at
 * Start.
 */
using UnityEngine;

public class CountOfTankSprite : MonoBehaviour
{
	public Sprite emptyTank;

	public Sprite fullTank;

	/// <summary>
	/// empty makes each swap run once per change of state rather than on every frame.
	/// </summary>
	private bool empty;

	private Vector3 scale;

	private void Start()
	{
		scale = base.transform.localScale;
	}

	private void Update()
	{
		if (Burst.Instance.getCountOfTank() == 0)
		{
			if (!empty)
			{
				GetComponent<SpriteRenderer>().sprite = emptyTank;
				empty = true;
				pulse();
			}
		}
		else if (empty)
		{
			GetComponent<SpriteRenderer>().sprite = fullTank;
			empty = false;
			stopPulse();
		}
	}

	private void pulse()
	{
		iTween.ScaleBy(base.gameObject, iTween.Hash("x", 2f, "y", 2f, "looptype", "pingPong", "time", 0.5f));
	}

	private void stopPulse()
	{
		iTween.Stop(base.gameObject);
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", scale.x, "y", scale.y, "time", 0.5f));
	}
}
