/*
 * Base popup that scales its parts in from zero on Start and back to zero on HideMenu; each part's
 * tween calls DestroyObject when it ends, which subclasses override to clean up.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour{

    [SerializeField]
    private GameObject[] animationParts;
    protected virtual void Start ()
    {
        foreach (var item in animationParts) {
            iTween.ScaleFrom (item, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", 0.3f));
        }
    }

    public virtual void HideMenu (tk2dUIItem btn)
    {
        foreach (var item in animationParts) {
            // The oncomplete message goes to this GameObject once for every part, so DestroyObject
            // can run several times.
            iTween.ScaleTo(item, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "oncomplete", "DestroyObject", "oncompletetarget", gameObject));
        }
    }

    protected virtual void DestroyObject(){

    }
} 
