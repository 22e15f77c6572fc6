// Stand-in for the game's purchase and prop-shop servers. android/purchase_verification.php answers
// every receipt as not paid (returnNo 1), in the XML that VerifyIapReceipt reads; only a test may set
// PurchasesPaid, and then a receipt naming a product of ProductIds is paid: the player's record gets
// its chips or coins and the reply's data carries them (gamemoney, gamegold). The buy-objects request
// (PropCode: type, id, count, receivers) takes the prop's sellgold from the served config files off
// the buyer's coins and answers with the new-message notice (0x7111: count 1, then the new coins and
// chips) and the coins (Ranks.cs SyncCoins), or with error 9 when the coins are short and 11 for an unknown prop.
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>Set by tests alone: receipts are then paid.</summary>
        public bool PurchasesPaid;

        public const byte ErrorCoinNoEnough = 9;
        public const byte ErrorBuyArgs = 11;

        static readonly string[] propConfigs = { null, "config_vip2.xml", "config_expcard.xml", null, "config_expression.xml" };

        void RegisterPurchases()
        {
            http["android/purchase_verification.php"] = req => Locked(() => VerifyPurchase(req));
            socket[PropCode.CLIENT_BUY_OBJECTS_REQ] = BuyObjects;
        }

        byte[] VerifyPurchase(HttpRequest req)
        {
            string receipt = Field(req, "receipt");
            string uid = Field(req, "uid");
            PlayerRecord p;
            if (!PurchasesPaid || receipt == null || uid == null || !players.TryGetValue(uint.Parse(uid), out p))
            {
                return PhpReply("1", "not paid");
            }
            ProductIds ids = ProductIds.Instance;
            for (int i = ids.chipProductIds().Length - 1; i >= 0; i--)
            {
                if (receipt.Contains(ids.chipProductIds()[i]))
                {
                    p.Chips += ProductIds.chipsAmounts[i];
                    p.IsPay = 1;
                    return PhpReply("0", "paid", new XElement("gamemoney", ProductIds.chipsAmounts[i]), new XElement("gamegold", 0));
                }
                if (receipt.Contains(ids.coinProductIds()[i]))
                {
                    p.Coins += ProductIds.coinsAmounts[i];
                    p.IsPay = 1;
                    return PhpReply("0", "paid", new XElement("gamemoney", 0), new XElement("gamegold", ProductIds.coinsAmounts[i]));
                }
            }
            return PhpReply("1", "unknown product");
        }

        void BuyObjects(Client client, ByteBuffer body)
        {
            byte type = body.ReadByte();
            uint id = body.ReadUint();
            uint count = body.ReadUint();
            PlayerRecord p;
            if (!players.TryGetValue(client.UserId, out p))
            {
                return;
            }
            XElement row = null;
            if (type < propConfigs.Length && propConfigs[type] != null)
            {
                row = XElement.Load(Path.Combine(ConfigFolder(), propConfigs[type])).Elements("row").FirstOrDefault(r => (string)r.Element("id") == id.ToString());
            }
            if (row == null || count == 0)
            {
                SendError(client, ErrorBuyArgs);
                return;
            }
            ulong cost = ulong.Parse((string)row.Element("sellgold")) * count;
            if (p.Coins < cost)
            {
                SendError(client, ErrorCoinNoEnough);
                return;
            }
            p.Coins -= cost;
            ByteBuffer notice = new ByteBuffer();
            notice.WriteByte(1);
            notice.WriteUlong(p.Coins);
            notice.WriteUlong(p.Chips);
            client.Send(DefineFactory.SERVER_NEW_TIP_INFO_NOTICE, notice);
            SyncCoins(client, p);
        }

        static string ConfigFolder()
        {
            string folder = System.AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs", "GameServer", "Configs")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return Path.Combine(folder, "stubs", "GameServer", "Configs");
        }
    }
}
