using UnityEngine;

public class BackgroundGenerator : MonoBehaviour 
{
	private static BackgroundGenerator myInstance;
    [SerializeField]
    private GameObject[] decorPrefabs;
    private GameObject decoration;
    public static BackgroundGenerator Instance
    {
        get
        {
            if (myInstance == null)
                myInstance = FindObjectOfType(typeof(BackgroundGenerator)) as BackgroundGenerator;
            return myInstance;
        }
    }

    void Start()
    {
        ChangeDecoration();
    }

    public void ChangeDecoration()
    {
        if (decoration != null)
            Destroy(decoration);

        // The stored index defaults to a random one. The loop then draws until it differs from the
        // stored one, so each call changes the decoration when there is more than one.
        int dec_choose = PlayerPrefs.GetInt("Decoration", Random.Range(0, decorPrefabs.Length));
        int e = Random.Range(0, decorPrefabs.Length);
        while (e == dec_choose && decorPrefabs.Length > 1)
        {
            e = Random.Range(0, decorPrefabs.Length);
        }
        // Saved so the next call, even in a later session, avoids repeating this choice.
        PlayerPrefs.SetInt("Decoration", e);

        // z of 20 places the decoration behind the play layer.
        GameObject g = Instantiate(decorPrefabs[e], new Vector3(0, 0, 20), Quaternion.identity);
        g.transform.parent = transform;
        decoration = g;
    }
}
