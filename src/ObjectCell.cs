/*
 * Shows one purchasable prop as a two-sided card in a reusable scroll list. RefreshCell takes a
 * prop, sets its id and title, and by its type casts it to a VIP, exp or expression card that
 * supplies the price, icon URL and description; the icon loads through StoreObjectIconCache. The
 * info button flips the card from front to back and the item button flips it back, while
 * FixedUpdate spins the transform and swaps the front and back objects halfway through. Buy asks
 * for confirmation and, if the player has enough coins, sends a request for one item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectCell : ReusingScrollViewCell {

    public string productId;
    public Button buyBtn;
    public bool isTurn;
    public bool isFront;
    public AnimationCurve curve;
    public GameObject back;
    public GameObject front;
    public Button infoBtn;
    public Button itemBtn;
    public XMLConfig.Prop info;
    /// <summary>
    /// Degrees turned so far in the current flip; reset to 0 when a flip ends or the cell is reset.
    /// </summary>
    float value;

    /// <summary>
    /// Coin price copied from the current card's sellGold; Buy compares it with the player's
    /// GameCoins.
    /// </summary>
    public int golden;

    public Text priceText;
    public Text frontTitleText;
    public Text backInfo;
    public Text backContext;
    public Image frontImage;

    public StoreManager.FinishDownLoadImg finishDownHandle;
    float speed;
    /// <summary>
    /// Wires the item button to InvertTurn (back to front), the buy button to Buy and the info
    /// button to Turn (front to back). speed is the number of degrees added per fixed step once the
    /// curve reaches 1.
    /// </summary>
    void Start()
    {
        GameObjectUtility.ThaiTextFont(backInfo,null);
        GameObjectUtility.ThaiTextFont(backContext, null);
        GameObjectUtility.ThaiTextFont(priceText, null);
        GameObjectUtility.ThaiTextFont(frontTitleText,null);


        // This linear 0-to-1 curve replaces any curve set in the Inspector. Past its last key the
        // curve holds at 1, so after the first second of play each step turns the card by the full
        // speed.
        Keyframe[] keys = new Keyframe[2];
        keys[0] = new Keyframe(0.0f, 0.0f);
        keys[1] = new Keyframe(1.0f, 1.0f);
        curve = new AnimationCurve(keys);
        itemBtn.onClick.AddListener(InvertTurn);
        buyBtn.onClick.AddListener(Buy);
        infoBtn.onClick.AddListener(Turn);
        speed = 8;
    }

    void TurnToBack()
    {
        infoBtn.onClick.RemoveAllListeners();
    }

    void TurnToFront()
    {
        itemBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Resets a cell being reused for another prop: front showing, no flip running, rotation zero.
    /// It also adds backInfo's preferred height plus 20 back to backContext, undoing the shift the
    /// Show methods applied. backInfo still holds the previous prop's name at that point, so the
    /// offset matches the one subtracted.
    /// </summary>
    void ImmediatelyToFront()
    {
        front.SetActive(true);
        back.SetActive(false);
        isTurn = false;
        value = 0;
        isFront = false;
        gameObject.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
        (backContext).GetComponent<RectTransform>().anchoredPosition3D = (backContext).GetComponent<RectTransform>().anchoredPosition3D + new Vector3(0, (backInfo.preferredHeight + 20), 0);
    }

    void FixedUpdate()
    {
        if (isTurn)
        {
            // With the curve at 1, each step adds 8 degrees: value reaches 96 on step 12, when the
            // faces swap, and 184 on step 23, when the flip stops.
            value += curve.Evaluate(Time.time) * speed;
            gameObject.GetComponent<RectTransform>().Rotate(new Vector3(0, curve.Evaluate(Time.time) * speed, 0));
            RotateTexture();
        }
    }

    /// <summary>
    /// When isFront is true the card turns from front to back. Between 90 and 180 degrees the front
    /// is hidden and the back shown; past 180 the flip stops and rotation snaps to 180, which
    /// absorbs the overshoot. When isFront is false the same steps run in reverse, ending with a
    /// snap to 0.
    /// </summary>
    void RotateTexture()
    {
        if (isFront)
        {
            if (value >= 90 && value <= 180)
            {
                front.SetActive(false);
                back.SetActive(true);
            }
            else if (value > 180)
            {
                isTurn = false;
                value = 0;
                gameObject.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 180, 0);
            }
        }
        else
        {
            if (value >= 90 && value <= 180)
            {
                back.SetActive(false);
                front.SetActive(true);
            }
            else if (value > 180)
            {
                isTurn = false;
                value = 0;
                gameObject.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }

    /// <summary>
    /// Ignored while a flip runs, so a click during a flip cannot reverse it midway.
    /// </summary>
    void Turn()
    {
        if (!isTurn)
        {
            isTurn = true;
            isFront = true;
        }
    }

    void InvertTurn()
    {
        if (!isTurn)
        {
            isTurn = true;
            isFront = false;
        }
    }

    /// <summary>
    /// Prefixes the amount with the chip label, or with the gold label when isCoin is set. For
    /// example, "30" with isCoin becomes the gold label followed by ": 30".
    /// </summary>
    void RefreshCellPrice(string money,bool isCoin)
    {
        string moneyType;
        if (!isCoin)
        {
            moneyType=LocalizeString.LocalizeStringKey("shop_btn_chip");
        }
        else
        {
            moneyType = LocalizeString.LocalizeStringKey("shop_btn_gold1");
        }
        string finalMoney = string.Format("{0}: {1}", moneyType, money);
        priceText.text =finalMoney;
    }

    /// <summary>
    /// Builds a sprite over the whole texture with a centred pivot. A null texture starts a load
    /// effect instead, sized to frontImage's sizeDelta and placed under this cell.
    /// </summary>
    void SetTexture(Texture2D tex)
    {
        if (frontImage != null)
        {
            if (tex != null)
            {
                frontImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

            }
            else
            {
                Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector3(frontImage.GetComponent<RectTransform>().sizeDelta.x, frontImage.GetComponent<RectTransform>().sizeDelta.y), this.transform, null);
            }
        }
    }

    /// <summary>
    /// Returns early when the same type and id are already shown, so binding the same prop again
    /// neither reloads the icon nor shifts the text a second time. Type 3 and unknown types set
    /// only the id and the title.
    /// </summary>
    public void RefreshCell(XMLConfig.Prop objectInfo)
    {
        if (info != null && info.type == objectInfo.type && info.id == objectInfo.id)
        {
            return;
        }
        if (info != null)
        {
            ImmediatelyToFront();
        }
        info = objectInfo;
        productId = objectInfo.id.ToString();
        frontTitleText.text = objectInfo.name;
        switch (objectInfo.type)
        {
            case 1: ShowVip(objectInfo); break;
            case 2: ShowExp(objectInfo); break;
            case 3: break;
            case 4: ShowExpression(objectInfo); break;
            default: break;
        }
    }

    /// <summary>
    /// Sets the price and requests the icon. Then, 0.1 s later through the dispatcher, it moves
    /// backContext down by backInfo's preferred height plus 20 and fills in the description.
    /// </summary>
    void ShowVip(XMLConfig.Prop info)
    {
        XMLConfig.VIPCard vipCard = (XMLConfig.VIPCard)info;
        golden = vipCard.sellGold;
        RefreshCellPrice(vipCard.sellGold.ToString(),true);
        finishDownHandle = SetTexture;
        string url = Singleton<ServerAddressManager>.Instance.XmlResourcePath + "/" + vipCard.file460x544;
        // The callback checks this != null, so a cell destroyed before the icon arrives is left
        // alone; a null texture is dropped here.
        Singleton<StoreObjectIconCache>.Instance.LoadIcon(this, (uint)vipCard.id, Config.ObjectType.kObjectTypeVIP, url, delegate (Texture2D texture)
        {
            if (texture != null && this!=null)
            {
                SetTexture(texture);
            }
        });
        backInfo.text = info.name;

        Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 0.1f, delegate () {
            (backContext).GetComponent<RectTransform>().anchoredPosition3D = (backContext).GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, (backInfo.preferredHeight + 20), 0);
            backContext.text = vipCard.desc;
        });
    }


    /// <summary>
    /// Reads the id through the card class matching the type; type 3 and unknown types return 0.
    /// </summary>
    uint GetID(byte type)
    {
        uint result = 0;
        switch (type)
        {
            case 1: result=(uint)((XMLConfig.VIPCard)info).id; break;
            case 2: result = (uint)((XMLConfig.ExpCard)info).id; break;
            case 3: break;
            case 4: result = (uint)((XMLConfig.ExpressionCard)info).id; break;
            default:break;
        }
        return result;
    }

    /// <summary>
    /// Same steps as ShowVip, using an exp card and the exp card object type for the icon cache.
    /// </summary>
    void ShowExp(XMLConfig.Prop info)
    {
        XMLConfig.ExpCard expCard = (XMLConfig.ExpCard)info;
        golden = expCard.sellGold;
        finishDownHandle = SetTexture;
        string url = Singleton<ServerAddressManager>.Instance.XmlResourcePath + "/" + expCard.file460x544;
        Singleton<StoreObjectIconCache>.Instance.LoadIcon(this, (uint)expCard.id, Config.ObjectType.kObjectTypeExpCard, url, delegate (Texture2D texture)
        {
            if (texture != null && this != null)
            {
                SetTexture(texture);
            }
        });
        RefreshCellPrice(expCard.sellGold.ToString(), true);
        backInfo.text = info.name;

        Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 0.1f, delegate () {
            (backContext).GetComponent<RectTransform>().anchoredPosition3D = (backContext).GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, (backInfo.preferredHeight + 20), 0);
            backContext.text = expCard.desc;
        });
    }

    /// <summary>
    /// Same steps as ShowVip, using an expression card and the interactive object type for the icon
    /// cache.
    /// </summary>
    void ShowExpression(XMLConfig.Prop info)
    {
        XMLConfig.ExpressionCard expressionCard = (XMLConfig.ExpressionCard)info;
        finishDownHandle = SetTexture;
        golden = expressionCard.sellGold;
        string url = Singleton<ServerAddressManager>.Instance.XmlResourcePath + "/" + expressionCard.file460x544;
        Singleton<StoreObjectIconCache>.Instance.LoadIcon(this, (uint)expressionCard.id, Config.ObjectType.kObjectTypeInteractive, url, delegate (Texture2D texture)
        {
            if (texture != null && this != null)
            {
                SetTexture(texture);
            }
        });
        RefreshCellPrice(expressionCard.sellGold.ToString(), true);
        backInfo.text = info.name;

        Singleton<ScheduledDispatcher>.Instance.Dispatch(this, 0.1f, delegate () {
            (backContext).GetComponent<RectTransform>().anchoredPosition3D = (backContext).GetComponent<RectTransform>().anchoredPosition3D - new Vector3(0, (backInfo.preferredHeight + 20), 0);
            backContext.text = expressionCard.desc;
        });
    }

    /// <summary>
    /// Drops the handler and the sprite reference, then asks Unity to unload assets that nothing
    /// references any more.
    /// </summary>
    void OnDestroy()
    {
       finishDownHandle = null;
       if (frontImage!=null)
       {
           frontImage.sprite = null;
       }
       Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Does nothing while a flip runs or while the price reads "??".
    /// </summary>
    void Buy()
    {
        if (isTurn == false)
        {
            if (priceText.text == "??")
            {
                return;
            }

            List<uint> uids = new List<uint>();
            // The request names only the current player's id.
            uids.Add(Singleton<Player>.Instance.UserId);


            string bodyFormStr = string.Empty;
            // The template depends on the amount: 1 uses the first template, 2 to 4 the second and
            // 5 or more the third. An amount of 0 or less leaves an empty format, so the confirm
            // text is empty.
            if (golden == 1)
            {
                bodyFormStr =LocalizeString.LocalizeStringKey("shop_dialog_buy_title");
            }
            else if(golden > 1 && golden < 5)
            {
                bodyFormStr = LocalizeString.LocalizeStringKey("shop_dialog_buy_title2");
            }
            else if (golden > 4)
            {
                bodyFormStr = LocalizeString.LocalizeStringKey("shop_dialog_buy_title3");
            }
            string confirmStr = string.Format(bodyFormStr, info.name, golden.ToString());
            Singleton<BoxMangager>.Instance.CreateConfirmBox(confirmStr, null, LocalizeString.LocalizeStringKey("dialog_cancel"), LocalizeString.LocalizeStringKey("OK"), false, PopupType.StoreBuyObject, delegate(string tag, ButtonIndex index)
            {
                switch (index)
                {
                    case ButtonIndex.Right:
                        // Coins are checked when the player confirms. If they fall short, a tip
                        // appears on the store view, and only when that view exists. Otherwise
                        // isBuyObject is set before the packet is sent for one item of this type
                        // and id.
                        if (Singleton<Player>.Instance.GameCoins < (ulong)golden)
                        {
                            if (Singleton<StoreManager>.Instance.storeViewScript != null)
                            {
                                NormalTipMessage.ShowNormalTipMessage(Singleton<StoreManager>.Instance.storeViewScript.gameObject, LocalizeString.LocalizeStringKey("shop_gold_noenough"));
                            }
                        }
                        else
                        {
                            Singleton<StoreManager>.Instance.isBuyObject = true;
                            MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(PropCode.RequestBuyObjects(info.type, GetID(info.type), 1, uids));
                        }
                        break;
                    default:
                        break;
                }
            });
        }
    }
}
