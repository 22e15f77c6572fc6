/*
 * Lays out one collapsible feedback entry in a vertical list by stacking its parts from the top
 * and adding each one's height to totalHeight. Tapping the cell flips showDetail. When the cell
 * opens, it asks the server for details and waits for FeedbackManage to raise
 * ShowFeedbackDetailHandle, which calls UnfoldCell and lays the cell out again through Reset.
 * Reset is the central layout routine: each part it places uses the current totalHeight as its top
 * edge, so the order of placement matters. Replies go out through FeedbackManage, with an optional
 * PNG-encoded picture taken from the shared ReplySelectedImgTexture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedbackCell : BaseView
{
    public delegate void TouchedFeedbackCell(FeedbackData.DataInfo info, bool detail);

    public TouchedFeedbackCell touchedFeedbackCellDelegate;

    public GameObject stateTextObject;
    public GameObject problemContext;
    public GameObject replyInputObj;
    public GameObject sendObj;
    public GameObject problemFlag;
    public GameObject unsolvedFlag;
    public Button touchBtn;
    public Button replyBtn;
    public Text title;

    private FeedbackData.DataInfo dataInfo;
    public GameObject line;
    /// <summary>
    /// Running height of the laid-out content in layout units. Reset rebuilds it from zero, and
    /// each placed part adds its own height plus spacing.
    /// </summary>
    public float totalHeight = 0;

    public GameObject prefab;
    public bool showDetail = false;
    public bool showInput = false;

    private GameObject feedbackViewObj;

    /// <summary>
    /// Holds the sub-cells created by ShowSubInfo. RemoveAllSubCells destroys them before each
    /// relayout, so repeated Reset calls do not stack duplicate sub-cells.
    /// </summary>
    private List<GameObject> subcells = new List<GameObject>();


    private LoadEffect loadEffect = null;

    protected override void Init()
    {
        touchBtn.onClick.AddListener(TouchedCell);
        replyBtn.onClick.AddListener(ShowInputField);
        sendObj.GetComponent<Button>().onClick.AddListener(SendReplyInfo);
        // The view is found by instance name. After this cell's height changes, its FeedbackView
        // component is asked to reposition the cells.
        feedbackViewObj = GameObject.Find("FeedbackView(Clone)");
        stateTextObject.GetComponent<Text>().text = LocalizeString.LocalizeStringKey("feedback_click_open");
        replyBtn.GetComponent<Text>().text = LocalizeString.LocalizeStringKey("faq_replied");

        GameObjectUtility.ThaiTextFont(stateTextObject.GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(replyBtn.GetComponent<Text>());

        if (submitImage != null)
        {
            // Tapping the picture button marks the reply as carrying a picture and subscribes to
            // the image-chosen event. Removing the handler before adding it keeps only one
            // subscription when the button is tapped repeatedly.
            submitImage.onClick.AddListener(() =>
            {
                FeedbackManage.Instance.isReplyAddPicture = true;
                FeedbackManage.Instance.replyFeedbackImageCompletedHandler -= ReadFeedbackImageCompleted;
                FeedbackManage.Instance.replyFeedbackImageCompletedHandler += ReadFeedbackImageCompleted;

                GameObject dontDestoryObj = GameObject.Find("DontDestory");
                if (dontDestoryObj != null)
                {
                    dontDestoryObj.GetComponent<GetPhoto>().GetImage();
                }
            });
        }
    }

    public Button submitImage;
    public Sprite submitImgDefaultSprite;

    public void SetTexture()
    {
        if (FeedbackManage.Instance.ReplySelectedImgTexture != null)
        {
            // Wraps the whole selected texture in a sprite with a centred pivot, so it previews on
            // the submit button.
            Sprite sprite = Sprite.Create(FeedbackManage.Instance.ReplySelectedImgTexture, new Rect(0, 0, FeedbackManage.Instance.ReplySelectedImgTexture.width, FeedbackManage.Instance.ReplySelectedImgTexture.height), new Vector2(0.5f, 0.5f));
            submitImage.GetComponent<Image>().sprite = sprite;
        }
    }

    public void InitData(FeedbackData.DataInfo info)
    {
        dataInfo = info;
        title.text = info.nickName + ":" + info.question;
        problemContext.GetComponent<Text>().text = info.content + " ( " + LocalizeTime.TimeFormatYMDHM(System.Convert.ToInt64(info.questionTime)) + " )";
        GameObjectUtility.ThaiTextFont(title);
        GameObjectUtility.ThaiTextFont(problemContext.GetComponent<Text>());
        // State "0" shows problemFlag and "1" shows unsolvedFlag; any other value shows neither.
        // Neither flag is switched off here.
        if (info.state == "0")
        {
            problemFlag.SetActive(true);
        }
        else if (info.state == "1")
        {
            unsolvedFlag.SetActive(true);
        }
        // A new cell starts collapsed, showing only the title and the tap hint.
        Reset(false, false);
    }
    private void OnDisable()
    {
        // Unsubscribing here stops the singleton from calling into a disabled cell.
        FeedbackManage.Instance.replyFeedbackImageCompletedHandler -= ReadFeedbackImageCompleted;
        FeedbackManage.Instance.ShowFeedbackDetailHandle -= UnfoldCell;
    }
    public void ReadFeedbackImageCompleted(Texture2D texture2d)
    {
        SetTexture();
    }

    /// <summary>
    /// Rebuilds the whole layout from zero. Collapsed example: a title of height 30 gives 13+30=43;
    /// adding 12 gives 55, where the hint's top sits; a hint of height 24 then gives 55+20+24=99
    /// for the line; adding 22 makes the total 121.
    /// </summary>
    public void Reset(bool isShowDetail, bool isShowInput)
    {
        RemoveAllSubCells();
        totalHeight = 0;
        float titleHeight = title.preferredHeight;
        totalHeight += 13 + titleHeight;
        title.GetComponent<RectTransform>().sizeDelta = new Vector2(title.GetComponent<RectTransform>().sizeDelta.x, titleHeight);
        if (isShowDetail)
        {
            totalHeight += 20;
            problemContext.SetActive(true);
            float problemHeight = problemContext.GetComponent<Text>().preferredHeight;
            problemContext.GetComponent<RectTransform>().sizeDelta = new Vector2(title.GetComponent<RectTransform>().sizeDelta.x, problemHeight);
            totalHeight += problemHeight;

            // Saves the height before the sub-cells, so the input branch can place them again from
            // the same top after clearing the ones just requested.
            float checkHeight = totalHeight;
            // ShowSubInfo adds each sub-cell's height inside its asset-load callback, so the
            // placements below include those heights only if that callback has already run.
            ShowSubInfo();

            if (isShowInput)
            {
                // Passes RemoveInputField to the list view before this cell opens its own reply
                // input.
                feedbackViewObj.GetComponent<FeedbackView>().FeedbackRemove(FeedbackRemoveType.RemoveInputField);
                totalHeight = checkHeight;
                showDetail = true;
                RemoveAllSubCells();
                ShowSubInfo();
                replyBtn.gameObject.SetActive(false);
                showInput = true;
                // Hands the height where the input block starts to FeedbackView through a static
                // field.
                FeedbackView.showInputFieldHeight = totalHeight;
                ShowReply();
            }
            else
            {
                // Fits the reply button's width to its text and puts it at the current bottom,
                // with 18 units of spacing below it.
                float btnHeight = replyBtn.GetComponent<RectTransform>().sizeDelta.y;
                replyBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(replyBtn.GetComponent<Text>().preferredWidth, btnHeight);
                replyBtn.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(replyBtn.GetComponent<RectTransform>().anchoredPosition3D.x, -totalHeight, 0);
                totalHeight += 18 + btnHeight;
            }
            // Puts the separator line under the last part and leaves 22 units below it.
            line.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -totalHeight, 0);
            totalHeight += 22;

            // Only the expanded branch repositions the list. The collapsing callers TouchedCell
            // and SendReplyInfo call CalculatePos themselves, while InitData does not.
            feedbackViewObj.GetComponent<FeedbackView>().CalculatePos();
        }
        else
        {
            // The collapsed branch hides the body and all reply widgets and shows only the tap
            // hint.
            stateTextObject.SetActive(true);
            replyBtn.gameObject.SetActive(false);
            replyInputObj.SetActive(false);
            sendObj.SetActive(false);
            problemContext.SetActive(false);
            totalHeight += 12;
            float textHeight = stateTextObject.GetComponent<Text>().preferredHeight;
            stateTextObject.GetComponent<RectTransform>().sizeDelta = new Vector2(stateTextObject.GetComponent<RectTransform>().sizeDelta.x, textHeight);
            stateTextObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(stateTextObject.GetComponent<RectTransform>().anchoredPosition3D.x, -totalHeight, 0);
            totalHeight += 20 + textHeight;
            line.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -totalHeight, 0);
            totalHeight += 22;
        }
    }

    /// <summary>
    /// Places the input at totalHeight and the send button below it. Example with input height 100,
    /// send height 40 and top T: T goes to T+50, then adding 30+50+20 puts the send button at
    /// T+150, and adding 40+20 gives T+210.
    /// </summary>
    private void ShowReply()
    {
        replyInputObj.SetActive(true);
        sendObj.SetActive(true);
        problemContext.SetActive(true);
        // The first Text found under the input object is treated as its placeholder label.
        GameObjectUtility.ThaiTextFont(replyInputObj.GetComponentsInChildren<Text>()[0]);
        GameObjectUtility.ThaiTextFont(sendObj.GetComponentInChildren<Text>());
        replyInputObj.GetComponentsInChildren<Text>()[0].text = LocalizeString.LocalizeStringKey("faq_content");
        sendObj.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("faq_send");
        replyInputObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(replyInputObj.GetComponent<RectTransform>().anchoredPosition3D.x, -totalHeight, 0);
        float replyInputObjHeight = replyInputObj.GetComponent<RectTransform>().sizeDelta.y;
        totalHeight += replyInputObjHeight / 2;

        float sendObjHeight = sendObj.GetComponent<RectTransform>().sizeDelta.y;
        totalHeight += 30 + replyInputObjHeight / 2 + sendObjHeight / 2;
        sendObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(sendObj.GetComponent<RectTransform>().anchoredPosition3D.x, -totalHeight, 0);
        totalHeight += 40 + sendObjHeight / 2;
    }

    private void ShowSubInfo()
    {
        stateTextObject.SetActive(false);
        replyBtn.gameObject.SetActive(true);
        // Loads the sub-cell prefab from the "feedback" bundle and creates one sub-cell for each
        // entry in subDatas. Nothing is added if the request or the prefab comes back null.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("FeedbackSubCell", "feedback", (AssetLoadRequest requester) =>
        {
            if (requester != null)
            {
                Object objPrefabs = requester.GetObject("FeedbackSubCell");
                if (objPrefabs != null)
                {
                    for (int i = 0; i < dataInfo.subDatas.Count; i++)
                    {
                        GameObject item = Instantiate(objPrefabs) as GameObject;
                        item.transform.SetParent(this.gameObject.transform, false);
                        FeedbackData.SubDataInfo sInfo = dataInfo.subDatas[i] as FeedbackData.SubDataInfo;
                        // Each sub-cell is placed at the current bottom before its own height is
                        // added.
                        item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(item.GetComponent<RectTransform>().anchoredPosition3D.x, -totalHeight, 0);
                        item.GetComponent<FeedbackSubCell>().Refresh(sInfo);
                        // Reads the height only after Refresh has sized the sub-cell to its text.
                        // Two sub-cells of height 40 and 60, starting at 100, land at 100 and 161,
                        // and the total ends at 222.
                        totalHeight += 21 + item.GetComponent<RectTransform>().sizeDelta.y;
                        subcells.Add(item);
                    }
                }
            }
        });
    }

    /// <summary>
    /// A separate layout path that does not use totalHeight. The first sub-cell sits at -145; each
    /// later one is shifted by a further half of its height; each adds its height plus 8. Sizes 20
    /// and 30 land at -145 and -188, and the cell height becomes 211. Sub-cells made here are not
    /// added to subcells, so RemoveAllSubCells does not remove them.
    /// </summary>
    public void RefreshData(FeedbackData.DataInfo info, GameObject subCellPrfb)
    {
        float hPos = 145;
        int subCellCount = 0;

        foreach (FeedbackData.SubDataInfo sInfo in info.subDatas)
        {
            GameObject subCell = GameObject.Instantiate(subCellPrfb);
            FeedbackSubCell subCellView = subCell.GetComponent<FeedbackSubCell>();

            subCell.transform.SetParent(this.gameObject.transform, false);
            subCellView.Refresh(sInfo);
            RectTransform rect = subCell.GetComponent<RectTransform>();
            if (subCellCount == 0)
            {
                rect.anchoredPosition = new Vector2(31, -hPos);
            }
            else
            {
                rect.anchoredPosition = new Vector2(31, -hPos - rect.sizeDelta.y / 2);
            }
            hPos = hPos + rect.sizeDelta.y;
            hPos += 8;
            subCellCount += 1;
        }
        RectTransform trans = this.gameObject.GetComponent<RectTransform>();
        // The cell's own height becomes the final hPos.
        trans.sizeDelta = new Vector2(trans.sizeDelta.x, hPos);

        if (subCellCount > 0)
        {
            showDetail = true;
        }
        else
        {
            showDetail = false;
        }
    }

    /// <summary>
    /// Ends any running load effect and flips showDetail. Opening shows a load effect, subscribes
    /// UnfoldCell and requests details by id, and the relayout waits for that response. Closing
    /// unsubscribes and collapses at once.
    /// </summary>
    public void TouchedCell()
    {
        FinishLoad();
        loadEffect = null;
        showDetail = !showDetail;
        if (showDetail)
        {
            loadEffect = LoadEffectManage.Instance.LoadEffect(new Vector2(200, -200), GameObject.Find("MyreportPaging").transform);
            FeedbackManage.Instance.ShowFeedbackDetailHandle += UnfoldCell;
            MonoBehaviorSingleton<AMFManager>.Instance.GetFeedbackDetail(dataInfo.id);
        }
        else
        {
            FeedbackManage.Instance.ShowFeedbackDetailHandle -= UnfoldCell;
            Reset(showDetail, false);
            feedbackViewObj.GetComponent<FeedbackView>().CalculatePos();
        }
    }

    /// <summary>
    /// One-shot handler: it unsubscribes itself, so a later detail response does not unfold this
    /// cell again. It lays out using the current showDetail.
    /// </summary>
    private void UnfoldCell()
    {
        FinishLoad();
        loadEffect = null;
        FeedbackManage.Instance.ShowFeedbackDetailHandle -= UnfoldCell;
        Reset(showDetail, false);
    }

    private void FinishLoad()
    {
        if (loadEffect != null)
        {
            loadEffect.FinishLoad();
        }
    }


    /// <summary>
    /// The list entry is removed right away, even though the GameObject is destroyed later in the
    /// frame, so the loop ends.
    /// </summary>
    public void RemoveAllSubCells()
    {
        while (subcells.Count > 0)
        {
            GameObject subcell = subcells[0];
            Destroy(subcell);
            subcells.Remove(subcell);
        }
    }

    private void SendReplyInfo()
    {
        // Reads the text shown by the input's text component. An empty reply shows a tip and
        // stops.
        string replyStr = replyInputObj.GetComponent<InputField>().textComponent.text;
        if (string.IsNullOrEmpty(replyStr))
        {
            NormalTipMessage.ShowNormalTipMessage(replyInputObj, LocalizeString.LocalizeStringKey("faq_content_not_empty"));
            return;
        }

        // With a picture, the reply is sent by a coroutine after encoding. Without one, it is sent
        // now and the input is cleared. Either way, the cell collapses straight away below.
        if (FeedbackManage.Instance.ReplySelectedImgTexture != null)
        {
            GetPictureHex();
        }
        else
            FeedbackManage.Instance.ReplyFeedback(dataInfo.id, replyStr, () =>
            {
                replyInputObj.GetComponent<InputField>().text = string.Empty;
            });
        Reset(false, false);
        showDetail = false;
        feedbackViewObj.GetComponent<FeedbackView>().CalculatePos();
    }


    public void GetPictureHex()
    {
        if (FeedbackManage.Instance.ReplySelectedImgTexture != null)
        {
            byte[] bytes = FeedbackManage.Instance.ReplySelectedImgTexture.EncodeToPNG();
            StartCoroutine(ByteToHexString(bytes));
        }
    }

    /// <summary>
    /// Converts the PNG bytes, then waits one frame, because Unity treats any yielded plain object
    /// as a one-frame wait. After that it sends the reply text as it reads at that moment. The
    /// callback clears the input and restores the default picture sprite.
    /// </summary>
    IEnumerator ByteToHexString(byte[] bytes)
    {
        string pic = AmfLog.ByteToString(bytes);
        yield return pic;
        FeedbackManage.Instance.ReplyFeedbackWithPicture(dataInfo.id, replyInputObj.GetComponent<InputField>().textComponent.text, pic, () =>
        {
            replyInputObj.GetComponent<InputField>().text = string.Empty;
            submitImage.GetComponent<Image>().sprite = submitImgDefaultSprite;
        });
    }

    private void ShowInputField()
    {
        // Opens the reply input while keeping the current showDetail.
        Reset(showDetail, true);
    }
}
