// Stand-in for the game's servers: the players they keep, in memory.
using System.Collections.Generic;

namespace GameServer
{
    public class PlayerRecord
    {
        public uint UserId;
        public string Token;
        public string Uuid;
        public string FacebookId;
        public string NickName;
        public string FacebookName = "";
        public ulong Chips = 20000;
        public ulong Coins;
        public uint Exp;
        public byte Vip;
        public byte Gender;
        public int IsPay;
        public int PicCustom;
        public int NicknameCustom;
        public int Step;
        public int Emticons;
        public string BankPassword;
        public ulong BankChips;
        public uint SentToday;
        public bool RefuseChips;
        public byte BankruptTimes;
        public bool Merged;
    }

    public partial class Server
    {
        public readonly Dictionary<uint, PlayerRecord> players = new Dictionary<uint, PlayerRecord>();
        uint nextUserId = 10001;

        public PlayerRecord NewPlayer()
        {
            PlayerRecord p = new PlayerRecord();
            p.UserId = nextUserId++;
            p.NickName = "Guest" + p.UserId;
            p.Token = System.Guid.NewGuid().ToString("N");
            players[p.UserId] = p;
            return p;
        }
    }
}
