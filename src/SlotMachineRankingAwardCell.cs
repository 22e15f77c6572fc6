using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the slot machine ranking's award list: the ranking and its award at each bet type.
/// </summary>
public class SlotMachineRankingAwardCell : MonoBehaviour
{
    [SerializeField]
    Text rankingTxt;

    [SerializeField]
    Text[] awardTxts;

    public void RefreshCell(List<long> list, int rank)
    {
        rankingTxt.text = rank.ToString();
        for (int i = 0; i < awardTxts.Length; i++)
        {
            awardTxts[i].text = i < list.Count ? NumberFormatter.ValueToStringAddCommaMoney((ulong)list[i], true) : string.Empty;
        }
    }
}
