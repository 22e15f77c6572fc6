using UnityEngine;

/// <summary>
/// The logged-in player: ids and token of the HTTP login, what the socket login reply gives,
/// the seat state at the table. The login type is kept across starts.
/// </summary>
public class Player : Singleton<Player>
{
    public delegate void PlayerStandup(bool standup);

    public class PlayerUserEx
    {
        public int isPay;
    }

    const string LoginTypeKey = "PlayerLoginType";

    public PlayerStandup playerStandupHandler;

    public uint UserId;
    public string Token;
    public string FacebookId;
    public string FacebookName;
    public string FacebookToken;
    public string NickName;
    public Model.PlayerInfo playerInfo;
    public PlayerUserEx UserEx = new PlayerUserEx();

    public ulong GameChips;
    public ulong GameCoins;
    public uint GameExp;
    public byte VipFlag;
    public int GameEmticons;

    public bool IsPlaying;
    public bool isLogout;

    public bool isSitdown;

    public Config.LoginType PlayerLoginType
    {
        get
        {
            return (Config.LoginType)PlayerPrefs.GetInt(LoginTypeKey);
        }
        set
        {
            PlayerPrefs.SetInt(LoginTypeKey, (int)value);
        }
    }

    /// <summary>Seated at the table; a change tells playerStandupHandler whether the player stood up.</summary>
    public bool IsSitdown
    {
        get
        {
            return isSitdown;
        }
        set
        {
            if (isSitdown == value)
            {
                return;
            }
            isSitdown = value;
            if (playerStandupHandler != null)
            {
                playerStandupHandler(!value);
            }
        }
    }

    public bool IsMe(uint userId)
    {
        return userId == UserId;
    }

    public bool IsTokenValid()
    {
        return UserId != 0 && !string.IsNullOrEmpty(Token);
    }
}
