using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the big-slot ranking activity's point table: the rankings it covers and their points.
/// </summary>
public class BigSlotRankActivityPointsCell : MonoBehaviour
{
    [SerializeField]
    Text rankingTxt;

    [SerializeField]
    Text pointTxt;

    public void RefreshItem(BigSlotRankItemModel.PointsModel p)
    {
        rankingTxt.text = p.low == p.high ? p.low.ToString() : System.Math.Min(p.low, p.high) + "-" + System.Math.Max(p.low, p.high);
        pointTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)p.point, false);
    }
}
