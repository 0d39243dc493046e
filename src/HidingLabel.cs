/*
 * Fades out the two tap labels and deactivates the object; Hide starts the fade only once, and
 * Restart cancels it and restores full alpha.
 */
using UnityEngine;
using System.Collections;

public class HidingLabel : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh labelTap;
	[SerializeField]
	private tk2dTextMesh labelTo;
	
	private bool hided = false;
	private float alphaChanel = 1;
	
	public void Hide()
	{
		if(!hided)
		{
			StartCoroutine("DecreaseAlphaChanel");
			hided = true;
		}
		
	}
	
	public void Restart()
	{
		// Stopping by name works because Hide started the coroutine with the same string.
		StopCoroutine("DecreaseAlphaChanel");
		hided = false;
		this.gameObject.SetActive (false);
		alphaChanel = 1;
		Color tmpColor = labelTap.color;
		tmpColor.a = alphaChanel;
		labelTap.color = tmpColor;
		labelTo.color = tmpColor;
	}
	
	/// <summary>
	/// Lowers alpha by 0.05 every 0.1 seconds, about 20 steps or two seconds, then deactivates the
	/// object and resets alpha to 1 so the next showing starts opaque.
	/// </summary>
	private IEnumerator DecreaseAlphaChanel()
	{
		
		while(alphaChanel > 0)
		{
			alphaChanel -= 0.05f;
			Color tmpColor = labelTap.color;
			tmpColor.a = alphaChanel;
			labelTap.color = tmpColor;
			labelTo.color = tmpColor;
			yield return new WaitForSeconds(0.1f);
		}
		this.gameObject.SetActive (false);
		Color tmpColorA = labelTap.color;
		tmpColorA.a = alphaChanel = 1;
		labelTap.color = tmpColorA;
		labelTo.color = tmpColorA;
		hided = false;
	}
}
