/*
 * Fills a profile label: the saved best-flight score shows at once, then Start waits until the
 * Facebook manager reports user info before setting the name and loading the avatar, in that
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserLabel : MonoBehaviour {
    [SerializeField]
    private SpriteRenderer avatar;

    [SerializeField]
    private tk2dTextMesh userName;

    [SerializeField]
    private tk2dTextMesh bestFlight;

    // Use this for initialization
    IEnumerator Start() {
        bestFlight.text = LanguageManager.Instance.StringForCurrentLanguage("Best flight") + " " + PlayerPrefs.GetInt("BestFlight", 0).ToString();
        if (!FacebookManager.shared().userInfoGetted)
        {
            FacebookManager.shared().GetUserData();
        }
        // WaitUntil checks the flag once per frame; if it never turns true, the name and avatar
        // are never set.
        yield return new WaitUntil(() => { return FacebookManager.shared().userInfoGetted;});
        yield return StartCoroutine("GetName");

        yield return StartCoroutine("UserImage");
    }

    IEnumerator GetName()
    {
        userName.text = FacebookManager.shared().fbname;
        yield return null;
    }

    IEnumerator UserImage () {
        Texture2D avatarTexture = null;
        yield return StartCoroutine(FacebookManager.shared().DownloadUserAvatar(
            FacebookManager.shared().fbID, (obj) => { avatarTexture = obj; }));

                // Stays null unless the callback ran with a texture, leaving the avatar sprite
                // unchanged.
                if (avatarTexture != null)
        {
            // Pixels per unit is width / 1.3, so the sprite is always 1.3 units wide; a 260-pixel
            // texture gives 200.
            avatar.sprite = Sprite.Create(
                avatarTexture,
                new Rect(
                    0,
                    0,
                    avatarTexture.width,
                    avatarTexture.height
                ),
                new Vector2(0.5f, 0.5f),
                avatarTexture.width / 1.3f
            );
        }
    }

    /// <summary>
    /// Also stops the avatar download, which runs as a coroutine on this component.
    /// </summary>
    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
