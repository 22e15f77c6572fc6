// Stand-in for the game's web servers: the player's AMF calls that the client makes at login, answered
// from their arguments and the store. Each reply is {returnNo, data}; a returnNo other than 0 comes with msg.
using System;
using System.Collections;

namespace GameServer
{
    public partial class Server
    {
        void RegisterAmf()
        {
            amf["TexasUser.loadUserInfoEx"] = args => ForPlayer(args, p =>
            {
                Hashtable data = new Hashtable();
                data["uid"] = p.UserId.ToString();
                data["nickname"] = p.NickName;
                data["isPay"] = p.IsPay;
                return data;
            });
            amf["TexasUser.getCustomProfileStatus"] = args => ForPlayer(args, p =>
            {
                Hashtable data = new Hashtable();
                data["pic_custom"] = p.PicCustom;
                data["nickname_custom"] = p.NicknameCustom;
                return data;
            });
            amf["TexasPoker.stepChange"] = args => ForPlayer(args, p =>
            {
                p.Step = int.Parse(Convert.ToString(args[1]));
                return null;
            });
        }

        /// <summary>The reply to a call whose first argument is the player's token.</summary>
        public Hashtable ForPlayer(ArrayList args, Func<PlayerRecord, object> answer)
        {
            Hashtable reply = new Hashtable();
            PlayerRecord player = null;
            foreach (PlayerRecord p in players.Values)
            {
                if (args.Count > 0 && p.Token == args[0] as string)
                {
                    player = p;
                }
            }
            if (player == null)
            {
                reply["returnNo"] = -1;
                reply["msg"] = "invalid token";
                return reply;
            }
            reply["returnNo"] = 0;
            reply["data"] = answer(player);
            return reply;
        }
    }
}
