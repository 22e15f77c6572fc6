/*
 * Checks the jackpot buy and cancel requests against the test server by reading the decoded pushes
 * that PacketRecorder records per command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Xunit;

namespace TexasHoldem.Tests
{
    /// <summary>The jackpot's buy requests and pushes over the game socket.</summary>
    public class ActivityTests : PacketRecorder
    {
        [Fact]
        public void BuyingTheJackpotSetsTheFlagsAndThePotAndCancellingKeepsTheCurrentHand()
        {
            GameServer.Server s = Game.Server;
            GameServer.PlayerRecord p = s.NewPlayer();
            // Room 77 is set so the JackPotEnabled push can be checked to carry it.
            s.jackpotRoomId = 77;
            Player.Instance.UserId = p.UserId;
            Player.Instance.Token = p.Token;
            SocketManager.Instance.HttpLoginSuccese(GameServer.Server.Address, s.SocketPort.ToString());
            Game.RunUntil(() => SocketManager.Instance.IsSocketConnect() && s.clients.Any(c => c.UserId == p.UserId));
            // Chips and pot are read before the buy. The buy takes one JackpotCost from the chips
            // and adds it to the pot.
            ulong chips = p.Chips;
            uint pot = s.jackpotPot;

            SocketManager.Instance.SendPacket(JackPotCode.RequestJackPot(Config.JackPotType.kLoop));
            // Next waits for the first packet of the command and removes it, so the call after the
            // cancel reads the new reply.
            BuyJackPotInfo buy = Next<BuyJackPotInfo>(16437);
            Assert.Equal(1, buy.type);
            Assert.Equal(1, buy.currentType);
            Assert.Equal(pot + GameServer.Server.JackpotCost, Next<JackPotBankInfo>(16439).pot);
            Assert.Equal(77u, Next<JackPotEnabled>(16588).roomId);
            Assert.Equal(chips - GameServer.Server.JackpotCost, p.Chips);

            // Cancelling sets type to 0 while currentType stays 1. Pot and chips stay as they were
            // after the buy, with nothing refunded.
            SocketManager.Instance.SendPacket(JackPotCode.RequestJackPot(Config.JackPotType.kCancel));
            buy = Next<BuyJackPotInfo>(16437);
            Assert.Equal(0, buy.type);
            Assert.Equal(1, buy.currentType);
            Assert.Equal(pot + GameServer.Server.JackpotCost, Next<JackPotBankInfo>(16439).pot);
            Assert.Equal(chips - GameServer.Server.JackpotCost, p.Chips);
        }
    }
}
