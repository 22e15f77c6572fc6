/*
 * A PopupInfo that also carries one championship entry and the GameObject of the view it came
 * from, both given to the constructor.
 */
using UnityEngine;

/// <summary>
/// 带锦标赛和其所在界面的弹框信息
/// </summary>
public class ChampionshipPopupInfo : PopupInfo
{
    public GameObject userData;
    public Model.ChampionshipListInfo.ChampionshipInfo championshipInfo;

    public ChampionshipPopupInfo(GameObject gameObject, Model.ChampionshipListInfo.ChampionshipInfo info)
    {
        userData = gameObject;
        championshipInfo = info;
    }
}
