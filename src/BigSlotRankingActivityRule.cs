/*
 * Shows the big-slot ranking rules popup. Start writes nine localized strings into txtList by
 * position, hides the activity back button and asks for the point-item prefab. When the prefab
 * loads, loadItem builds one row per points entry and then resizes RuleViews after a short delay.
 * The static PointTableBtn is shared by the two static BigSlotRankingPointTable overloads: the
 * parameterless one only submits a popup request, and the one taking a PopupInfo loads the table
 * prefab and adds the view. OnDestroy restores the back button and unloads the bundles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BigSlotRankingActivityRule : MonoBehaviour
{
    public Button CloseBtn;
    public Button BackBtn;
    /// <summary>
    /// Static so that the static loader can disable and re-enable it; it is shared by every
    /// instance.
    /// </summary>
    public static Button PointTableBtn;
    public GameObject PointContentObj;
    Object ItemObj;
    List<BigSlotRankItemModel.PointsModel> pointsList;
    string[] txtStrList;
    List<GameObject> ItemList = new List<GameObject>();
    public GameObject RuleViews;

    public List<Text> txtList = new List<Text>();

    void Start()
    {
        // Entry i of txtList receives txtStrList[i], so txtList must have at most nine entries or
        // the loop below throws. Only the fourth string is formatted, with the manager's
        // prizePlayerNum.
        txtStrList = new string[9]
        {
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_rules"),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_rules1"),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_rules2"),
           string.Format(LocalizeString.LocalizeStringKey("big_slot_ranking_activity_rules3"), Singleton<BigSlotRankActivityManager>.Instance.prizePlayerNum),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_rules4"),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_ranking"),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_pot"),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_back"),
           LocalizeString.LocalizeStringKey("big_slot_ranking_activity_table"),
        };

        // Read before the asset request so that loadItem has the list when the callback runs.
        pointsList = Singleton<BigSlotRankActivityManager>.Instance.pointsList;
        for (int i = 0; i < txtList.Count; i++)
        {
            if (txtList[i] != null)
            {
                txtList[i].text = txtStrList[i];
                GameObjectUtility.ThaiTextFont(txtList[i], null);
            }
        }


        // The callback may run later; rows are built only if the prefab object was found.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("BigSlotRankingPointItem", "bigslotrankingpointitem",
            (requester) =>
            {
                if (requester != null)
                {
                    Object objCell = requester.GetObject("BigSlotRankingPointItem");
                    if (objCell != null)
                    {
                        ItemObj = objCell;
                        loadItem();
                    }
                }
            });


        // Hides the activity back button while the rules are open; OnDestroy passes true to
        // restore it.
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(false);
        }
    }

    public void CloseBtnClick()
    {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    public void PointTableBtnClick()
    {
        BigSlotRankingPointTable();
    }

    /// <summary>
    /// Disabling the button blocks a second load while one is pending. The callback re-enables it
    /// whether or not the prefab was found, and then adds the instantiated view together with the
    /// given info.
    /// </summary>
    public static void BigSlotRankingPointTable(PopupInfo info)
    {
        if (PointTableBtn != null)
        {
            PointTableBtn.enabled = false;
        }
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("BigSlotRankingPointTabl", "bigslotrankingpointtable",
              (requester) =>
              {
                  if (PointTableBtn != null)
                  {
                      PointTableBtn.enabled = true;
                  }
                  if (requester != null)
                  {
                      Object prefabObject = requester.GetObject("BigSlotRankingPointTable");
                      if (prefabObject != null)
                      {
                          GameObject view = Instantiate(prefabObject) as GameObject;
                          Singleton<PopupsManager>.Instance.Add(view, info);
                      }
                  }
              });
    }

    /// <summary>
    /// Builds a non-queued PointTable popup request, with the scenes reset to exclude login, and
    /// hands it to PopupsManager.
    /// </summary>
    public static void BigSlotRankingPointTable()
    {
        PopupInfo info = new PopupInfo();
        info.type = PopupType.BigSlotRankingPointTable;
        info.isQueue = false;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// Clears earlier rows first, so a repeated call does not duplicate them. Each row copies the
    /// content's scale, and SetParent with false keeps its local layout values.
    /// </summary>
    private void loadItem()
    {
        if (pointsList == null)
        {
            Log.PrintLog("list null");
            return;
        }
        RemoveCells();
        int length = pointsList.Count;

        if (PointContentObj == null)
        {
            return;
        }

        for (int i = 0; i < length; i++)
        {
            GameObject item = Instantiate(ItemObj) as GameObject;
            item.transform.localScale = PointContentObj.transform.localScale;
            item.transform.SetParent(PointContentObj.transform, false);
            ItemList.Add(item);

            BigSlotRankActivityPointsCell cell = item.GetComponent<BigSlotRankActivityPointsCell>();
            cell.RefreshItem(pointsList[i]);
        }

        // The layout height is only valid after the new rows are laid out, so it is read after a
        // delay.
        StartCoroutine(RuleViewsHeiht());
    }

    IEnumerator RuleViewsHeiht()
    {
        yield return new WaitForSeconds(0.1f);
        if (RuleViews != null && PointContentObj != null)
        {
            // Adds 80 to the content height, e.g. content of 400 gives RuleViews a minimum height
            // of 480.
            RuleViews.GetComponent<LayoutElement>().minHeight = PointContentObj.GetComponent<RectTransform>().rect.height + 80;
        }
    }

    /// <summary>
    /// Destroys and removes the front item until the list is empty.
    /// </summary>
    private void RemoveCells()
    {
        while (ItemList.Count > 0)
        {
            GameObject cell = ItemList[0];
            Destroy(cell);
            ItemList.Remove(cell);
        }
    }

    private void OnDestroy()
    {
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(true);
        }
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("bigslotrankingrule");
            MonoBehaviorSingleton<AssetManager>.Instance.Unload("bigslotrankingpointitem");
        }
    }
}
