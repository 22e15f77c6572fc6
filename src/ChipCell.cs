/*
 * Drives one store cell that sells chips or coins, picked by isChip. The creating view sets
 * productId, index, posIndex and isChip, and Init then reads the ProductIds tables at posIndex to
 * fill the old-amount text, the new-amount text and the price, and hooks the buy button. The price
 * comes from StoreManager when it knows the product; otherwise it comes from the local price
 * table, and RecvProductPrice can overwrite it later. A click goes to Recharge, which stops while
 * the price reads "??" or the store is in recharge state; otherwise it starts an AndroidIAP
 * purchase and logs a checkout event.
 */
using System;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class ChipCell : BaseView
{
    [HideInInspector]
    public string productId;
    [HideInInspector]
    public int index;
    [HideInInspector]
    public int posIndex;
    [HideInInspector]
    public bool isChip;

    public Button buyBtn;
    public Image iconSprite;
    public Image activeFlag;
    public  Text priceText;
    public Text oldChipText;
    public Text newChipText;
    string flagSellerBundleName = "shop_best_seller";
    string flagDealBundleName = "shop_best_deal";

    const string dealFlagAssetName = "storedealflag";
    const string sellerFlagAssetName = "storesellerflag";
    const string flagAssetName = "specialimg";
    private GameObject effect;
    private float playSpeed;
    /// <summary>
    /// Reads posIndex and isChip, so both must be set before this runs. Each branch compares the
    /// deleChipsAmounts or deleCoinsAmounts entry with the current amount at the same posIndex. If
    /// they are equal, the old text is hidden; if not, both amounts are shown.
    /// </summary>
    protected override void Init()
    {
        if (isChip)
        {
            ulong delChips = ProductIds.deleChipsAmounts[posIndex];
            ulong activeChip = ProductIds.chipsAmounts[posIndex];
            if (delChips == activeChip)
            {
                oldChipText.gameObject.SetActive(false);
            }
            else
            {
                oldChipText.text = NumberFormatter.ValueToStringAddCommaMoney(delChips, isChip);
            }
            if (ProductIds.chipsAmounts.Length >= index)
            {

                newChipText.text = NumberFormatter.ValueToStringAddCommaMoney(activeChip, isChip);
            }
        }
        else
        {
            ulong delCoins = ProductIds.deleCoinsAmounts[posIndex];
            ulong activeCoin = ProductIds.coinsAmounts[posIndex];
            if (delCoins == activeCoin)
            {
                oldChipText.gameObject.SetActive(false);
            }
            else
            {
                oldChipText.text = NumberFormatter.ValueToStringAddCommaMoney(delCoins, isChip);
            }
            if (ProductIds.chipsAmounts.Length >= index)
            {

                newChipText.text = NumberFormatter.ValueToStringAddCommaMoney(activeCoin, isChip);
            }
        }
        RefreshCellPrice();
        // DeleteLine is added to the old-amount text whether or not that text is visible.
        oldChipText.gameObject.AddComponent<DeleteLine>();
        buyBtn.onClick.AddListener(Recharge);
    }

    /// <summary>
    /// Called with each product price that arrives; only a matching productId changes this cell,
    /// and any other id is ignored.
    /// </summary>
    public void RecvProductPrice(string productId,string price)
    {
        if (productId == this.productId)
        {
            priceText.text = price;
        }
    }

    /// <summary>
    /// Index 0 loads from the seller bundle and index 1 from the deal bundle, both with asset
    /// specialimg. Any other index loads nothing but still activates the flag image.
    /// </summary>
    public void ShowFlag(int index)
    {
        if (index == 0)
        {
            GameObjectUtility.LoadImgTextures(activeFlag, flagSellerBundleName, flagAssetName,this);
        }
        else if (index == 1)
        {
            GameObjectUtility.LoadImgTextures(activeFlag, flagDealBundleName, flagAssetName,this);
        }
        activeFlag.gameObject.SetActive(true);
    }


    public void SetSprite(Sprite sprite)
    {
        iconSprite.gameObject.SetActive(true);
        iconSprite.sprite = sprite;
    }
    public void SetSprite(Material material)
    {
        iconSprite.gameObject.SetActive(true);
        iconSprite.material =material;
    }
    /// <summary>
    /// Prefers the price StoreManager returns for productId. A null result falls back to formatting
    /// productPrices[posIndex] locally, so the cell always shows some price.
    /// </summary>
    public void RefreshCellPrice()
    {
        string price = Singleton<StoreManager>.Instance.GetProductPriceWithId(productId);
        if (price==null)
        {
            priceText.text = NumberFormatter.MoneyFormat(ProductIds.productPrices[posIndex], isChip);
        }
        else
        {
            priceText.text = price;
        }
    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Recharge()
    {
        // A price of "??" ends the click with no purchase and no tip.
        if (priceText.text == "??")
        {
            return;
        }
        if(!Singleton<StoreManager>.Instance.isRechargeState)
        {
            Purchase();
        }
        else
        {
            NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("buy_chip_error"));
        }
    }

    void Purchase()
    {
      Singleton<AndroidIAP>.Instance.Purchase(productId);
      LogInitiatedCheckoutEvent();
    }
    void OnDestroy()
    {
    }


    #region eventLog
    /// <summary>
    /// The currency label follows isChip. The price entry is converted to double; if the conversion
    /// throws, realMoney stays 0 and the event is still logged, with quantity 1 and currency USD.
    /// </summary>
    private void LogInitiatedCheckoutEvent()
    {
        string currencyType = "Chips";
        if (!isChip)
        {
            currencyType = "Coins";
        }
        double realMoney = 0;
        try
        {
            realMoney = Convert.ToDouble(ProductIds.productPrices[posIndex]);
        }
        catch (Exception)
        {
        }
        FBEvent.LogInitiatedCheckoutEvent(productId, currencyType, 1, true, "USD", realMoney);
    }
    #endregion


}
