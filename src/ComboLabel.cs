/*
 * Runs a combo popup. Awake picks a random color for the tk2d text and for a sprite under the
 * parent, and appends PlaneController.comboCounter to the text. OnEnable scales the object up by
 * 1.5 and back to 1 through chained iTween callbacks. It then waits 3.8 seconds and destroys the
 * object, while Update fades both the sprite and the text.
 */
using System.Collections;
using UnityEngine;

public class ComboLabel : MonoBehaviour
{
	private tk2dTextMesh textCombo;

	[SerializeField]
	private SpriteRenderer blink;

	private static int lastColorNumber = -1;

	private void Awake()
	{
		textCombo = base.gameObject.GetComponent<tk2dTextMesh>();
		blink = base.transform.parent.gameObject.GetComponentInChildren<SpriteRenderer>();
		int colorNumber = UnityEngine.Random.Range(0, 5);
		// lastColorNumber is static, so each new label gets a different color from the one created
		// just before it.
		while (colorNumber == lastColorNumber)
		{
			colorNumber = UnityEngine.Random.Range(0, 5);
		}
		lastColorNumber = colorNumber;
		switch (colorNumber)
		{
		case 0:
			// The text becomes a color tag, the original text, the combo count and X; with text
			// Combo and count 3 it ends in Combo 3X.
			textCombo.text = "^C8000FFFF " + textCombo.text + " " + PlaneController.comboCounter + "X";
			blink.color = new Color(8.058594f, 0.05859375f, 15.996094f, 1f);
			break;
		case 1:
			textCombo.text = "^CFFFF00FF " + textCombo.text + " " + PlaneController.comboCounter + "X";
			blink.color = new Color(15.996094f, 15.996094f, 0.05859375f, 1f);
			break;
		case 2:
			textCombo.text = "^CFF0000FF " + textCombo.text + " " + PlaneController.comboCounter + "X";
			blink.color = new Color(15.996094f, 0.05859375f, 0.05859375f, 1f);
			break;
		case 3:
			textCombo.text = "^C00FF00FF " + textCombo.text + " " + PlaneController.comboCounter + "X";
			blink.color = new Color(0.05859375f, 15.996094f, 0.05859375f, 1f);
			break;
		case 4:
			textCombo.text = "^C0000FFFF " + textCombo.text + " " + PlaneController.comboCounter + "X";
			blink.color = new Color(0.05859375f, 0.05859375f, 15.996094f, 1f);
			break;
		}
	}

	private void Update()
	{
		Color blinkColor = blink.color;
		// The sprite loses 0.025 alpha per frame, so it fades from 1 to 0 in 40 frames. The text
		// fades by a quarter of its alpha per second, lasting about 4 seconds, close to the 0.2 s
		// of scaling plus the 3.8 s wait.
		blinkColor.a -= 0.025f;
		blink.color = blinkColor;
		Color textColor = textCombo.color;
		textColor.a -= Time.deltaTime / 4f;
		textCombo.color = textColor;
	}

	private void OnEnable()
	{
		iTween.ScaleBy(base.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "ScaleDown", "oncompletetarget", base.gameObject));
	}

	private void ScaleDown()
	{
		iTween.ScaleTo(base.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "DestroySelf", "oncompletetarget", base.gameObject));
	}

	private void DestroySelf()
	{
		StartCoroutine(DestroySelfCoroutine());
	}

	private IEnumerator DestroySelfCoroutine()
	{
		yield return new WaitForSeconds(3.8f);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDisable()
	{
		// Disabling the label destroys it at once, without waiting for the fade.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
