/*
 * Runs the feedback popup. Start fills the inputs from FeedbackManage's saved draft, subscribes to
 * its reload, result and image events, and loads two cell prefabs from the feedback bundle. Once
 * the report prefab arrives, it asks AMFManager for the report list; once the FAQ prefab arrives,
 * it requests the FAQ config with ShowFAQ as the callback. ReloadCells rebuilds and stacks the
 * report cells, sending checks both inputs and encodes any chosen picture, and a successful result
 * clears the form.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 问题反馈弹框：我的报告列表、FAQ和提交新反馈
/// </summary>
[RequireComponent(typeof(Popup))]
public class FeedbackView : MonoBehaviour
{
    /// <summary>
    /// 展开回复输入框的单元格的高度
    /// </summary>
    public static float showInputFieldHeight;

    public GameObject reportContent;
    public GameObject faqContent;
    public InputField titleInput;
    public InputField contextInput;
    public Button submitImage;
    public Sprite submitImgDefaultSprite;

    /// <summary>
    /// Filled by the asset callbacks in Start; ShowFAQ and ReloadCells return early while these are
    /// still null.
    /// </summary>
    private Object cellPrefab;
    private Object faqPrefab;
    /// <summary>
    /// The report cells now shown, in the order CalculatePos stacks them.
    /// </summary>
    private List<FeedbackCell> cells = new List<FeedbackCell>();

    void Start()
    {
        titleInput.text = FeedbackManage.Instance.feedbackTitle;
        contextInput.text = FeedbackManage.Instance.feedbackContext;
        FeedbackManage.Instance.ReloadFeedbackHandle += ReloadCells;
        FeedbackManage.Instance.FeedbackResultHandele += FeedbackResult;
        FeedbackManage.Instance.readFeedbackImageCompletedHandler += ReadFeedbackImageCompleted;
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("FeedbackCell", "feedback", this, (requester) =>
        {
            // this != null checks that the popup still exists when the bundle arrives. The list is
            // requested only after the prefab is set, because ReloadCells builds nothing without
            // it.
            if (requester != null && this != null)
            {
                cellPrefab = requester.GetObject("FeedbackCell");
                MonoBehaviorSingleton<AMFManager>.Instance.GetFeedbackList();
            }
        });
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("FAQCell", "feedback", this, (requester) =>
        {
            if (requester != null && this != null)
            {
                faqPrefab = requester.GetObject("FAQCell");
                // Set before the request, so even an immediate reply reaches ShowFAQ.
                Singleton<XMLResourceConfig>.Instance.FAQConfigRequestComplatedDelegate = ShowFAQ;
                Singleton<XMLResourceConfig>.Instance.RequestFAQResourceConfig();
            }
        });
    }

    void OnDestroy()
    {
        FeedbackManage.Instance.ReloadFeedbackHandle -= ReloadCells;
        FeedbackManage.Instance.FeedbackResultHandele -= FeedbackResult;
        FeedbackManage.Instance.readFeedbackImageCompletedHandler -= ReadFeedbackImageCompleted;
        // Dropping the chosen texture means a reopened popup starts without a picture.
        FeedbackManage.Instance.SelectedImgTexture = null;
        Singleton<XMLResourceConfig>.Instance.FAQConfigRequestComplatedDelegate = null;
    }

    /// <summary>The FAQ of its config file, fetched when the view opens.</summary>
    void ShowFAQ()
    {
        if (faqPrefab == null || this == null)
        {
            return;
        }
        // Items stack downward: each goes at -y, then y grows by its own height. For example,
        // heights 80 and 120 place the items at 0 and -80.
        float y = 0;
        foreach (FAQData data in FeedbackManage.Instance.faqDatas)
        {
            GameObject item = Instantiate(faqPrefab) as GameObject;
            item.transform.SetParent(faqContent.transform, false);
            FAQCell cell = item.GetComponent<FAQCell>();
            // Shows the id followed by a dot, so id 3 shows as "3.".
            cell.numberTitle.text = data.id + ".";
            cell.title.text = data.title;
            cell.context.text = data.context;
            RectTransform rect = item.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -y);
            y += rect.sizeDelta.y;
        }
    }

    void ReloadCells(List<FeedbackData.DataInfo> feedbackDatas)
    {
        if (cellPrefab == null)
        {
            return;
        }
        // Old cells are destroyed and the list cleared first, so a repeated reload does not
        // duplicate reports.
        foreach (FeedbackCell cell in cells)
        {
            Destroy(cell.gameObject);
        }
        cells.Clear();
        foreach (FeedbackData.DataInfo info in feedbackDatas)
        {
            GameObject item = Instantiate(cellPrefab) as GameObject;
            item.transform.SetParent(reportContent.transform, false);
            FeedbackCell cell = item.GetComponent<FeedbackCell>();
            cell.InitData(info);
            cells.Add(cell);
        }
        CalculatePos();
    }

    /// <summary>
    /// 同一时间只有一个单元格展开回复输入框
    /// </summary>
    public void FeedbackRemove(FeedbackRemoveType type)
    {
        if (type == FeedbackRemoveType.RemoveInputField)
        {
            foreach (FeedbackCell cell in cells)
            {
                if (cell.showInput)
                {
                    // Each open cell is closed, and its detail state is passed back unchanged.
                    cell.showInput = false;
                    cell.Reset(cell.showDetail, false);
                }
            }
        }
    }

    /// <summary>
    /// 按单元格高度从上到下排列
    /// </summary>
    public void CalculatePos()
    {
        float y = 0;
        foreach (FeedbackCell cell in cells)
        {
            RectTransform rect = cell.GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -y);
            // Uses totalHeight, so an expanded cell takes its full space. The content height
            // becomes the sum, for example 100 + 160 = 260.
            y += cell.totalHeight;
        }
        RectTransform content = reportContent.GetComponent<RectTransform>();
        content.sizeDelta = new Vector2(content.sizeDelta.x, y);
    }

    public void AddPictureClick()
    {
        // Clears isReplyAddPicture before the picker opens on the DontDestory object; nothing
        // happens if that object is absent.
        FeedbackManage.Instance.isReplyAddPicture = false;
        GameObject dontDestoryObj = GameObject.Find("DontDestory");
        if (dontDestoryObj != null)
        {
            dontDestoryObj.GetComponent<GetPhoto>().GetImage();
        }
    }

    void ReadFeedbackImageCompleted(Texture2D texture2d)
    {
        submitImage.GetComponent<Image>().sprite = Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f));
    }

    public void SendClick()
    {
        // The title is checked first; an empty title shows its tip and returns before the content
        // is checked.
        if (string.IsNullOrEmpty(titleInput.text))
        {
            NormalTipMessage.ShowNormalTipMessage(titleInput.gameObject, LocalizeString.LocalizeStringKey("faq_title_not_empty"));
            return;
        }
        if (string.IsNullOrEmpty(contextInput.text))
        {
            NormalTipMessage.ShowNormalTipMessage(contextInput.gameObject, LocalizeString.LocalizeStringKey("faq_content_not_empty"));
            return;
        }
        // pic stays null when no image is chosen; otherwise the PNG bytes go through
        // AmfLog.ByteToString.
        string pic = null;
        if (FeedbackManage.Instance.SelectedImgTexture != null)
        {
            pic = AmfLog.ByteToString(FeedbackManage.Instance.SelectedImgTexture.EncodeToPNG());
        }
        FeedbackManage.Instance.SendFeedback(titleInput.text, contextInput.text, pic);
    }

    void FeedbackResult(bool result)
    {
        // Only success clears the form and the image; on failure the typed text stays.
        if (result)
        {
            titleInput.text = string.Empty;
            contextInput.text = string.Empty;
            FeedbackManage.Instance.SelectedImgTexture = null;
            submitImage.GetComponent<Image>().sprite = submitImgDefaultSprite;
            Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("faq_send_success"));
        }
    }

    public void Close()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }
}
