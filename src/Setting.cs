using System;
using UnityEngine;

/// <summary>
/// The sound settings: the volume (kept by GameCache) and mute (no volume). A change raises
/// ChangeSoundHandle and SetMute for the audio sources. Also the app's name texts.
/// </summary>
public class Setting : Singleton<Setting>
{
    public static bool settingState;

    public static float volume = GameCache.ReadSetting<float>(GameSettingType.Volume);

    public static bool mute = volume <= 0f;

    public Action ChangeSoundHandle;

    public Action SetMute;

    public void SettingAudio(float value)
    {
        volume = value;
        mute = value <= 0f;
        GameCache.ModifySetting<float>(GameSettingType.Volume, value);
        if (ChangeSoundHandle != null)
        {
            ChangeSoundHandle();
        }
        if (SetMute != null)
        {
            SetMute();
        }
    }

    public string AppName()
    {
        return Application.productName;
    }

    public string PokerNameInTutorial()
    {
        return Application.productName.Replace(" ", string.Empty);
    }
}
