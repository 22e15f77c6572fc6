/*
 * Builds and runs the settings popup. Init fills every label with localized text and wires each
 * button and the volume slider. Most buttons close this popup through PopupsManager and queue a
 * new PopupInfo of a given PopupType. The static Show… methods load a prefab from an asset bundle
 * asynchronously, instantiate it and pass the instance with its PopupInfo to PopupsManager.Add.
 * While an instance created by ShowSettingView exists, Setting.settingState is true; OnDisable
 * clears it, and OnDestroy unloads the settingview bundle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingView : BaseView {

	//====================  attritube  ====================
    public const string prefAssetName = "SettingView";
    /// <summary>
    /// Bundle holding the SettingView prefab. ShowSettingView loads it and OnDestroy unloads it.
    /// </summary>
    public const string prefAssetBundleName = "settingview";
    /// <summary>
    /// Shared bundle for the DevolveChip, TutorialAndBasicRuleView and HandsView prefabs. Nothing
    /// in this class unloads it.
    /// </summary>
    public const string tutorialAssetBundleName = "tutorial";

	//====================  unity attritube  ====================
    public Text settingTitle;
    public Text accountTitle;
    public Text changeLoginTypeText;
    public Text devolveChipsText;
    public Button changeLoginBtn;
    public Button devolveChipsBtn;

    public Text optionsTitle;
    public Text audioVolumeText;
    public Slider slider;

    public Text otherFuncTitle;
    public Button feedbackBtn;
    public Button tutorialBtn;
    public Button cardTypeBtn;
    public Button basicRuleBtn;
    public Button privacyBtn;
    public Button clearCacheBtn;
    public Text feedbackText;
    public Text tutorialText;
    public Text cardTypeText;
    public Text basicRuleText;
    public Text privacyText;
    public Text clearCacheTitleText;
    public Text clearCacheBtnText;

    /// <summary>
    /// Read by index in the click handlers: 0 feedback, 1 tutorial, 2 card type, 3 basic rule. It
    /// needs at least four elements before those buttons are used.
    /// </summary>
    public GameObject[] effectObj;

	//====================  Public functions  ====================
	protected override void Init() {

        // Applies the Thai font to the static labels. The login button and login-type labels get
        // theirs inside ShowLoginType.
        GameObjectUtility.ThaiTextFont(this.settingTitle, null);
        GameObjectUtility.ThaiTextFont(this.accountTitle, null);
        GameObjectUtility.ThaiTextFont(this.devolveChipsText, null);
        GameObjectUtility.ThaiTextFont(this.devolveChipsBtn.GetComponentInChildren<Text>(), null);
        GameObjectUtility.ThaiTextFont(this.optionsTitle, null);
        GameObjectUtility.ThaiTextFont(this.audioVolumeText, null);
        GameObjectUtility.ThaiTextFont(this.otherFuncTitle, null);
        GameObjectUtility.ThaiTextFont(this.feedbackText, null);
        GameObjectUtility.ThaiTextFont(this.tutorialText, null);
        GameObjectUtility.ThaiTextFont(this.cardTypeText, null);
        GameObjectUtility.ThaiTextFont(this.basicRuleText, null);
        GameObjectUtility.ThaiTextFont(this.privacyText, null);

        this.settingTitle.text = LocalizeString.LocalizeStringKey("game_settings");

        this.accountTitle.text = LocalizeString.LocalizeStringKey("settings_account");
        // Writes the logout button caption and the current login-type label; see ShowLoginType.
        this.ShowLoginType();
        this.devolveChipsText.text = LocalizeString.LocalizeStringKey("devolve_chips_tv");
        this.devolveChipsBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("devolve_chips");

        this.optionsTitle.text = LocalizeString.LocalizeStringKey("settings_gameset");
        this.audioVolumeText.text = LocalizeString.LocalizeStringKey("settings_sound");

        this.otherFuncTitle.text = LocalizeString.LocalizeStringKey("settings_help");
        this.feedbackText.text = LocalizeString.LocalizeStringKey("hall_left_ci_feedback");
        this.tutorialText.text = LocalizeString.LocalizeStringKey("tutorial_guide");
        this.cardTypeText.text = LocalizeString.LocalizeStringKey("tutorial_poker_order");
        this.basicRuleText.text = LocalizeString.LocalizeStringKey("tutorial_basic_rule");
        this.privacyText.text = LocalizeString.LocalizeStringKey("privacy");
        this.clearCacheTitleText.text = LocalizeString.LocalizeStringKey("clear_title");
        this.clearCacheBtnText.text = LocalizeString.LocalizeStringKey("clear_btn");

        this.devolveChipsBtn.onClick.AddListener(DevolveChipOnClick);
        // The listener is added before the value is assigned. If the cached volume differs from
        // the slider's current value, assigning it fires onValueChanged, so Setting.SettingAudio
        // receives the stored volume.
        slider.onValueChanged.AddListener(Singleton<Setting>.Instance.SettingAudio);
        slider.value = GameCache.ReadSetting<float>(GameSettingType.Volume);
        changeLoginBtn.onClick.AddListener(BackLoginView);

        this.feedbackBtn.onClick.AddListener(FeedBackOnClick);
        this.tutorialBtn.onClick.AddListener(TutorialOnClick);
        this.cardTypeBtn.onClick.AddListener(CardTypeOnClick);
        this.basicRuleBtn.onClick.AddListener(BasicRuleOnClick);
        this.clearCacheBtn.onClick.AddListener(ClearCacheOnClick);
        this.privacyBtn.onClick.AddListener(PrivacyOnClick);
    }

    /// <summary>
    /// Every login type other than tourist is labelled with the Facebook string, including
    /// kLoginTypeNull.
    /// </summary>
    void ShowLoginType() {
        GameObjectUtility.ThaiTextFont(this.changeLoginBtn.GetComponentInChildren<Text>(), null);
        GameObjectUtility.ThaiTextFont(this.changeLoginTypeText, null);
        this.changeLoginBtn.GetComponentInChildren<Text>().text = LocalizeString.LocalizeStringKey("settings_logout");

        if (Singleton<Player>.Instance.PlayerLoginType == Config.LoginType.kLoginTypeTourist) {
            this.changeLoginTypeText.text = LocalizeString.LocalizeStringKey("personinfo_tourist");
        }
        else {
            this.changeLoginTypeText.text = LocalizeString.LocalizeStringKey("personinfo_facebook");
        }
    }

    /// <summary>
    /// Clears the player's login type before LoginManager.Logout and the Facebook logout run, then
    /// closes this popup.
    /// </summary>
    public void BackLoginView() {
        Singleton<Player>.Instance.PlayerLoginType = Config.LoginType.kLoginTypeNull;
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
        MonoBehaviorSingleton<LoginManager>.Instance.Logout();
        Singleton<FBUtility>.Instance.CallFBLogout();
    }

    /// <summary>
    /// Here the feedback view is shown before this popup is removed. The other buttons remove the
    /// popup first and then queue their view.
    /// </summary>
    public void FeedBackOnClick() {
        this.effectObj[0].SetActive(true);
        Singleton<FeedbackManage>.Instance.ShowFeedbackView();
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
    }

    /// <summary>
    /// The load is asynchronous. If the requester or the prefab is null, nothing is shown and
    /// Setting.settingState is left unchanged. settingState is set only once an instance exists,
    /// and OnDisable resets it.
    /// </summary>
    public static void ShowSettingView(PopupInfo info) {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(SettingView.prefAssetName, SettingView.prefAssetBundleName, (requester) => {
            if (requester != null) {
                var res = requester.GetObject(SettingView.prefAssetName);
                if (res != null) {
                    GameObject obj = GameObject.Instantiate(res) as GameObject;
                    Setting.settingState = true;
                    Singleton<PopupsManager>.Instance.Add(obj, info);
                }
            }
        });
    }

    /// <summary>
    /// Closes settings and queues a DevolveChipView popup. No effect object is switched on for this
    /// button.
    /// </summary>
    public void DevolveChipOnClick() {
        Singleton<PopupsManager>.Instance.Remove(gameObject);
        var info = new PopupInfo();
        info.type = PopupType.DevolveChipView;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// Loads the DevolveChip prefab from the tutorial bundle and adds it with the given info. A
    /// null requester or a missing object means no popup appears.
    /// </summary>
    public static void ShowDevolveChip(PopupInfo info) {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("DevolveChip", SettingView.tutorialAssetBundleName, (requester) => {
            if (requester != null) {
                var res = requester.GetObject("DevolveChip");
                if (res != null) {
                    GameObject obj = GameObject.Instantiate(res) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(obj, info);
                }

            }
        });
    }

    /// <summary>
    /// Switches on effect 1, closes settings and queues the TutorialAndBasicRuleView popup type.
    /// </summary>
    public void TutorialOnClick() {
        this.effectObj[1].SetActive(true);
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
        var info = new PopupInfo();
        info.type = PopupType.TutorialAndBasicRuleView;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// Uses the same prefab as ShowTutorialAndBasicRuleView_Rule. The two differ only in which
    /// Open… method runs on TutorialAndBasicRulesView before the popup is added.
    /// </summary>
    public static void ShowTutorialAndBasicRuleView(PopupInfo info) {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("TutorialAndBasicRuleView", SettingView.tutorialAssetBundleName, (requester) => {
            if (requester != null) {
                var res = requester.GetObject("TutorialAndBasicRuleView");
                if (res != null) {
                    GameObject obj = GameObject.Instantiate(res) as GameObject;
                    TutorialAndBasicRulesView comp = obj.GetComponent<TutorialAndBasicRulesView>();
                    // The view's mode is selected before PopupsManager receives the instance. This
                    // relies on the prefab carrying a TutorialAndBasicRulesView component.
                    comp.OpenTutorial();
                    Singleton<PopupsManager>.Instance.Add(obj, info);
                }

            }
        }); 
    }

    /// <summary>
    /// Switches on effect 2, closes settings and queues a popup of type SettingHandsView.
    /// </summary>
    public void CardTypeOnClick() {
        this.effectObj[2].SetActive(true);
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
        var info = new PopupInfo();
        info.type = PopupType.SettingHandsView;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// Loads the HandsView prefab from the tutorial bundle and adds it with the given info. It does
    /// nothing if loading fails.
    /// </summary>
    public static void ShowHandsView(PopupInfo info) {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("HandsView", SettingView.tutorialAssetBundleName, (requester) => {
            if (requester != null) {
                var res = requester.GetObject("HandsView");
                if (res != null) {
                    GameObject obj = GameObject.Instantiate(res) as GameObject;
                    Singleton<PopupsManager>.Instance.Add(obj, info);
                }

            }
        });
    }

    /// <summary>
    /// Switches on effect 3 and queues the _Rule variant of the tutorial popup type. The view for
    /// that type opens on the basic rules.
    /// </summary>
    public void BasicRuleOnClick() {
        this.effectObj[3].SetActive(true);
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
        var info = new PopupInfo();
        info.type = PopupType.TutorialAndBasicRuleView_Rule;
        info.ResetApplyScenes_NoInLogin();
        Singleton<PopupsManager>.Instance.Add(info);
    }

    /// <summary>
    /// Queues no popup. It closes settings and hands control to AppVersionManager.OpenPrivacy.
    /// </summary>
    public void PrivacyOnClick() {
        Singleton<PopupsManager>.Instance.Remove(this.gameObject);
        AppVersionManager.OpenPrivacy();
    }

    /// <summary>
    /// The button is made non-interactable first, so it can be pressed once per instance of this
    /// view. Then the player, gift and store icon caches are cleared.
    /// </summary>
    public void ClearCacheOnClick() {
        clearCacheBtn.interactable = false;
        Singleton<PlayerIconCache>.Instance.ClearAllCache();
        Singleton<GiftIconCache>.Instance.ClearAllCache();
        Singleton<StoreObjectIconCache>.Instance.ClearAllCache();
    }

    /// <summary>
    /// Same loading path as ShowTutorialAndBasicRuleView, but it calls OpenBasicRule before adding
    /// the instance.
    /// </summary>
    public static void ShowTutorialAndBasicRuleView_Rule(PopupInfo info) {
       MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("TutorialAndBasicRuleView", SettingView.tutorialAssetBundleName, (requester) => {
            if (requester != null) {
                var res = requester.GetObject("TutorialAndBasicRuleView");
                if (res != null) {
                    GameObject obj = GameObject.Instantiate(res) as GameObject;
                    TutorialAndBasicRulesView comp = obj.GetComponent<TutorialAndBasicRulesView>();
                    comp.OpenBasicRule();
                    Singleton<PopupsManager>.Instance.Add(obj, info);
                }

            }
        });
    }

    /// <summary>
    /// Marks settings as no longer shown whenever this view is disabled, including on removal.
    /// </summary>
    private void OnDisable() {
        Setting.settingState = false;
    }

    /// <summary>
    /// Unloads the settingview bundle only when the AssetManager singleton still exists at destroy
    /// time.
    /// </summary>
    private void OnDestroy() {
        if (MonoBehaviorSingleton<AssetManager>.Instance != null) {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(SettingView.prefAssetBundleName);
        }
    }
}
