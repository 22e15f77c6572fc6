/*
 * Sets the Image on this object to a player's avatar. It first shows a gender-based placeholder
 * sprite from an asset bundle, then the picture fetched through PlayerIconCache, from the Facebook
 * or the visitor source depending on the user type.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadPhoto : MonoBehaviour {

	string photoPath;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//聊天頭像記錄使用
	public void RefreshPlayerPhoto(byte uType, uint userId, string facebookId, byte gender)
	{
		// Gender 1 picks icon_female; every other value picks icon_man.
		if(gender == 1)
		{
			photoPath = "icon_female";
		}
		else
		{
			photoPath = "icon_man";
		}
		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(photoPath, (requester) => {
			// The callback can arrive after this component is destroyed; Unity's overloaded null
			// check then skips both the placeholder and the download.
			if(this != null)
			{
				if (requester != null && this != null)
				{
					Sprite sprite = requester.GetSprite(photoPath);
					if (sprite != null)
					{
						SetIconImage(sprite);
					}
				}

				// The download is requested even when the placeholder could not be loaded.
				GetIconFromWWW(uType, userId, facebookId);
			}
		});
	}

	public void GetIconFromWWW(byte uType, uint userId, string facebookId)
	{
		//先檢查是不是FaceBook使用者，
		//若UType == 0，則為FaceBook使用者
		bool isFacebook = PhotoType.IsFacebookPhoto(uType);
		//如果是Facebook使用者
		if (isFacebook)
		{
			Singleton<PlayerIconCache>.Instance.GetFBPlayerIcon(this, facebookId, userId, (Texture2D texture) => {
				if (texture != null)
				{
					SetIconImage(texture);
				}
			});
		}
		else
		{
			Singleton<PlayerIconCache>.Instance.GetVisitorPlayerIcon(this, userId, (Texture2D texture) => {
				if (texture != null)
				{
					SetIconImage(texture);
				}
			});
		}
	}

	void SetIconImage(Texture2D texture)
	{
		// The sprite covers the whole texture with its pivot at the center.
		SetIconImage(Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(0.5f, 0.5f)));
	}

	void SetIconImage(Sprite sprite)
	{
		if (this.gameObject != null)
		{
			this.gameObject.GetComponent<Image>().sprite = sprite;
		}
	}
}
