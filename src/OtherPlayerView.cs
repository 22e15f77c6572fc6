/*
 * Fills another player's popup from info in Start: it passes the user id to a child
 * InteractionView and shows the nickname and the chips as a "$" KMB value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 其他玩家的信息弹窗
/// </summary>
public class OtherPlayerView : MonoBehaviour
{
    [SerializeField] private Text nickNameText;
    [SerializeField] private Text chipsText;

    public Model.PlayerStatusInfo info;

    void Start()
    {
        // info must be set before Start runs; otherwise every field stays unfilled.
        if (info == null)
        {
            return;
        }
        InteractionView interactions = GetComponentInChildren<InteractionView>();
        if (interactions != null)
        {
            interactions.uid = info.userId;
        }
        if (nickNameText != null)
        {
            nickNameText.text = info.nickName;
        }
        if (chipsText != null)
        {
            chipsText.text = NumberFormatter.ValueToStringIntKMB((uint)info.totleMoney, true);
        }
    }
}
