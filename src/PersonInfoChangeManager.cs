/*
 * Runs the nickname change. The static Show methods open confirm boxes, and a right-button press
 * calls ChangeName, which remembers the name and uploads it over AMF. The AMF reply, caught by the
 * callback hooked in the constructor, applies the name to Player only if returnNo is 0. A
 * successful picture-upload reply also marks the player's picture as uploaded.
 */
using System.Collections;

/// <summary>
/// 修改昵称：确认、选择 Facebook 名字，以及服务器的修改结果
/// </summary>
public class PersonInfoChangeManager : Singleton<PersonInfoChangeManager>
{
    /// <summary>
    /// 1 修改为输入的昵称，2 使用 Facebook 名字
    /// </summary>
    public int NameChangeType = 1;
    /// <summary>
    /// 已经改过名，再改需要确认
    /// </summary>
    public bool isChangeName;

    /// <summary>
    /// Holds the requested name between the upload and its reply, which is judged only by returnNo;
    /// a second request sent before the reply overwrites it.
    /// </summary>
    private string newNickName;

    public PersonInfoChangeManager()
    {
        // Subscribes once per instance; the manager then sees every AMF reply and filters by class
        // and method name.
        MonoBehaviorSingleton<AMFManager>.Instance.AmfCallbackDelegate += AmfCallbackMethod;
    }

    void ChangeName(string nickName, string gender, string city)
    {
        newNickName = nickName;
        MonoBehaviorSingleton<AMFManager>.Instance.UploadPlayerInfo(nickName, gender, city);
    }

    static bool Succeeded(object data)
    {
        IDictionary reply = data as IDictionary;
        // A null reply, or one that is not a dictionary, counts as a failure.
        return reply != null && System.Convert.ToInt32(reply["returnNo"]) == 0;
    }

    void AmfCallbackMethod(string className, string methodName, object data)
    {
        if (className != AMFKeys.AMF_CLASS_TEXASUSER)
        {
            return;
        }
        if (methodName == AMFKeys.AMF_METHOD_TEXASUSER_UPDATEUSERINFO)
        {
            if (Succeeded(data))
            {
                Singleton<Player>.Instance.NickName = newNickName;
                Singleton<Player>.Instance.playerInfo.nickName = newNickName;
                // Marks that a name was changed, so the next confirmation uses the "again" text.
                isChangeName = true;
            }
            else
            {
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("change_name_fail"));
            }
        }
        else if (methodName == AMFKeys.AMF_METHOD_TEXASUSER_UPLAODUSERPIC)
        {
            if (Succeeded(data))
            {
                // 上传的头像：用户类型加上上传标记
                Singleton<Player>.Instance.playerInfo.userType = (byte)(Singleton<Player>.Instance.playerInfo.userType | 0x80);
                Singleton<PlayerIconCache>.Instance.ClearPlayerIcon(Singleton<Player>.Instance.UserId);
            }
        }
    }

    /// <summary>
    /// 确认修改昵称
    /// </summary>
    public static void ShowSureChangeNameTip(PopupInfo info)
    {
        // The cast throws if another PopupInfo type is passed.
        SureChangeNamePopupInfo nameInfo = (SureChangeNamePopupInfo)info;
        PersonInfoChangeManager manager = Singleton<PersonInfoChangeManager>.Instance;
        // The name is fixed when the box opens: NameChangeType 2 takes the Facebook name, and any
        // other value takes the typed one.
        string nickName = manager.NameChangeType == 2 ? Singleton<Player>.Instance.FacebookName : nameInfo.nickName;
        string content = string.Format(LocalizeString.LocalizeStringKey(manager.isChangeName ? "change_name_sure_again" : "change_name_sure"), nickName);
        Singleton<BoxMangager>.Instance.CreateConfirmBox(content, string.Empty, false, PopupType.SureChangeNameTip, delegate(string tag, ButtonIndex index)
        {
            // Only the right button sends the change; any other index does nothing.
            if (index == ButtonIndex.Right)
            {
                manager.ChangeName(nickName, nameInfo.gender, nameInfo.city);
            }
        });
    }

    /// <summary>
    /// 选择 Facebook 名字（右）或保留昵称（左）
    /// </summary>
    public static void ShowSelectNameTip(PopupInfo info)
    {
        SelectNameTipPopupInfo nameInfo = (SelectNameTipPopupInfo)info;
        string facebookName = Singleton<Player>.Instance.FacebookName;
        string content = string.Format(LocalizeString.LocalizeStringKey("change_name_select"), facebookName);
        Singleton<BoxMangager>.Instance.CreateConfirmBox(content, string.Empty, false, PopupType.SelectNickNameTip, delegate(string tag, ButtonIndex index)
        {
            if (index == ButtonIndex.Right)
            {
                Singleton<PersonInfoChangeManager>.Instance.ChangeName(facebookName, nameInfo.gender, nameInfo.city);
            }
        });
    }

    /// <summary>
    /// 不能再改名
    /// </summary>
    public static void ShowCantChangeNameTip(PopupInfo info)
    {
        Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("change_name_cant"), string.Empty, false, PopupType.CantChangeNickNameTip, null, info);
    }
}
