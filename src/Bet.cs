/*
 * Shows a seat's bet on the table, hidden whenever its total is zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座位前桌上的下注筹码
/// </summary>
public class Bet : MonoBehaviour
{
    [SerializeField] private Text valueText;

    public byte seatNo;
    public byte maxPlayers;
    public ulong totleValue;

    public void Init()
    {
        Reset();
    }

    public void SetSmallBlind(byte seatNo, ulong betValue, byte maxPlayers, ulong totalValue)
    {
        this.seatNo = seatNo;
        this.maxPlayers = maxPlayers;
        // The value shown is the total passed in.
        RefreshValue(totalValue);
    }

    public void Reset()
    {
        RefreshValue(0);
    }

    public void RecvFlyBet(Bet bet)
    {
        // Takes over the other bet's total, replacing this one's.
        RefreshValue(bet.totleValue);
    }

    public bool IsActive()
    {
        return totleValue > 0;
    }

    public void SeatChanged()
    {
        RefreshValue(totleValue);
    }

    private void RefreshValue(ulong value)
    {
        totleValue = value;
        // Hidden at zero, so Reset and Init also hide the bet.
        gameObject.SetActive(value > 0);
        if (valueText != null)
        {
            valueText.text = NumberFormatter.ValueToStringIntKMB((uint)value, true);
        }
    }
}
