/*
 * Runs the slot-machine ranking rules popup, with three tabs for awards, points and rule text.
 * Start localizes the tab titles and award headers, loads the award-row prefab and builds award
 * rows from the manager's awardList in groups of four. It also disables the activity back button,
 * which OnDestroy re-enables. The tab buttons switch which view is active and refresh its
 * contents, and the points tab builds its ten rows from a second prefab on first use and reuses
 * them afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SlotMachineRankingRules : MonoBehaviour
{
    public GameObject RuleNode;
    public List<GameObject> SlotRuleCells;

    public Sprite[] Sprites;
    public Sprite[] TitleBtnSprites;
    public Image[] TitleBtnImg;
    public Text[] TitleBtnTxt;
    /// <summary>
    /// Filled in Start; indices match the SelectType values.
    /// </summary>
    private string[] TitleBtnTxtStr;
    public Text[] AwardTypeTxt;
    public List<Text> rulesTxtList = new List<Text>();
    private string[] rulesTxtStrList;

    public GameObject AwardsView;
    public GameObject PointsView;
    public GameObject RulesView;

    public Text slotResultTypeTxt;
    public Text slotResultToPointsTxt;

    private List<SlotMachineRankingAwardItem> rankingList;
    /// <summary>
    /// Award-row prefab, kept after loading so a later LoadRanking can skip the bundle request.
    /// </summary>
    private Object rankingCellObj;
    public GameObject rankingContentObj;
    /// <summary>
    /// Rows created by RefreshCell, tracked so RemovePrizeListCell can destroy them before a
    /// rebuild.
    /// </summary>
    private List<GameObject> prizeItemList = new List<GameObject>();

    private Color selectColor = new Color(252 / 255.0f, 248 / 255.0f, 120 / 255.0f, 255 / 255.0f);
    private Color unSelectColor = new Color32(220, 142, 32, 255);

    void Start()
    {
        TitleBtnTxtStr = new string[]{
            LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_award_list"),
            LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_points_list"),
            LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_details")
        };

        // TitleBtnTxtStr has three entries, so this loop relies on there being at most three title
        // texts.
        for (int i = 0; i < TitleBtnTxt.Length; i++)
        {
            if (TitleBtnTxt[i] != null)
            {
                TitleBtnTxt[i].text = TitleBtnTxtStr[i];
            }
        }

        for (int i = 0; i < AwardTypeTxt.Length; i++)
        {
            if (AwardTypeTxt[i] != null)
            {
                // Column 0 is the ranking header, and the other columns show amounts.
                if(i == 0)
                {
                    AwardTypeTxt[i].text = LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_ranking");
                
                    GameObjectUtility.ThaiTextFont(AwardTypeTxt[i]);
                }
                else
                {
                    // Column i shows 200 × 10^(i−1): 1 gives 200, 2 gives 2,000 and 3 gives
                    // 20,000.
                    AwardTypeTxt[i].text = NumberFormatter.ValueToStringAddCommaMoney((ulong)(200.0f * System.Math.Pow(10.0f, i - 1)), true);
                }
            }
        }

        rankingList = Singleton<SlotMachineRankingManager>.Instance.awardList;

        // LoadRanking needs the prefab, so it runs from the load callback, or at once when the
        // prefab is already held.
        if (rankingCellObj == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SlotMachineRankingAwardListItem", "slotmachinerankingawardlistitem", delegate(AssetLoadRequest requester)
            {
                if (requester != null)
                {
                    UnityEngine.Object prefabObject = requester.GetObject("SlotMachineRankingAwardListItem");
                    if (prefabObject != null)
                    {
                        rankingCellObj = prefabObject;

                        LoadRanking();
                    }
                }
            });
        }
        else
        {
            LoadRanking();
        }

        // Disabled while this popup is open; OnDestroy turns it back on.
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(false);
        }
    }
    
    private void LoadRanking()
    {
        if(rankingList == null)
        {
            Log.PrintLog("list null");
            return;
        }
        // Clears earlier rows so repeated calls don't stack duplicates.
        RemovePrizeListCell();
        int cnt = rankingList.Count;

        List<long> awardList = new List<long>();
        int index = 0;
        // Awards are taken four at a time, and each full group becomes one row labelled with the
        // ranking of its fourth item. Leftover items fewer than four make no row, so 10 entries
        // give 2 rows.
        for (int i = 0; i < cnt; i++)
        {
            awardList.Add(rankingList[i].award);
            index++;

            if (index == 4)
            {
                index = 0;

                RefreshCell(awardList, rankingList[i].ranking);
                awardList.Clear();
            }
        }
    }

    private void RefreshCell(List<long> list, int rank)
    {
        // Without a content parent, no row is created.
        if (rankingContentObj == null)
        {
            return;
        }

        var clone = Instantiate(rankingCellObj) as GameObject;

        // Scale is copied first; SetParent with false keeps local values, so the row ends up at
        // the container's scale.
        clone.transform.localScale = rankingContentObj.transform.localScale;

        clone.transform.SetParent(rankingContentObj.transform, false);

        prizeItemList.Add(clone);

        var awardCell = clone.GetComponent<SlotMachineRankingAwardCell>();
        if (awardCell != null)
        {
            awardCell.RefreshCell(list, rank);
        }
    }

    private void RemovePrizeListCell()
    {
        // Always takes index 0 until the list is empty. Destroy is deferred to the end of the
        // frame, but the list entry goes at once.
        while (prizeItemList.Count > 0)
        {
            GameObject obj = prizeItemList[0];
            UnityEngine.GameObject.Destroy(obj);
            prizeItemList.Remove(obj);
        }
    }

    private void ShowPointsRules()
    {
        if (slotResultTypeTxt != null)
        {
            slotResultTypeTxt.text = LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_slot_type");
            GameObjectUtility.ThaiTextFont(slotResultTypeTxt);
        }

        if (slotResultToPointsTxt != null)
        {
            slotResultToPointsTxt.text = LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_points");
            GameObjectUtility.ThaiTextFont(slotResultToPointsTxt);
        }

        ulong awardPoint = (ulong)(Singleton<SlotMachineRankingManager>.Instance.awardPoint);
        // Ten descriptions, one for each row built below.
        string[] txt = new string[]{
            "600",
            "400",
            "300",
            "150",
            "100",
            "50",
            "20",
            "10",
            "5",
        "2",
        };

        // The Transform array includes RuleNode itself, so a count below 3 means the rows have not
        // been built yet.
        if (RuleNode.GetComponentsInChildren<Transform>().Length < 3)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SlotMachineRankingPointListItem", "slotmachinerankingpointlistitem", delegate (AssetLoadRequest requester)
            {
                // this != null drops the callback if the popup was destroyed while loading, and
                // the count check prevents a second set of rows.
                if (requester != null && this != null && SlotRuleCells.Count == 0)
                {
                    UnityEngine.Object prefabObject = requester.GetObject("SlotMachineRankingPointListItem");
                    if (prefabObject != null)
                    {
                        int count = 10;
                        for (int i = 0; i < count; i++)
                        {
                            GameObject item = Instantiate(prefabObject) as GameObject;
                            item.transform.SetParent(RuleNode.transform, false);
                            // Rows are stacked 60 units apart, going down from the top.
                            item.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -60 * i, 0);
                            SlotRuleCells.Add(item);
                            Image bgImg = item.GetComponent<Image>();
                            // Rows 0 to 6 show the same symbol three times. Row 7 shows symbol 6
                            // twice, row 8 shows it once, and row 9 shows the localized play-slot
                            // text instead of any image.
                            if (i < 7)
                            {
                                item.GetComponent<SlotMachineRankingPointListCell>().Set(Sprites[i], Sprites[i], Sprites[i], txt[i]);
                            }
                            else if (i == 7)
                            {
                                item.GetComponent<SlotMachineRankingPointListCell>().Set(Sprites[6], Sprites[6], null, txt[i], string.Empty, string.Empty);
                                item.GetComponent<SlotMachineRankingPointListCell>().image03.enabled = false;
                            } 
                            else if (i == 8)
                            {
                                item.GetComponent<SlotMachineRankingPointListCell>().Set(Sprites[6], null, null, txt[i], string.Empty, string.Empty);
                                item.GetComponent<SlotMachineRankingPointListCell>().image02.enabled = false;
                                item.GetComponent<SlotMachineRankingPointListCell>().image03.enabled = false;
                            }
                            else if (i == 9)
                            {
                                item.GetComponent<SlotMachineRankingPointListCell>().Set(Sprites[6], null, null, txt[i], LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_play_slot"), string.Empty);
                                item.GetComponent<SlotMachineRankingPointListCell>().image01.enabled = false;
                                item.GetComponent<SlotMachineRankingPointListCell>().image02.enabled = false;
                                item.GetComponent<SlotMachineRankingPointListCell>().image03.enabled = false;
                                item.GetComponent<SlotMachineRankingPointListCell>().image02Text.enabled = true;
                            }
                            // Odd rows turn on their background image, which gives alternate
                            // shading.
                            if (bgImg != null && i % 2 != 0)
                            {
                                bgImg.enabled = true;
                            }
                        }
                    }
                }
            });
        }
        else
        {
            // When the rows already exist, only the descriptions of rows from index 3 onward are
            // set again.
            for (int i = 3; i < SlotRuleCells.Count; i++)
            {
                SlotRuleCells[i].GetComponent<SlotMachineRankingPointListCell>().Set(txt[i]);
            }
        }
    }

    /// <summary>
    /// Values double as indices into the title button arrays: Left is 0, Middle is 1 and Right is
    /// 2.
    /// </summary>
    public enum SelectType
    {
        Left,
        Middle,
        Right,
    }

    public void AwardsViewBtnChange()
    {
        TogStatus(SelectType.Left);

        AwardsView.SetActive(true);
        PointsView.SetActive(false);
        RulesView.SetActive(false);
    }

    public void PointsViewBtnChange()
    {
        TogStatus(SelectType.Middle);

        AwardsView.SetActive(false);
        PointsView.SetActive(true);
        RulesView.SetActive(false);

        ShowPointsRules();
    }

    public void RulesViewBtnChange()
    {
        TogStatus(SelectType.Right);

        AwardsView.SetActive(false);
        PointsView.SetActive(false);
        RulesView.SetActive(true);

        Rules();
    }

    private void TogStatus(SelectType select)
    {
        TitleBtnImgStatus(select);
        TitleBtnTxtColor(select);
    }

    private void TitleBtnImgStatus(SelectType type)
    {
        for (int i = 0; i < TitleBtnImg.Length; i++)
        {
            // The selected tab gets TitleBtnSprites[0] and the rest get [1]; if the selected tab's
            // image is null, no image changes.
            if(i == (int)type && TitleBtnImg[(int)type] != null)
            {
                TitleBtnImg[i].sprite = TitleBtnSprites[0];
            }
            else if (TitleBtnImg[(int)type] != null)
            {
                TitleBtnImg[i].sprite = TitleBtnSprites[1];
            }
        }
    }

    private void TitleBtnTxtColor(SelectType type)
    {
        for (int i = 0; i < TitleBtnTxt.Length; i++)
        {
            // Likewise, no text changes when the selected tab's text is null.
            if (TitleBtnTxt[(int)type] != null)
            {
                if(i == (int)type)
                {
                    TitleBtnTxt[i].gameObject.SetToggleText(true, selectColor, unSelectColor);
                }
                else
                {
                    TitleBtnTxt[i].gameObject.SetToggleText(false, selectColor, unSelectColor);
                }
            }
        }
    }

    private void Rules()
    {
        rulesTxtStrList = new string[]{
            LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_rules1"),
            LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_rules2"),
            LocalizeString.LocalizeStringKey("slot_machine_ranking_activity_rules3"),
        };

        // rulesTxtStrList has three strings, so this relies on there being at most three text
        // fields.
        for (int i = 0; i < rulesTxtList.Count; i++)
        {
            if (rulesTxtList[i] != null)
            {
                rulesTxtList[i].text = rulesTxtStrList[i];
                GameObjectUtility.ThaiTextFont(rulesTxtList[i]);
            }
        }
    }

    public void CloseBtnClick()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    void OnDestroy()
    {
        // Unloads the three bundles only while AssetManager still exists.
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("slotmachinerankingrules");

            MonoBehaviorSingleton<AssetManager>.Instance.Unload("slotmachinerankingawardlistitem");
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("slotmachinerankingpointlistitem");
        }

        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(true);
        }
    }
}
