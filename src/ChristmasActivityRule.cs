/*
 * Rule popup for the Christmas activity. Start fills the Text slots with six localized strings
 * (the title, then rules one to five) and passes false to ActivityManager's back-button delegate.
 * OnDestroy passes true and unloads the "christmasactivityrule" bundle, so the two calls bracket
 * the popup's lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChristmasActivityRule : MonoBehaviour
{
    public Button CloseBtn;
    public Text[] TxtArray;
    private string[] textArray;
    public GameObject Rule5;

    private void Start()
    {
        // Index 0 is the title and 1–5 are the rules, so TxtArray slot i shows textArray[i].
        // TxtArray must not be longer than six or the lookup runs past this array.
        textArray = new string[6]
        {                          
           LocalizeString.LocalizeStringKey("christmas_activity_rules_title"),
           LocalizeString.LocalizeStringKey("christmas_activity_rule1"),
           LocalizeString.LocalizeStringKey("christmas_activity_rule2"),
           LocalizeString.LocalizeStringKey("christmas_activity_rule3"),
           LocalizeString.LocalizeStringKey("christmas_activity_rule4"),
           LocalizeString.LocalizeStringKey("christmas_activity_rule5")
        };

        for (int i = 0; i < TxtArray.Length; i++)
        {
            // Empty inspector slots are skipped instead of throwing.
            if (TxtArray[i] != null)
            {
                TxtArray[i].text = textArray[i];
                GameObjectUtility.ThaiTextFont(TxtArray[i]);
            }
        }

        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(false);
        }        
    }
    public void CloseBtnClick()
    {
        // Removal destroys nothing directly here; the cleanup in OnDestroy runs once PopupsManager
        // destroys this object.
        Singleton<PopupsManager>.Instance.Remove(gameObject);
    }
    void OnDestroy()
    {
        if (Singleton<ActivityManager>.Instance.backBtnStatusDelegate != null)
        {
            Singleton<ActivityManager>.Instance.backBtnStatusDelegate(true);
        }
        MonoBehaviorSingleton<AssetManager>.Instance.Unload("christmasactivityrule");
    }
}
