/*
 * Shows the jackpot rules panel with a purchase toggle. Turning the toggle on sends a kLoop
 * request through JackpotManager.BuyJackPot, and turning it off sends kCancel. The actual status
 * comes back later through the manager's socket handling.
 */
using UnityEngine;
using UnityEngine.UI;

public class JackpotRuleView : MonoBehaviour {

    public Text title;

    public Text rules;

    public Text details;

    public Toggle buyJackpot;

    public Text buyJackpotText;

    void Start()
    {
        SetLocalizationText();
    }

    void Update()
    {

    }

    public void OnValueChanged(bool b) {
        if (b)
        {
            Singleton<JackpotManager>.Instance.BuyJackPot(Config.JackPotType.kLoop);
        }
        else
        {
            Singleton<JackpotManager>.Instance.BuyJackPot(Config.JackPotType.kCancel);
        }
    }

    //设置本地化文字
    void SetLocalizationText()
    {
        GameObjectUtility.ThaiTextFont(title);
        GameObjectUtility.ThaiTextFont(buyJackpotText);

        title.text = LocalizeString.LocalizeStringKey("djl_rules_idetails");
        buyJackpotText.text = LocalizeString.LocalizeStringKey("djl_buy_all");
    }

}
