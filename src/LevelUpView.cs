/*
 * Displays the level-up reward popup. Init must be called with the event after instantiation: it
 * shows either the chips-only panel or the chips-and-coins panel, depending on awardCoin, and the
 * level computed from the event's exp. On destroy it discards scheduled work for this view, shows
 * the next-level banner through LevelManager.ShowLevelUpTip if Init ran, and unloads the levelup
 * bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using Model;

[RequireComponent(typeof(Popup))]
public class LevelUpView : MonoBehaviour {

    public const string levelUpAssetBundleName = "levelup";
    public const string levelUpAssetName = "LevelUpView";

    public Text title;

    public Text level;

    public GameObject haveCoin;

    public GameObject noCoin;

    private LevelUpInfo levelInfo;

    void Start() { 
    }

    public void Init(LevelUpInfo info)
    {
        levelInfo = info;
        GameObjectUtility.ThaiTextFont(title);
        title.text = LocalizeString.LocalizeStringKey("Level_UP");
        // With no coin reward only the noCoin panel is active and only its Chips/Text child is
        // filled; the FindChild paths must match the prefab.
        if (info.awardCoin == 0)
        {
            haveCoin.SetActive(false);
            noCoin.SetActive(true);
            StringBuilder chipMoney = new StringBuilder("+");
            chipMoney.Append(NumberFormatter.ValueToStringAddCommaMoney(info.awardChips));
            noCoin.transform.FindChild("Chips/Text").GetComponent<Text>().text = chipMoney.ToString();
        }
        else
        {
            haveCoin.SetActive(true);
            noCoin.SetActive(false);

            StringBuilder chipMoney = new StringBuilder("+");
            chipMoney.Append(NumberFormatter.ValueToStringAddCommaMoney(info.awardChips));
            haveCoin.transform.FindChild("Chips/Text").GetComponent<Text>().text = chipMoney.ToString();
            StringBuilder coinMoney = new StringBuilder("+");
            coinMoney.Append(NumberFormatter.ValueToStringAddCommaMoney(info.awardCoin));
            haveCoin.transform.FindChild("Coins/Text").GetComponent<Text>().text = coinMoney.ToString();
        }

        // Shows 0 while LevelManager has no level table.
        level.text = LevelManager.TotleExpToLevel(info.exp).ToString();
    }

    public void Close() {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    void Update() {
    }

    void OnDestroy()
    {
        Singleton<ScheduledDispatcher>.Instance.Discard(this);
        // levelInfo is set only by Init, so a view destroyed before Init shows no banner.
        if (levelInfo != null)
        {
            Singleton<LevelManager>.Instance.ShowLevelUpTip(levelInfo);
        }
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(levelUpAssetBundleName);
        }
    }

}
