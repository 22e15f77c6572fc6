/*
 * Shows the slot game's background-music and effects toggles and saves their state in GameCache.
 * The effects setting is stored inverted: true means effects are off. Start sets localized labels
 * and then reads the saved settings into the toggles. ClickToggle saves a change and tells the
 * manager through its music delegates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BigSlotMusicSetting : MonoBehaviour {

    string BgMusicSetting;
    string SFXMusicSetting;

    Text BgMusicSettingTxt;
    Text SFXMusicSettingTxt;
    Toggle BgMusicSwitch;
    Toggle SFXMusicSwitch;

    /// <summary>
    /// Labels must be set before InitMusic, because child lookups go through the same "BgMusic" and
    /// "SFXMusic" objects.
    /// </summary>
    void Start() {
        BgMusicSetting = LocalizeString.LocalizeStringKey("bigslot_bg_music");
        SFXMusicSetting = LocalizeString.LocalizeStringKey("bigslot_sfx_music");

        BgMusicSettingTxt = gameObject.transform.FindChild("BgMusic/Background/Label").GetComponent<Text>();
        SFXMusicSettingTxt = gameObject.transform.FindChild("SFXMusic/Background/Label").GetComponent<Text>();

        BgMusicSettingTxt.text = BgMusicSetting;
        SFXMusicSettingTxt.text = SFXMusicSetting;
        GameObjectUtility.ThaiTextFont(BgMusicSettingTxt);
        GameObjectUtility.ThaiTextFont(SFXMusicSettingTxt);
        InitMusic();
    }

    void InitMusic() {
        BgMusicSwitch = gameObject.transform.FindChild("BgMusic").GetComponent<Toggle>();
        SFXMusicSwitch = gameObject.transform.FindChild("SFXMusic").GetComponent<Toggle>();
        BgMusicSwitch.isOn = GameCache.ReadSetting<bool>(GameSettingType.BigSlotBgMusic);
        // Effects toggle shows the negation of the stored flag.
        SFXMusicSwitch.isOn = !GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic);
    }

    /// <summary>
    /// Which setting changes depends on the selected object's name, so the toggles must keep the
    /// names "BgMusic" and "SFXMusic".
    /// </summary>
    public void ClickToggle(BaseEventData eventData) {
        GameObject toggleObject = eventData.selectedObject;
        // Events with no selected object are dropped.
        if (toggleObject == null) return;
        switch (toggleObject.name) {
            case "BgMusic":
                GameCache.ModifySetting<bool>(GameSettingType.BigSlotBgMusic, toggleObject.GetComponent<Toggle>().isOn);
                if (Singleton<BigSlotManage>.Instance.bgMusicDelegate != null) {
                    Singleton<BigSlotManage>.Instance.bgMusicDelegate();
                }
                break;
            case "SFXMusic":
                // Turning effects off stores true, matching the inverted read in InitMusic.
                GameCache.ModifySetting<bool>(GameSettingType.BigSlotSFXMusic, !toggleObject.GetComponent<Toggle>().isOn);
                // The effects delegate fires only when the toggle is switched off; switching on
                // only saves the setting.
                if (toggleObject.GetComponent<Toggle>().isOn == false && Singleton<BigSlotManage>.Instance.sfxMusicDelegate != null) {
                    Singleton<BigSlotManage>.Instance.sfxMusicDelegate();
                }
                break;

        }
    }

    /// <summary>
    /// Saves the music flag as given and notifies the manager, like the "BgMusic" branch of
    /// ClickToggle.
    /// </summary>
    void BgMusicSet(bool check) {
        GameCache.ModifySetting<bool>(GameSettingType.BigSlotBgMusic, check);
        if (Singleton<BigSlotManage>.Instance.bgMusicDelegate != null) {
            Singleton<BigSlotManage>.Instance.bgMusicDelegate();
        }
    }

    /// <summary>
    /// Same inverted storage as ClickToggle, without notifying anyone.
    /// </summary>
    void SFXMusicSet(bool check) {
        GameCache.ModifySetting<bool>(GameSettingType.BigSlotSFXMusic, !check);
    }
}
