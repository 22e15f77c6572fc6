/*
 * Fills a popup's Msg text and its Sure button text from localized keys, and binds Sure to remove
 * the popup through PopupsManager. Destruction unloads the sureview bundle.
 */
using UnityEngine;

[RequireComponent(typeof(Popup))]
public class HavntActivity : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		UpdateCount();
	}

	/// <summary>
	/// 更新内容  
	/// </summary>
	public void UpdateCount()
    {
		GameObjectUtility.ReplaceTextContentLocalize(this.gameObject, "Msg", "havnt_activity");
		GameObjectUtility.ReplaceTextContentLocalize(this.gameObject, "Sure/Text", "OK");
		GameObjectUtility.GameObjectChildBindingButtonOnClick(this.gameObject, "Sure", Sure);
	}

	public void Sure()
	{
		Singleton<PopupsManager>.Instance.Remove(this.gameObject);
	}

	void OnDestroy()
	{
		if (MonoBehaviorSingleton<AssetManager>.Instance != null)
		{
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("sureview");
		}
	}
}
