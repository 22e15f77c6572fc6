/*
 * Maps table-game and slot events to clip names and asset-bundle names, then hands them to the
 * Audio component on a target GameObject. An on/off status read from PlayerPrefs at construction
 * gates every play and stop request, and a separate volume value is persisted in PlayerPrefs.
 * Static PlayAudio and StopBigSlotAudio attach an Audio component on demand. The instance helpers
 * choose a clip for an event and, for slot sounds, first consult GameCache settings. Room sounds
 * default to the audioroom bundle, while slot sounds use audiobigslot.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    public enum AudioStatus
    {
        On,
        Off,
    }

    public enum PublickRound
    {
        Three,
        Fourth,
        Fifth,
        All,
    }

    /// <summary>
    /// Clip names must match asset names inside their bundle, because Audio passes them straight to
    /// GetObject.
    /// </summary>
    public const string AudioResource_MyTurn = "MyTurn";
    public const string AudioResource_ColectChips = "colectchips";
    public const string AudioResource_AllIn = "allIn";
    public const string AudioResource_Check = "check";
    public const string AudioResource_ChipCall = "chipcall";
    public const string AudioResource_ChipIn = "chipin";
    public const string AudioResource_Fold = "fold";
    public const string AudioResource_HalfTimeLeft = "halftimeleft";
    public const string AudioResource_OtherTurn = "otherTurn";
    public const string AudioResource_PublicCard45 = "publiccard45";
    public const string AudioResource_PublicCard123 = "publiccard123";
    public const string AudioResource_PublicCard12345 = "publiccard12345";
    public const string AudioResource_Shuffle = "shuffle";
    public const string AudioResource_HandCard = "handcard";
    public const string AudioResource_FiveSecondLeft = "FiveSecondsLeft";
    public const string AudioResource_FlopCard = "FlopCard";
    public const string AudioResource_Bankruptcy = "Bankruptcy";
    
    /// <summary>
    /// Slot clips; PlayBigSlotSound always requests these from the audiobigslot bundle.
    /// </summary>
    public const string AudioResource_BigSlotBg = "slotbgmusic";
    public const string AudioResource_BigSlotBigWin = "slotbigWin";
    public const string AudioResource_BigSlotTouched = "slotbtn";
    public const string AudioResource_BigSlotGetChips = "slotgetchips";
    public const string AudioResource_BigSlotRunFast = "slotrunfast";
    public const string AudioResource_BigSlotScatter = "slotscatter";
    public const string AudioResource_BigSlotSpecial = "slotspecial";
    public const string AudioResource_BigSlotStop = "slotstop";
    public const string AudioResource_BigSlotWheelRun = "slotwheelrun";
    public const string AudioResource_BigSlotWin = "slotwin";

    /// <summary>
    /// Global switch: when Off, the static play and stop methods return without attaching, loading
    /// or playing anything.
    /// </summary>
    public AudioManager.AudioStatus statu;

    /// <summary>
    /// audio_status is read only in this constructor, so the value stored at that moment decides
    /// the starting status.
    /// </summary>
    public AudioManager()
    {
        // A stored "0" switches sound Off; any other stored value leaves it On.
        string status = PlayerPrefs.GetString("audio_status");
        if (status != null)
        {
            switch (status)
            {
                case "0":
                    statu = AudioManager.AudioStatus.Off;
                    break;
                default:
                    statu = AudioManager.AudioStatus.On;
                    break;
            }
        }
    }

    /// <summary>
    /// Stores the volume and calls Save so PlayerPrefs writes it out immediately.
    /// </summary>
    public static void SaveAudioVolume(float volume)
    {
        PlayerPrefs.SetFloat("Audio_Volume", volume);
        PlayerPrefs.Save();
    }

    public static float GetAudioVolume()
    {
        // Returns 0 when no volume has been saved, because that is PlayerPrefs.GetFloat's default.
        return PlayerPrefs.GetFloat("Audio_Volume");
    }

    public const string AudioAssetBundleName = "audio";
    public const string AudioRoomAssetBundleName = "audioroom";
    public const string AudioBigSlotAssetBundleName = "audiobigslot";

    /// <summary>
    /// Room shortcut: plays once, without looping, from the audioroom bundle.
    /// </summary>
    public static void PlayAudio(GameObject playTarget, string audioFile)
    {
        PlayAudio(playTarget, audioFile, false, AudioRoomAssetBundleName);
    }

    public static void PlayAudio(GameObject playTarget, string audioFile, bool loop, string assetBundleName)
    {
        if (AudioManager.AudioStatus.On == Singleton<AudioManager>.Instance.statu)
        {
            if (null != playTarget)
            {
                Audio audioComponet = playTarget.GetComponent<Audio>();
                if (null == audioComponet)
                {
                    // Adding Audio runs its Awake, which prepares the AudioSource before PlayAudio
                    // is called on it.
                    playTarget.AddComponent(typeof(Audio));
                    audioComponet = playTarget.GetComponent<Audio>();
                }
                if (null != audioComponet)
                {
                    audioComponet.PlayAudio(audioFile, loop, assetBundleName);
                }
            }
        }
    }

    /// <summary>
    /// Follows the same attach-on-demand path as PlayAudio, but Audio stops its source once the
    /// named clip has loaded. It is skipped as well while statu is Off.
    /// </summary>
    public static void StopBigSlotAudio(GameObject playTarget, string audioFile, bool loop, string assetBundleName)
    {
        if (AudioManager.AudioStatus.On == Singleton<AudioManager>.Instance.statu)
        {
            if (null != playTarget)
            {
                Audio audioComponet = playTarget.GetComponent<Audio>();
                if (null == audioComponet)
                {
                    playTarget.AddComponent(typeof(Audio));
                    audioComponet = playTarget.GetComponent<Audio>();
                }
                if (null != audioComponet)
                {
                    audioComponet.StopBigSlotAudio(audioFile, loop, assetBundleName);
                }
            }
        }
    }

    public void PlayChipinSound(GameObject playTarget, byte chipinType)
    {
        // The byte is cast straight to ChipInType. Check, fold, call, all-in and raise each have a
        // clip, while Null, Wait or any unlisted value plays nothing.
        switch ((Config.ChipInType)chipinType)
        {
            case Config.ChipInType.kChipInTypeCheck:
                PlayAudio(playTarget, AudioManager.AudioResource_Check);
                break;
            case Config.ChipInType.kChipInTypeFold:
                PlayAudio(playTarget, AudioManager.AudioResource_Fold);
                break;
            case Config.ChipInType.kChipInTypeCall:
                PlayAudio(playTarget, AudioResource_ChipCall);
                break;
            case Config.ChipInType.kChipInTypeAllin:
                PlayAudio(playTarget, AudioResource_AllIn);
                break;
            case Config.ChipInType.kChipInTypeRaise:
                PlayAudio(playTarget, AudioResource_ChipIn);
                break;
            case Config.ChipInType.kChipInTypeNull:
            case Config.ChipInType.kChipInTypeWait:
            default:            
                break;
        }
    }

    public void PlayPublickPokerSound(GameObject playTarget, AudioManager.PublickRound round)
    {
        // The fourth and fifth cards share publiccard45; Three plays publiccard123 and All plays
        // publiccard12345.
        switch (round)
        {
            case PublickRound.Fourth:
                PlayAudio(playTarget, AudioManager.AudioResource_PublicCard45);
                break;
            case PublickRound.Fifth:
                PlayAudio(playTarget, AudioManager.AudioResource_PublicCard45);
                break;
            case PublickRound.Three:
                PlayAudio(playTarget, AudioManager.AudioResource_PublicCard123);
                break;
            case PublickRound.All:
                PlayAudio(playTarget, AudioManager.AudioResource_PublicCard12345);
                break;
        }
    }

    public void PlayCollectTableBets(GameObject playTarget)
    {
        PlayAudio(playTarget, AudioManager.AudioResource_ColectChips);
    }

    public void PlayTimerHalf(GameObject playTarget)
    {
        PlayAudio(playTarget, AudioResource_HalfTimeLeft);
    }

    public void PlayFiveSecondLeft(GameObject playTarget)
    {
        PlayAudio(playTarget, AudioManager.AudioResource_FiveSecondLeft);
    }

    public void PlayMyTurn(GameObject playTarget, uint userId)
    {
        // A zero id or missing target plays nothing. Otherwise only the local player's turn makes
        // a sound, and other players' turns stay silent.
        if (userId == 0
            || playTarget == null)
        {
            return; 
        }

        if (Singleton<Player>.Instance.IsMe(userId))
        {
            PlayAudio(playTarget, AudioManager.AudioResource_MyTurn);
        }
        else
        {
        }
    }

    public void ClearTable(GameObject playTarget)
    {
        PlayAudio(playTarget, AudioManager.AudioResource_Shuffle);
    }

    public void FlopCard(GameObject playTarget)
    {
        PlayAudio(playTarget, AudioManager.AudioResource_FlopCard);
    }

    public void Bankruptcy(GameObject playTarget)
    {
        PlayAudio(playTarget, AudioManager.AudioResource_Bankruptcy);
    }

    /// <summary>
    /// Background music follows BigSlotBgMusic: true plays slotbgmusic looping, and false stops the
    /// target's source through StopBigSlotAudio. Every effect case plays once, and only while
    /// BigSlotSFXMusic reads false.
    /// </summary>
    public void PlayBigSlotSound(GameObject playTarget, BigSlotAudioType type)
    {
        switch (type)
        {
            case BigSlotAudioType.Bg:
                // The setting is read on every call, so toggling it takes effect on the next Bg
                // request.
                if (GameCache.ReadSetting<bool>(GameSettingType.BigSlotBgMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotBg, true, AudioManager.AudioBigSlotAssetBundleName);
                }
                else
                {
                    StopBigSlotAudio(playTarget, AudioResource_BigSlotBg, true, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.BigWin:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotBigWin, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.GetChips:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotGetChips, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            // RunFast plays slotwheelrun, the clip that Audio stops after 4.1 or 6.6 seconds.
            case BigSlotAudioType.RunFast:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotWheelRun, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.Scatter:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotScatter, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.Special:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotSpecial, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.Stop:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotStop, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.Touched:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotTouched, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
            case BigSlotAudioType.Win:
                if (!GameCache.ReadSetting<bool>(GameSettingType.BigSlotSFXMusic))
                {
                    PlayAudio(playTarget, AudioResource_BigSlotWin, false, AudioManager.AudioBigSlotAssetBundleName);
                }
                break;
        }
    }

    /// <summary>
    /// Only the audioroom bundle is unloaded here; the audio and audiobigslot bundles are not
    /// touched.
    /// </summary>
    public static void UnloadAssetBundle()
    {
        if (MonoBehaviorSingleton<AssetManager>.Instance != null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.Unload(AudioManager.AudioRoomAssetBundleName);
        }
    }
}
