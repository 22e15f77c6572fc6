/*
 * Opens three room-only popups (another player's profile, the player's own profile and a report
 * form) and shows the server's answer to a report. Each popup takes two steps. A data overload
 * stores its target in a field and queues a PopupInfo with PopupsManager. The PopupInfo overload
 * then loads the asset bundle, instantiates the prefab and copies that field into it. The field is
 * read only when the load finishes, so the most recent call wins. Reported uids are kept so later
 * checks can see them.
 */
using UnityEngine;
using System.Collections;
using Model;
using System.Collections.Generic;

public class PlayerInfoManager : Singleton<PlayerInfoManager> {
    public PlayerInfoManager () {
        // Subscribes once, when the singleton is built, so every AMF reply reaches
        // AmfCallbackMethod for as long as this object lives.
        MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
    }

    public const string playerInfoViewName = "OtherPlayerView";
    public const string selfInfoAssetName = "RoomSelfProfile";
    public const string playerInfoAssetBundleName = "playerinfoview";
    public const string myInfoAssetBundleName = "roomselfprofile";
    public const string reportBundleName = "reportview";
    public const string reportView = "ReportView";
    public const string female = "icon_female";
    public const string male = "icon_man";

    /// <summary>
    /// Holds boxed uint values; Contains compares them by value, so a uid matches however it was
    /// boxed.
    /// </summary>
    ArrayList reportUids = new ArrayList();


    public PlayerStatusInfo touchedOtherPlayerInfo;

	public uint touchedUserId;

    public void ShowPlayerInfoView(PlayerStatusInfo info)
    {
        // Stored before queueing because the prefab is built later, in the PopupInfo overload,
        // which copies this value into the view.
        touchedOtherPlayerInfo = info;
        PopupInfo popupInfo = new PopupInfo();
        popupInfo.type = PopupType.OtherPlayerInfoView;
        popupInfo.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(popupInfo);

    }

	public void ShowPlayerInfoView( PopupInfo info )
	{
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(
            playerInfoViewName, playerInfoAssetBundleName,
            delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                // With no stored info the bundle still loads, but no view is created.
                if (touchedOtherPlayerInfo != null)
                {
                    var prefab = requester.GetObject(playerInfoViewName);
                    if (prefab != null)
                    {
                        GameObject go = Object.Instantiate(prefab) as GameObject;
                        go.name = playerInfoViewName;
                        Singleton<PopupsManager>.Instance.Add(go, info);
                        go.GetComponent<OtherPlayerView>().info = touchedOtherPlayerInfo;
                    }
                }
            }
        });
    }

    public void ClosePlayerInfoView()
    {
        Singleton<PopupsManager>.Instance.Remove(playerInfoViewName);
    }

	public void ShowSelfInfoView()
	{
        PopupInfo popupInfo = new PopupInfo();
        popupInfo.type = PopupType.SelfInfoView;
        popupInfo.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(popupInfo);
    }
	
	public void ShowSelfInfoView( PopupInfo info )
	{
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(
            selfInfoAssetName, myInfoAssetBundleName,
            delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                var prefab = requester.GetObject(selfInfoAssetName);
                if (prefab != null)
                {
                    GameObject go = Object.Instantiate(prefab) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(go, info);
                }
            }
        });
    }


    #region report user

    public void ShowReportView(uint userId)
    {
        touchedUserId = userId;
        PopupInfo popupInfo = new PopupInfo();
        // Unlike the two profile popups, this one is flagged not to queue.
        popupInfo.isQueue = false;
        popupInfo.type = PopupType.ReportView;
        popupInfo.ResetApplyScenes_OnlyInRoom();
        Singleton<PopupsManager>.Instance.Add(popupInfo);
    }

    public void ShowReportView(PopupInfo info)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(
             reportView, reportBundleName,
            delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                var prefab = requester.GetObject(reportView);
                if (prefab != null)
                {
                    GameObject go = Object.Instantiate(prefab) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(go, info);
                    // Set right after Instantiate and Add in the same callback, so userId is in
                    // place before Report can be pressed.
                    go.GetComponent<ReportView>().userId = touchedUserId;
                }
            }
        });
    }


    public void AddReprotUids(uint uid)
    {
        // Duplicates are skipped, so each uid appears once.
        if (!reportUids.Contains(uid))
        {
            reportUids.Add(uid);
        }
    }

    public bool IsReprotedUid(uint uid)
    {
        return reportUids.Contains(uid);
    }

    void AmfCallbackMethod(string className, string methodName, object data)
    {
        switch (className)
        {
            case "TexasFeedback":
                // Other methods of TexasFeedback, and all other classes, fall through untouched.
                switch (methodName)
                {
                    case "userComplaints":
                        var dict = (IDictionary)data;
                        // returnNo arrives as an object that is turned into text and parsed, so a
                        // missing key or a non-numeric value throws here. A value of 0 shows the
                        // success banner; any other value, such as 1, shows the failure banner.
                        var returnNo = int.Parse(dict["returnNo"].ToString());
                        if (returnNo == 0)
                        {
                            Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("report_success"));
                        }
                        else
                        {
                            Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("report_fail"));
                        }
                        break;
                }
                break;
        }
    }
    #endregion
}
