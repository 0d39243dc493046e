/*
 * Runs a one-shot scene transition as a chain of iTween callbacks. Start raises thunder, then
 * calls Transition, which grows field and then calls Blink. Blink swaps the scenery, restarts the
 * generators and fades the blink sprite, after which the object destroys itself.
 */
using UnityEngine;
using System.Collections;

public class EffectOfTransition : MonoBehaviour
{
    [SerializeField] private GameObject  thunder, field;
    [SerializeField] private GameObject[] storm;
    [SerializeField] private tk2dSprite blink;
    private void Start()
    {
        // The oncomplete strings must match the method names Transition and Blink on this object,
        // or the chain stops at that step.
        iTween.MoveTo(thunder, iTween.Hash("y", 4.98f, "islocal", true,  "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "Transition", "oncompletetarget", gameObject));
    }
    private void Update()
    {
        // Resets world rotation every frame, so the effect stays upright even if a parent rotates.
        transform.rotation = Quaternion.identity;
    }
    private void Transition()
    {
        AudioManager.Instance.PlayGameplayChangeBackSound();
        foreach (GameObject stor in storm)
            stor.SetActive(true);
        
        iTween.ScaleTo(field, iTween.Hash("x", 4, "y", 4, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "Blink", "oncompletetarget", gameObject));
    }
    private void Blink()
    {
        thunder.SetActive(false);
        blink.gameObject.SetActive(true);
        BackgroundGenerator.Instance.ChangeDecoration();
        StartCoroutine ("HideBlink");

        // Turning each generator off and straight back on runs its OnDisable and OnEnable again.
        BonusGenerator.Instance.gameObject.SetActive (false);
        BonusGenerator.Instance.gameObject.SetActive (true);
        MountGenerator.Instance.gameObject.SetActive (false);
        MountGenerator.Instance.gameObject.SetActive (true);
        ObstacleGenerator.Instance.gameObject.SetActive (false);
        ObstacleGenerator.Instance.gameObject.SetActive (true);

        var cloud = GameObject.FindGameObjectsWithTag ("Cloud");

        for(int i = 0;i< cloud.Length;i++)
            Destroy(cloud[i]);

        PlaneController.heroSlow = false;
        TriggerPropeller.cutCloud= false;
    }
    IEnumerator HideBlink()
    {
        // Alpha drops by 0.01 per frame, so from 1 the fade takes about 100 frames before the
        // object is destroyed.
        while (blink.color.a > 0)
        {
            Color col = blink.color;
            col.a -= 0.01f;
            blink.color = col;
            yield return null;
        }
        Destroy(gameObject);
        yield return null;
    }
    private void OnDisable()
    {
        // Disabling at any point ends the effect by stopping the fade and destroying the object.
        StopCoroutine("HideBlink");
        Destroy(gameObject);
    }
}
