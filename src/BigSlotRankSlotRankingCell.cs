/*
 * One reusable row of the slot-side ranking list. RefreshCell writes the prize and points, shows a
 * medal sprite for the top three zero-based rankings and loads the player's photo.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigSlotRankSlotRankingCell : ReusingScrollViewCell
{
    public Image rankImg;
    public Image playerIcon;
    public Text PrizeTxt;
    public Text PointTxt;

    public Sprite[] rankSprites;

    BigSlotRankItemModel rankingItem;
    public Sprite playerIconSprite;
    public void RefreshCell(BigSlotRankItemModel item)
    {
        // Reference comparison: when the scroll view refreshes a cell that already shows this same
        // item object, nothing is redrawn.
        if (item == rankingItem)
        {
            return;
        }
        if (playerIconSprite != null)
        {
            playerIcon.GetComponent<Image>().sprite = playerIconSprite;
        }
        rankingItem = item;
        if (PrizeTxt != null)
        {
            PrizeTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)item.bonus, true);
        }
        if (PointTxt != null)
        {
            PointTxt.text = LocalizeString.LocalizeStringKey("big_slot_ranking_activity_points") + ": " + NumberFormatter.ValueToStringAddCommaMoney((ulong)item.point, false);
        }
        // Medals are used only when exactly three sprites are assigned. Rankings are zero-based,
        // so ranking 0 gets rankSprites[0], and ranking 3 or higher hides the image.
        if (rankImg != null && rankSprites.Length == 3)
        {
            if (item.ranking == 0)
            {
                rankImg.gameObject.SetActive(true);
                rankImg.sprite = rankSprites[0];
            }
            else if (item.ranking == 1)
            {
                rankImg.gameObject.SetActive(true);
                rankImg.sprite = rankSprites[1];
            }
            else if (item.ranking == 2)
            {
                rankImg.gameObject.SetActive(true);
                rankImg.sprite = rankSprites[2];
            }
            else
            {
                rankImg.gameObject.SetActive(false);
            }
        }
        LoadPhoto photo = playerIcon.GetComponent<LoadPhoto>();
        // A photo is loaded only when both utype and uid are present. The current user's own photo
        // uses their own sex; other users' icons are fetched from the web. Non-numeric uid or
        // utype text makes Parse throw.
        if (!string.IsNullOrEmpty(item.utype) && !string.IsNullOrEmpty(item.uid))
        {
            if (uint.Parse(item.uid) == Singleton<Player>.Instance.UserId)
            {
                photo.RefreshPlayerPhoto(byte.Parse(item.utype), uint.Parse(item.uid), item.username, Singleton<Player>.Instance.playerInfo.sex);
            }
            else
            {
                photo.GetIconFromWWW(byte.Parse(item.utype), uint.Parse(item.uid), item.username);
            }
        }
    }
}
