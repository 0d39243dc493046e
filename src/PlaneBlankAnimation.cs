/*
 * Runs the popup that congratulates the player on a newly bought plane. OnEnable reads the plane
 * name stored in HelperClass.BoughtPlane, shows its localized name and sprite, plays a sound and
 * pops the panel in from zero scale with a two-step pulse, while Update keeps the sun graphic
 * turning. Choosing the plane equips it on the matching PlaneBlank cards and animates the button.
 * The end of that animation sets btnClick, the next Update shrinks panel and sun and fades the
 * filter, and HidePlane then restores every value and deactivates the parent so the next OnEnable
 * starts from the same look.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlaneBlankAnimation : MonoBehaviour 
{
    [SerializeField]
    protected GameObject sun;

    [SerializeField]
    protected tk2dSprite planeImage;

    [SerializeField]
    protected tk2dSprite planeNameImage;

    [SerializeField]
    protected tk2dTextMesh planeNameText;

    [SerializeField]
    protected tk2dSprite filter;

    [SerializeField]
    protected PlaneContainer container;

    [SerializeField]
    protected tk2dTextMesh buttonLabel;

    [SerializeField]
    protected tk2dSprite buttonBack;

    [SerializeField]
    protected GameObject button;

    protected string planeName;
    /// <summary>
    /// Raised by ScaleDown at the end of the button animation and consumed by the next Update to
    /// start the close sequence.
    /// </summary>
    protected bool btnClick;

    protected virtual void OnEnable() 
    {
        gameObject.GetComponent<tk2dUIItem>().OnDownUIItem += PressButtonDown;
        gameObject.GetComponent<tk2dUIItem>().OnUp += LeaveButton;

        btnClick = false;

        planeName = HelperClass.BoughtPlane;
        // The localized name serves both as the sprite name (lower case) and as the title (upper
        // case).
        planeName = LanguageManager.Instance.StringForCurrentLanguage(planeName);

        planeImage.SetSprite(planeName.ToLower());
        planeNameText.text = planeName.ToUpper();

        AudioManager.Instance.PlayUnlockPlaneSound();

        // ScaleFrom starts at 0 and returns to the current scale in 0.3 s; PulseDown and PulseUp
        // then chain through oncomplete to 1.2 and 1.3.
        iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, 
                                                    "time", 0.3f, "easetype", iTween.EaseType.easeOutSine, 
                                                    "oncomplete", "PulseDown", "oncompletetarget", gameObject));
    }

    protected void PulseDown () 
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.05f, "easetype", iTween.EaseType.easeOutSine,
                                                "oncomplete", "PulseUp", "oncompletetarget", gameObject));
    }

    protected void PulseUp () 
    {
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1.3f, "y", 1.3f, "easetype", iTween.EaseType.easeOutSine, "time", 0.05f));
    }

    protected void Update () 
    {
        // The sun turns at 10 degrees per second about z, scaled by Time.deltaTime so the speed
        // does not depend on frame rate.
        float speedRotation = 10f;

        if(btnClick) 
        {
            // Cleared at once so the close tweens start only once per click.
            btnClick = false;
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, 
                                                    "oncomplete", "HidePlane", "oncompletetarget", gameObject));

            iTween.ScaleTo(sun, iTween.Hash("x", 0f, "y", 0f, "time", 0.07f, "easetype", iTween.EaseType.easeOutSine));

            StartCoroutine("HideFilter");
        }

        Quaternion lastRerotations = sun.transform.localRotation;
        Vector3 tmpRot = lastRerotations.eulerAngles;
        tmpRot += new Vector3(0, 0, -Time.deltaTime * speedRotation);

        lastRerotations = Quaternion.Euler(tmpRot);
        sun.transform.localRotation = lastRerotations;
    }

    /// <summary>
    /// Lowers the filter alpha by 5/255 every frame with no end condition; it runs until HidePlane
    /// stops it.
    /// </summary>
    protected IEnumerator HideFilter() 
    {
        while(true) 
        {
            Color tmpColor = filter.color;
            tmpColor -= new Color(0, 0, 0, 5f / 255f);
            filter.color = tmpColor;
            yield return null;
        }
    }

    /// <summary>
    /// Called by iTween when the 0.1 s shrink finishes. It puts the panel back to 1.3, the sun to
    /// 1, the filter alpha to 1 and the button to its Equip look, so the hidden popup is ready to
    /// be shown again.
    /// </summary>
    protected void HidePlane () 
    {
        StopCoroutine("HideFilter");

        iTween.Stop(gameObject);
        transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        iTween.Stop(sun);
        sun.transform.localScale = new Vector3(1, 1, 1);

        Color tmpColor = filter.color;
        tmpColor.a = 1f;
        filter.color = tmpColor;

        buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equip");

        buttonBack.SetSprite("blue button");

        gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets the container first, so the previously equipped card drops to owned. It then equips
    /// every PlaneBlank whose object name equals the lower-cased localized name, and finally runs
    /// the button pulse whose end triggers the close.
    /// </summary>
    protected virtual void SelectPlane()
    {
        AudioManager.Instance.PlayButtonTap();

        if(container != null)
        {
            container.ResetState();
        }

        PlaneBlank[] planes = FindObjectsOfType<PlaneBlank>();

        foreach(PlaneBlank tmpPlane in planes)
        {
            if(tmpPlane.name.Equals(planeName.ToLower()))
            {
                tmpPlane.Equipped();
            }
        }

        StartCoroutine("PulseButton");
    }

    protected IEnumerator PulseButton () 
    {
        yield return StartCoroutine("ScaleUp");

        // The label switches while the button is at its largest, between the grow and the
        // bounce-back.
        buttonLabel.text = LanguageManager.Instance.StringForCurrentLanguage("Equipped");
        buttonBack.SetSprite("green button");

        yield return StartCoroutine("ScaleDown");
    }

    protected IEnumerator ScaleUp () 
    {
        while(button.transform.localScale.x < 1.14f) 
        {
            button.transform.localScale += new Vector3(0.04f, 0.04f, 0.04f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1.14f, 1.14f, 1.14f);
    }

    protected IEnumerator ScaleDown () 
    {
        while(button.transform.localScale.x > 1f) 
        {
            button.transform.localScale -= new Vector3(0.04f, 0.04f, 0.04f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1f, 1f, 1f);

        while(button.transform.localScale.x < 1.04f) 
        {
            button.transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1.04f, 1.04f, 1.04f);

        while(button.transform.localScale.x > 1f) 
        {
            button.transform.localScale -= new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.02f);
        }

        button.transform.localScale = new Vector3(1f, 1f, 1f);
        // The only place that raises btnClick, so the popup closes only after this full bounce has
        // finished.
        btnClick = true;
    }

    void PressButtonDown(tk2dUIItem btn)
    {
        Debug.Log("Down");
        iTween.Stop(button.gameObject);
        iTween.ScaleTo(button.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "z", 0.8f, "time", 0.03f, "easetype", iTween.EaseType.easeOutSine));
    }

    void LeaveButton()
    {
        iTween.Stop(button.gameObject);
        iTween.ScaleTo(button.gameObject, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.03f, "easetype", iTween.EaseType.easeOutSine));
    }

    void OnDisable() 
    {
        gameObject.GetComponent<tk2dUIItem>().OnDownUIItem -= PressButtonDown;
        gameObject.GetComponent<tk2dUIItem>().OnUp -= LeaveButton;
    }
}
