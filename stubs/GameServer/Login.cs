// Stand-in for the game's login web server: android/login.php (a guest by device uuid, a Facebook
// user by id and token), uuid_check.php and uuid_change.php. Replies are the XML that the client
// reads: returnNo ("0" or an error number), returnMsg, and data. Each login gives out a new token.
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        void RegisterLogin()
        {
            http["android/login.php"] = req => Locked(() => PhpLogin(req));
            http["android/uuid_check.php"] = req => Locked(() => UuidCheck(req));
            http["android/uuid_change.php"] = req => Locked(() => UuidChange(req));
        }

        byte[] Locked(Func<byte[]> handler)
        {
            lock (this)
            {
                return handler();
            }
        }

        static string Field(HttpRequest req, string name)
        {
            string value;
            return req.Fields.TryGetValue(name, out value) && value.Length > 0 ? value : null;
        }

        static byte[] PhpReply(string returnNo, string returnMsg, params XElement[] data)
        {
            XElement root = new XElement("root", new XElement("returnNo", returnNo), new XElement("returnMsg", returnMsg), new XElement("data", data));
            return Encoding.UTF8.GetBytes(root.ToString(SaveOptions.DisableFormatting));
        }

        byte[] PhpLogin(HttpRequest req)
        {
            string uuid = Field(req, "uuid");
            string fbid = Field(req, "fbid");
            PlayerRecord p;
            if (fbid != null && Field(req, "access_token") != null)
            {
                p = players.Values.FirstOrDefault(r => r.FacebookId == fbid);
                if (p == null)
                {
                    p = NewPlayer();
                    p.FacebookId = fbid;
                    p.FacebookName = fbid;
                    p.NickName = fbid;
                }
            }
            else if (uuid != null)
            {
                p = players.Values.FirstOrDefault(r => r.Uuid == uuid && r.FacebookId == null);
                if (p == null)
                {
                    p = NewPlayer();
                    p.Uuid = uuid;
                }
            }
            else
            {
                return PhpReply("-6", "parameter error");
            }
            p.Token = Guid.NewGuid().ToString("N");
            return PhpReply("0", "ok", new XElement("uid", p.UserId), new XElement("token", p.Token),
                new XElement("game_server_ip", Address), new XElement("game_server_port", SocketPort), new XElement("fb_login_award", 0));
        }

        byte[] UuidCheck(HttpRequest req)
        {
            string uuid = Field(req, "uuid");
            if (uuid == null)
            {
                return PhpReply("-1", "parameter error");
            }
            PlayerRecord p = players.Values.FirstOrDefault(r => r.Uuid == uuid);
            if (p == null)
            {
                return PhpReply("-3", "not found");
            }
            return PhpReply("0", "ok", new XElement("uid", p.UserId));
        }

        byte[] UuidChange(HttpRequest req)
        {
            string uid = Field(req, "uid");
            string oldUuid = Field(req, "old_uuid");
            string newUuid = Field(req, "new_uuid");
            uint userId;
            if (uid == null || oldUuid == null || newUuid == null || !uint.TryParse(uid, out userId))
            {
                return PhpReply("-6", "parameter error");
            }
            PlayerRecord p;
            if (!players.TryGetValue(userId, out p))
            {
                return PhpReply("-1", "user not found");
            }
            if (oldUuid == newUuid)
            {
                return PhpReply("-2", "uuid same");
            }
            if (p.Uuid != oldUuid)
            {
                return PhpReply("-3", "old uuid not match");
            }
            if (players.Values.Any(r => r.Uuid == newUuid))
            {
                return PhpReply("-9", "new uuid in use");
            }
            p.Uuid = newUuid;
            p.Token = Guid.NewGuid().ToString("N");
            return PhpReply("0", "ok", new XElement("uid", p.UserId), new XElement("token", p.Token));
        }
    }
}
