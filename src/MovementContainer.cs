/*
 * Turns touch input into horizontal dragging of a strip of planes and into taps on single planes.
 * While a touch moves over a collider tagged "Container", the frame-to-frame change in the x of
 * the touch ray is added to that object's x, kept between the two borders. When the touch ends, a
 * touch that never jumped far counts as a tap and is passed to any PlaneBlank it hits. A drag
 * instead asks the PlaneContainer on this object to center the nearest plane, and the touch state
 * in the fields below is cleared at every touch end.
 */
using UnityEngine;

public class MovementContainer : MonoBehaviour 
{
    /// <summary>
    /// Previous and current ray origins; only their x is used, as the per-frame drag delta.
    /// </summary>
    Vector3 prevTouchPos;
    Vector3 touchPos;
    Vector3 startTouchPos;

    [SerializeField]
    float leftBorder = -19.89f;
    [SerializeField]
    float rightBorder = -10.42f;
    /// <summary>
    /// Set once a single frame moves the touch more than 0.5 world units in x; at touch end it
    /// decides between tap and drag.
    /// </summary>
    bool moved;
    bool touchStart;

    void Start() 
    {
        touchPos = Vector3.zero;
        prevTouchPos = touchPos;
    }

    void Update() 
    {
        foreach (Touch touch in Input.touches) 
        {
            if (touch.phase == TouchPhase.Moved)
            {
                Ray ray = tk2dCamera.Instance.ScreenCamera.ScreenPointToRay(touch.position);

                int maskTemp = (1 << LayerMask.NameToLayer("Ignore Raycast"));
                // A hit on the Ignore Raycast layer within 50 units returns from Update entirely,
                // so the remaining touches of this frame are skipped as well.
                if(Physics.Raycast(ray, 50f, maskTemp))
                {
                    return;
                }

                RaycastHit[] hits = Physics.RaycastAll(ray, 50f);

                foreach (RaycastHit hit in hits) 
                {
                    if (hit.collider.tag == "Container") 
                    {
                        GameObject curContainer = hit.collider.gameObject;

                        touchPos = ray.origin;

                        // On the first moved frame the previous position is set equal to the
                        // current one, so the delta starts at 0 instead of jumping from a stale
                        // value.
                        if(!touchStart)
                        {
                            prevTouchPos = ray.origin;
                            touchStart = true;
                        }

                        float newValueX = touchPos.x - prevTouchPos.x;

                        if(Mathf.Abs(newValueX) > 0.5)
                        {
                            moved = true;
                        }

                        Vector3 newPos = curContainer.transform.position + new Vector3(newValueX, 0, 0);
                        newPos.x = newPos.x > rightBorder ? rightBorder : newPos.x;
                        newPos.x = newPos.x < leftBorder ? leftBorder : newPos.x;

                        // A clamped value equals a border and fails these strict checks, so a step
                        // that would reach or pass a border is dropped: from x = -11 a delta of +1
                        // clamps to -10.42, and the container stays at -11.
                        if(newPos.x < rightBorder && newPos.x > leftBorder)
                        {
                            curContainer.transform.position = newPos;
                        }

                        prevTouchPos = touchPos;
                    }
                    else
                    {
                        prevTouchPos = touchPos;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if(!moved)
                {
                    Ray ray = tk2dCamera.Instance.ScreenCamera.ScreenPointToRay(touch.position);

                    int maskTemp = (1 << LayerMask.NameToLayer("Ignore Raycast"));
                    if(Physics.Raycast(ray, 50f, maskTemp))
                    {
                        touchStart = false;
                        return;
                    }

                    RaycastHit[] hits = Physics.RaycastAll(ray, 50f);
                    foreach (RaycastHit hit in hits) 
                    {
                        if (hit.collider.tag == "PlaneBlank") 
                        {
                            hit.collider.gameObject.GetComponent<PlaneBlank>().ClickOnPlane();
                        }
                    }
                }

                // After a drag the strip glides until the plane nearest x = 0 is centered.
                if(moved)
                {
                    GetComponent<PlaneContainer>().LookNearPlane();
                }

                prevTouchPos = touchPos;

                moved = false;
                touchStart = false;
            }
        }
    }
}
