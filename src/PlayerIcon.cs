/*
 * Player avatar that first shows a default gender icon from the "spriteasset" bundle. Whether or
 * not that load succeeds, it then asks PlayerIconCache for the real photo, choosing the Facebook
 * or visitor path by uType.
 */
using UnityEngine;
using UnityEngine.UI;

//	用户排行榜 用户头像
public class PlayerIcon : MonoBehaviour {

	AssetManager.AssetLoadComplated callback;
	string male = "icon_man";
	string female = "icon_female";
		
	private byte gender;
	private uint userId;
	private byte uType;
	private string fbId;
	private string defaultIconName = "icon_man";
		
	void Start () {
		callback  = AssetLoadCallback;
	}
	
	public void RefreshPlayerIcon(byte gender,uint uid,byte uType,string fbId)
	{
		this.gender = gender;
		userId = uid;
		this.uType = uType;
		this.fbId = fbId;

		// Gender 0 selects icon_man and any other value selects icon_female.
		defaultIconName = (gender==0 ? male:female);
		
			MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(defaultIconName, "spriteasset", this, (AssetLoadRequest requester)=>{
				if(requester != null)
				{
					Sprite sprite = requester.GetSprite(defaultIconName);
					if(null != sprite)
					{
						SetIconImage(sprite);
					}
				}
				// This reads the fields rather than the parameters, so a later RefreshPlayerIcon
				// made before this callback runs makes it use the newer values.
				GetIconFromWWW (this.gender, userId, this.uType, this.fbId);
			});
	}
		
	private void AssetLoadCallback(AssetLoadRequest requester)
	{
	}
	
	public void GetIconFromWWW(byte gender, uint uid, byte uType, string fbId)
	{
		if(PhotoType.IsFacebookPhoto(uType))
		{
			Singleton<PlayerIconCache>.Instance.GetFBPlayerIcon(this,fbId,uid,(Texture2D texture)=>{
				if (texture != null)
				{
					SetIconImage (texture);
				}
			});
		}else
		{
			Singleton<PlayerIconCache>.Instance.GetVisitorPlayerIcon(this,uid,(Texture2D texture)=>{
				if (texture != null)
				{
					SetIconImage (texture);
				}
			});
		}
	}
	
	private void SetIconImage(Texture2D texture)
	{
		// The sprite covers the whole texture with its pivot at the center.
		SetIconImage(Sprite.Create(texture, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
	}

	private void SetIconImage(Sprite sprite)
	{
		// Cache and asset callbacks can arrive after the component is destroyed, and Unity's null
		// comparison on this catches that.
		if(null != this)
		{
			gameObject.GetComponent<Image>().sprite = sprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy()
	{
		callback = null;
	}
}
