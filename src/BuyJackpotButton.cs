/*
 * Keeps a room toggle in step with whether the jackpot is bought, and opens the jackpot view on
 * click. Start registers this button with JackpotManager, subscribes to its status event and
 * applies the current status. Release undoes both, and OnDestroy calls it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间里的大家乐购买按钮: shows whether the jackpot is bought and opens the jackpot popup.
/// </summary>
public class BuyJackpotButton : MonoBehaviour
{
    public Toggle buyToggle;

    void Start()
    {
        Singleton<JackpotManager>.Instance.buyJackpotBtn = this;
        Singleton<JackpotManager>.Instance.buyJackpotStatusChangedHandler += BuyJackpotStatusChanged;
        BuyJackpotStatusChanged(Singleton<JackpotManager>.Instance.IsCurrentBuyJackpot);
    }

    void BuyJackpotStatusChanged(bool buy)
    {
        if (buyToggle != null)
        {
            buyToggle.isOn = buy;
        }
    }

    public void OnClick()
    {
        JackpotManager.ShowJackpotView();
    }

    public void Release()
    {
        Singleton<JackpotManager>.Instance.buyJackpotStatusChangedHandler -= BuyJackpotStatusChanged;
        // The registration is cleared only if this button is still the registered one, so a newer
        // button keeps its place.
        if (Singleton<JackpotManager>.Instance.buyJackpotBtn == this)
        {
            Singleton<JackpotManager>.Instance.buyJackpotBtn = null;
        }
    }

    void OnDestroy()
    {
        Release();
    }
}
