/*
 * Prompt that offers to buy more expressions. Start fills the message and button texts from
 * localization keys and binds the two buttons. Cancel only closes the popup, while Sure opens the
 * store on its props tab and then closes the popup.
 */
using UnityEngine;
using Config;

public class BuyEmticon : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        GameObjectUtility.ReplaceTextContentLocalize(this.gameObject, "Msg", "has_not_expressions");
        GameObjectUtility.ReplaceTextContentLocalize(this.gameObject, "Cancel/Text", "dialog_cancel");
        GameObjectUtility.ReplaceTextContentLocalize(this.gameObject, "Sure/Text", "gift_buy");

        GameObjectUtility.GameObjectChildBindingButtonOnClick(this.gameObject, "Cancel", Cancel);
        GameObjectUtility.GameObjectChildBindingButtonOnClick(this.gameObject, "Sure", Sure);
	}

    public void Cancel()
    {
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
    }

    public void Sure()
    {
        Singleton<StoreManager>.Instance.ShowStoreView(true, null
            , Config.StoreOpenType.kStoreOpenTypeProps);
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
    }

    void OnDestroy() 
    {
    }
}
