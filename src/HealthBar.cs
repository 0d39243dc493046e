/*
 * Counts a value down from 1 over one second and shows it as a horizontal texture offset.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

    float tmp;
    // Update is called once per frame
    void Update () {
        tmp += Time.deltaTime;
        SetBar(1 - tmp);
    }

    //v value [0;1]
    public void SetBar(float v)
    {
        float uvTextureOffset = 0;
        // v of 1 gives offset 0.5 and v of 0 gives 0; negative v clamps to 0.
        uvTextureOffset = Mathf.Clamp01(v/2);
        
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(uvTextureOffset, 0);
    }
}
