/*
 * Text-only banner. Setting BannerInfo finds the ContentText child once and shows the message, a
 * single-finger upward swipe of more than one unit destroys it, and motion comes from the required
 * BannerlayerMove.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BannerlayerMove))]
public class NormalBannerlayer : MonoBehaviour
{
	private Banner bannerInfo;
	public Banner BannerInfo
	{
		set
		{
			bannerInfo = value;
			Init();
			RefreshText(bannerInfo);
		}
		
		get
		{
			return bannerInfo;
		}
	}

	private Text contentText;

	void Start () 
	{
	}

	private string contentTextPath = "ContentText";
	public void Init()
	{
		if(contentText == null)
		{
			contentText = gameObject.transform.FindChild(contentTextPath).gameObject.GetComponent<Text>();
		}
	}

	/// <summary>
	/// Unlike Bannerlayer, the font is applied after the text is assigned.
	/// </summary>
	private void RefreshText(Banner banner)
	{
		contentText.gameObject.SetActive(true);
		contentText.text = banner.message;
		GameObjectUtility.ThaiTextFont(contentText);
	}
	private Vector2 touchPosition = Vector2.zero;
	void Update () 
	{
		if(Input.touchCount == 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				touchPosition = Input.GetTouch(0).position;
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(Input.GetTouch(0).position.y - touchPosition.y > 1.0f)
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
}
