/*
 * One row of the main ranking list: it shows the zero-based ranking plus one, the name, the prize
 * and the points, and gives alternate rows a shaded background.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingCell : ReusingScrollViewCell
{
    public void RefreshCell(BigSlotRankItemModel item)
    {
        //ranking
        GameObjectUtility.ReplaceTextContent(gameObject, "Ranking", (item.ranking+1).ToString());
        GameObjectUtility.ReplaceTextContent(gameObject, "Name", item.nickname);
        GameObjectUtility.ThaiTextFont(gameObject.transform.FindChild("Name").GetComponent<Text>(), null);
        GameObjectUtility.ReplaceTextContent(gameObject, "Prize", NumberFormatter.ValueToStringAddCommaMoney((ulong)item.bonus, true));
        GameObjectUtility.ReplaceTextContent(gameObject, "Points", NumberFormatter.ValueToStringAddCommaMoney((ulong)item.point, false));

        // Odd zero-based rankings are shaded at alpha 100 and even ones are transparent, e.g.
        // ranking 1, shown as "2", is shaded.
        if (item.ranking % 2 != 0)
        {
            gameObject.GetComponent<Image>().color = new Color32(216, 198, 239, 100);

        }
        else
        {
            gameObject.GetComponent<Image>().color = new Color32(216, 198, 239, 0);
        }
    }
}
