using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The store's prop buy request (PropCode) against the stand-in server.</summary>
    public class StoreTests : PacketRecorder
    {
        [Fact]
        public void BuyingAPropTakesItsCoinsOrAnswersWhyNot()
        {
            GameServer.PlayerRecord p = Game.Server.NewPlayer();
            p.Coins = 60;
            Player.Instance.UserId = p.UserId;
            Player.Instance.Token = p.Token;
            SocketManager.Instance.HttpLoginSuccese(GameServer.Server.Address, Game.Server.SocketPort.ToString());
            Next<LoginSocketServerSucceseInfo>(0x6004);
            List<uint> uids = new List<uint> { p.UserId };

            // VIP card 1 sells for 50 coins: bought, and answered by the new-message notice.
            SocketManager.Instance.SendPacket(PropCode.RequestBuyObjects(1, 1, 1, uids));
            Assert.Equal(1, Next<MessageInfo>(DefineFactory.SERVER_NEW_TIP_INFO_NOTICE).counts);
            Assert.Equal(10ul, p.Coins);

            // Expression card 2 sells for 20: the coins are short.
            SocketManager.Instance.SendPacket(PropCode.RequestBuyObjects(4, 2, 1, uids));
            Assert.Equal((byte)SocketErrorCode.kBuyObjectCoinNoEnough, Next<SocketError>(0x4000).errorCode);

            // An id that no config row has.
            SocketManager.Instance.SendPacket(PropCode.RequestBuyObjects(2, 99, 1, uids));
            Assert.Equal((byte)SocketErrorCode.kBuyObjectArgsError, Next<SocketError>(0x4000).errorCode);
            Assert.Equal(10ul, p.Coins);
        }
    }
}
