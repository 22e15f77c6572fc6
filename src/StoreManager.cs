using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店：筹码、金币、道具三个分页的弹框，打开在指定的分页上。商品价格在应用商店查询到之后由
/// GetProductPriceDelegate 给出，查不到时商品格显示自己的标价。
/// </summary>
public class StoreManager : Singleton<StoreManager>
{
    public delegate void FinishDownLoadImg(Texture2D tex);

    public Func<string, string> GetProductPriceDelegate;

    /// <summary>A purchase is being checked: the chip and coin cells refuse a second one.</summary>
    public bool isRechargeState;

    /// <summary>A prop was bought: the new-message notice that the buy brings is not shown as a message.</summary>
    public bool isBuyObject;

    public MonoBehaviour storeViewScript;

    private const string storeBundleName = "store";
    private const string storeViewAssetName = "StoreView";
    private const string storeObjectAssetName = "StoreObject";
    private static readonly string[] tabNames = { "Chips", "Coins", "Props" };

    private GameObject backgroundObj;

    public static void NoMoneyTipShowStore(Config.StoreOpenType type)
    {
        string key = type == Config.StoreOpenType.kStoreOpenTypeCoins ? "money_less_coins_than_buy" : "money_less_chips_than_buy";
        Singleton<BoxMangager>.Instance.CreateConfirmBox(LocalizeString.LocalizeStringKey(key), null, LocalizeString.LocalizeStringKey("dialog_cancel"), LocalizeString.LocalizeStringKey("gift_buy"), false, PopupType.NoMoneyTipShowStoreBox, delegate (string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                Singleton<StoreManager>.Instance.ShowStoreView(false, null, type);
            }
        });
    }

    public string GetProductPriceWithId(string productId)
    {
        if (GetProductPriceDelegate == null)
        {
            return null;
        }
        return GetProductPriceDelegate(productId);
    }

    /// <summary>
    /// Opens the store on the tab (or turns the open store to it). With hideBg the background
    /// object is hidden while the store is open and shown again when it closes.
    /// </summary>
    public void ShowStoreView(bool hideBg, GameObject bgObj, Config.StoreOpenType type)
    {
        if (storeViewScript != null)
        {
            ShowTab(storeViewScript.gameObject, type);
            return;
        }
        if (hideBg && bgObj != null)
        {
            backgroundObj = bgObj;
            backgroundObj.SetActive(false);
        }
        ShowStoreView(new StorePopupInfo(type));
    }

    public void ShowStoreView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(storeViewAssetName, storeBundleName, delegate (AssetLoadRequest requester)
        {
            if (requester == null || storeViewScript != null)
            {
                return;
            }
            UnityEngine.Object asset = requester.GetObject(storeViewAssetName);
            if (asset == null)
            {
                return;
            }
            GameObject view = UnityEngine.Object.Instantiate(asset) as GameObject;
            Singleton<PopupsManager>.Instance.Add(view, info);
            storeViewScript = view.GetComponent<Popup>();
            GameObjectUtility.GameObjectChildBindingButtonOnClick(view, "Close", CloseStoreView);
            GameObjectUtility.GameObjectChildBindingButtonOnClick(view, "Tabs/Chips", delegate () { ShowTab(view, Config.StoreOpenType.kStoreOpenTypeChips); });
            GameObjectUtility.GameObjectChildBindingButtonOnClick(view, "Tabs/Coins", delegate () { ShowTab(view, Config.StoreOpenType.kStoreOpenTypeCoins); });
            GameObjectUtility.GameObjectChildBindingButtonOnClick(view, "Tabs/Props", delegate () { ShowTab(view, Config.StoreOpenType.kStoreOpenTypeProps); });
            ShowTab(view, ((StorePopupInfo)info).openType);
        });
    }

    void ShowTab(GameObject view, Config.StoreOpenType type)
    {
        for (int i = 0; i < tabNames.Length; i++)
        {
            view.transform.Find(tabNames[i]).gameObject.SetActive(i == (int)type);
        }
        Transform props = view.transform.Find(tabNames[(int)Config.StoreOpenType.kStoreOpenTypeProps]).Find("Content");
        if (type == Config.StoreOpenType.kStoreOpenTypeProps && props.childCount == 0)
        {
            ShowProps(props);
        }
    }

    void ShowProps(Transform content)
    {
        List<XMLConfig.Prop> props = new List<XMLConfig.Prop>();
        props.AddRange(Singleton<VIPManager>.Instance.vipShowList);
        props.AddRange(Singleton<XMLResourceConfig>.Instance.expList);
        props.AddRange(Singleton<XMLResourceConfig>.Instance.expressionList);
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(storeObjectAssetName, storeBundleName, delegate (AssetLoadRequest requester)
        {
            UnityEngine.Object asset = requester == null ? null : requester.GetObject(storeObjectAssetName);
            if (asset == null || content == null)
            {
                return;
            }
            foreach (XMLConfig.Prop prop in props)
            {
                GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
                go.transform.SetParent(content, false);
                go.GetComponent<ObjectCell>().RefreshCell(prop);
            }
        });
    }

    void CloseStoreView()
    {
        if (storeViewScript != null)
        {
            Singleton<PopupsManager>.Instance.Remove(storeViewScript.gameObject);
        }
        storeViewScript = null;
        if (backgroundObj != null)
        {
            backgroundObj.SetActive(true);
        }
        backgroundObj = null;
    }
}
