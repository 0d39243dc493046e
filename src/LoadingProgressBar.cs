/*
 * Drives a progress bar and turns its arrow needle to match.
 */
using UnityEngine;

public class LoadingProgressBar : MonoBehaviour {
	
	[SerializeField]
	private tk2dUIProgressBar bar;
	[SerializeField]
	private Transform arrow;
	public float m_Value{
		get{
			return bar.Value;
		}
		set{
			float temp = Mathf.Clamp(value, 0f, 1f);
			
			bar.Value = temp;
			// The arrow turns from 80 degrees at 0 to -80 at 1, e.g. 0.5 gives 0.
			arrow.rotation = Quaternion.Euler(0,0,Mathf.Lerp(80, -80, temp));
		}
	}
	
}
