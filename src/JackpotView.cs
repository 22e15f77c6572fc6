/*
 * Hosts the jackpot popup with two tab labels, friends and rules; whichever label's toggle turns
 * on is highlighted and the other is dimmed. The child named Close removes the popup through
 * PopupsManager, and destroying the view unloads the jackpot bundle.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Popup))]
public class JackpotView : MonoBehaviour {

    public GameObject friends;

    public GameObject rules;

    void Start()
    {
        GameObjectUtility.GameObjectChildBindingButtonOnClick(gameObject, "Close", Close);
        SetLocalizationText();
    }

    void Update()
    {

    }

    public void Close() {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }

    public void TouchedFriends(bool b) {
        Log.PrintLog("-------------TouchedFriends: " + b);
        // Calls with false do nothing; only the toggle turning on restyles both labels.
        if (b)
        {
            Log.PrintLog("TouchedFriends: " + b);
            SetHighlightText(friends);
            SetNormalText(rules);
        }
    }

    public void TouchedRules(bool b) {
        Log.PrintLog("----------------TouchedRules: " + b);
        if (b)
        {
            SetHighlightText(rules);
            SetNormalText(friends);
            Log.PrintLog("TouchedRules: " + b);
        }
    }

    /// <summary>
    /// Both style helpers need Outline and Text on the object: highlight turns the outline on with
    /// white text, and normal turns it off with the color (140, 100, 170).
    /// </summary>
    private void SetHighlightText(GameObject g) {
        g.GetComponent<Outline>().enabled = true;
        Text text = g.GetComponent<Text>();
        Color color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
        text.color = color;
    }

    private void SetNormalText(GameObject g) {
        g.GetComponent<Outline>().enabled = false;
        Text text = g.GetComponent<Text>();
        Color color = new Color32(140, 100, 170, 255);
        text.color = color;
    }

    private void SetLocalizationText()
    {
        GameObjectUtility.ThaiTextFont(friends.GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(rules.GetComponent<Text>());

        friends.GetComponent<Text>().text = LocalizeString.LocalizeStringKey("djl_ranking");
        rules.GetComponent<Text>().text = LocalizeString.LocalizeStringKey("jackpot_rule_title");
    }

    void OnDestroy()
    {
        // The unload is skipped when no AssetManager instance exists.
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(JackpotManager.jackPotBundleName);
        }
    }
}
