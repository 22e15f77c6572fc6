/// <summary>The player's settings that GameCache keeps.</summary>
public enum GameSettingType
{
    Volume,
    BigSlotBgMusic,
    BigSlotSFXMusic,
}
