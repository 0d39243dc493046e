/*
 * One leaderboard row; on enable it shows a medal for places 1 to 3 and loads the Facebook avatar
 * when fbID is set.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardPlayer : MonoBehaviour
{
	public tk2dTextMesh position;
	public tk2dTextMesh name;
	public tk2dTextMesh score;
	public tk2dSprite spritePosition;
	public string fbID; 
	public float nameShift;
	public SpriteRenderer avatar;  
	
	void OnEnable(){
		// The medal is hidden first, so rows outside the top three show none; the match is on the
		// exact position text.
		if(spritePosition != null){
			spritePosition.gameObject.SetActive (false);
			if(position.text == "1"){
				spritePosition.SetSprite ("1");
				spritePosition.gameObject.SetActive (true);
			}
			if(position.text == "2"){
				spritePosition.SetSprite ("2");
				spritePosition.gameObject.SetActive (true);
			}
			if(position.text == "3"){
				spritePosition.SetSprite ("3");
				spritePosition.gameObject.SetActive (true);
			}
		}
		StartCoroutine("UserImage");
	}
	private IEnumerator UserImage()
	{
		if (string.IsNullOrEmpty(fbID)) 
		{
			yield break;
		}
		
		Texture2D avatarTexture = null;
		yield return StartCoroutine(FacebookManager.shared().DownloadUserAvatar(fbID, (obj) => 
		{
			avatarTexture = obj;
		}));
		if (avatarTexture != null) 
		{
			// Pixels per unit is the width divided by 1.3, so the avatar is 1.3 units wide at any
			// resolution, with a centered pivot.
			avatar.sprite = Sprite.Create(avatarTexture, new Rect(0, 0, avatarTexture.width, avatarTexture.height), new Vector2(0.5f, 0.5f), avatarTexture.width / 1.3f);
		}
	}
}
