/*
 * Fills one row of the slot-machine ranking list from a SlotMachineRankingItem and chooses its
 * colours by whether the activity is running. Text fields may be left unassigned, so each is
 * null-checked before use. Rows alternate background by ranking parity, and the top three rows get
 * cup icons only once the activity has stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotMachineRankingCell : ReusingScrollViewCell
{
    public Text rankingTxt;
    public Text awardTxt;
    public Text playerNameTxt;
    public Sprite[] CupSprites;
    public Image PrizeCupImg;

    public void RefreshCell(SlotMachineRankingItem item)
    {
        if (rankingTxt != null)
        {
            // ranking is zero-based, so 0 is shown as "1".
            rankingTxt.text = (item.ranking + 1) + string.Empty;
        }

        if (awardTxt != null)
        {
            // points is cast to ulong before formatting with thousands separators.
            awardTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)item.points, false);
        }

        if (playerNameTxt != null)
        {
            playerNameTxt.text = item.playerName;
            GameObjectUtility.TextReplacePoint(playerNameTxt, 400);
            GameObjectUtility.ThaiTextFont(playerNameTxt);
        }

        // isActivityStop 0 is the running state: darker brown text and dark red even rows.
        if (Singleton<SlotMachineRankingManager>.Instance.isActivityStop == 0)
        {
            if (rankingTxt != null)
            {
                rankingTxt.color = new Color(177 / 255.0f, 120 / 255.0f, 65 / 255.0f, 255 / 255.0f);
            }

            if (awardTxt != null)
            {
                awardTxt.color = new Color(177 / 255.0f, 120 / 255.0f, 65 / 255.0f, 255 / 255.0f);
            }

            if (playerNameTxt != null)
            {
                playerNameTxt.color = new Color(177 / 255.0f, 120 / 255.0f, 65 / 255.0f, 255 / 255.0f);
            }

            // Odd rows get alpha 0, which leaves the row background fully transparent.
            if (item.ranking % 2 == 0)
            {
                gameObject.GetComponent<Image>().color = new Color32(97, 2, 2, 255);
            }
            else
            {
                gameObject.GetComponent<Image>().color = new Color32(145, 66, 35, 0);
            }
        }
        else
        {
            // Stopped state: lighter gold text and opaque brown even rows.
            if (rankingTxt != null)
            {
                rankingTxt.color = new Color(240 / 255.0f, 180 / 255.0f, 90 / 255.0f, 255 / 255.0f);
            }

            if (awardTxt != null)
            {
                awardTxt.color = new Color(240 / 255.0f, 180 / 255.0f, 90 / 255.0f, 255 / 255.0f);
            }

            if (playerNameTxt != null)
            {
                playerNameTxt.color = new Color(240 / 255.0f, 180 / 255.0f, 90 / 255.0f, 255 / 255.0f);
            }

            if (item.ranking % 2 == 0)
            {
                gameObject.GetComponent<Image>().color = new Color32(145, 66, 35, 255);
            }
            else
            {
                gameObject.GetComponent<Image>().color = new Color32(145, 66, 35, 0);
            }
            
            // Cups need exactly three sprites. Rankings 0, 1 and 2 take sprites 0, 1 and 2, and
            // every other row hides the image.
            if (PrizeCupImg != null && CupSprites.Length == 3)
            {
                if (item.ranking == 0)
                {
                    PrizeCupImg.enabled = true;
                    PrizeCupImg.sprite = CupSprites[0];
                }
                else if (item.ranking == 1)
                {
                    PrizeCupImg.enabled = true;
                    PrizeCupImg.sprite = CupSprites[1];
                }
                else if (item.ranking == 2)
                {
                    PrizeCupImg.enabled = true;
                    PrizeCupImg.sprite = CupSprites[2];
                }
                else
                {
                    PrizeCupImg.enabled = false;
                }
            }
        }
    }
}
