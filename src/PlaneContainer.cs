/*
 * Holds the row of PlaneBlank cards and moves it along x so a chosen card lands at world x = 0.
 * Each frame it maps its own x, taken between the two borders, onto a position and a scale for the
 * level object. It also reports and resets the saved equip states of its cards, and it centers a
 * card either at once or over several frames through the MovedPlaneToCenter coroutine.
 */
using UnityEngine;
using System.Collections;

public class PlaneContainer : MonoBehaviour 
{
    [SerializeField]
    GameObject level;

    PlaneBlank[] planes;

    [SerializeField]
    float leftBorder = -19.89f;

    [SerializeField]
    float rightBorder = -10.42f;

    float levelLeftPos = -10.56f;
    float levelRightPos = 10.56f;

    void Awake()
    {
        planes = GetComponentsInChildren<PlaneBlank>();
    }

    void Update()
    {
        // This ratio is 0 at rightBorder and 1 at leftBorder; with the defaults, x = -15.155 gives
        // 0.5, which places the level at x = 0 with scale 1.2.
        float plasePos = (transform.position.x - rightBorder) / (leftBorder - rightBorder); 

        Vector3 tempPos = level.transform.localPosition;
        tempPos.x = (levelRightPos - levelLeftPos) * plasePos + levelLeftPos;
        level.transform.localPosition = tempPos;

        level.transform.localScale = Vector3.one + plasePos * new Vector3(0.4f, 0.4f, 0.4f);
    }

    /// <summary>
    /// Returns the first card saved as equipped, or an empty string when none is.
    /// </summary>
    public string SelectPlane()
    {
        foreach (PlaneBlank item in planes) 
        {
            if(PlayerPrefs.GetInt(item.name, -1) == 1)
            {
                return item.name;
            }
        }

        return string.Empty;
    }

    public void ResetState () 
    {
        foreach (PlaneBlank item in planes) 
        {
            item.ResetState();
        }
    }

    public void SetPlaneToCenter(GameObject plane)
    {
        Vector3 newPos = transform.position;
        // Subtracting the card's world x moves the whole row so that card ends at x = 0.
        newPos.x -= plane.transform.position.x;
        transform.position = newPos;
    }

    public void SetPlaneToCenterSmooth(GameObject plane)
    {
        // Stopping first keeps two glides from moving the row at the same time.
        StopCoroutine("MovedPlaneToCenter");
        StartCoroutine("MovedPlaneToCenter", plane);
    }

    public void LookNearPlane()
    {
        PlaneBlank[] planes = GetComponentsInChildren<PlaneBlank>();

        float minPos = 1000000f;
        GameObject nearPlane = null;

        foreach (PlaneBlank item in planes) 
        {
            // The scan stops at the first card that is no nearer than the best so far, so it finds
            // the overall nearest only when the children are ordered by x.
            float posValue = Mathf.Abs(item.transform.position.x);
            if(posValue < minPos)
            {
                nearPlane = item.gameObject;
                minPos = posValue;
            }
            else
            {
                break;
            }
        }

        SetPlaneToCenterSmooth(nearPlane);
    }

    IEnumerator MovedPlaneToCenter(GameObject plane)
    {
        Vector3 tempPos = transform.position;
        float signEnd = Mathf.Sign(plane.transform.position.x);

        // The row moves 0.2 units per frame; a card at 0.5 goes to 0.3, then 0.1, then -0.1, and
        // that sign change triggers a last shift of -0.1, so the card ends exactly at 0.
        while(plane.transform.position.x != 0f)
        {
            tempPos.x -= signEnd * 0.2f;
            transform.position = tempPos;

            if(Mathf.Sign(plane.transform.position.x) != signEnd)
            {
                tempPos.x -= plane.transform.position.x;
                transform.position = tempPos;
                yield break;
            }

            yield return null;
        }
    }
}
