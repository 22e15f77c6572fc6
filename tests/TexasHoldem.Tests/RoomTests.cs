/*
 * Plays poker against a local game server from the client side. Each TableClient logs a new player
 * in over the server's socket, sends request packets and reads replies by command number. The
 * facts check both the decoded packets and the client-side RoomDataCenter fed with them. A hand is
 * fixed by placing a list of card bytes in the server's StackedDeck before it is dealt. The last
 * facts check the hand evaluator and card bytes directly, with cards written as short strings that
 * Card turns into bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Xunit;

namespace TexasHoldem.Tests
{
    public class RoomTests
    {
        // Cards as "As Kd 10h 2c": rank then suit (c, d, h, s).
        static List<Poker> Cards(string cards)
        {
            // The order of the string is kept, which Hand relies on to tell the first two cards
            // from the rest.
            return cards.Split(' ').Select(c => new Poker(Card(c))).ToList();
        }

        static byte Card(string c)
        {
            // Rank is the position in the rank string, so 2 is 2 and A is 14; a leading '1' can
            // only start "10", so it is read as T, which is 10. For example, "As" gives rank 14.
            int rank = "  23456789TJQKA".IndexOf(c[0] == '1' ? 'T' : c[0]);
            // Suits count from 1 in the order d, c, h, s, so no real card has suit 0, and byte 0
            // stays free for the face-down card; "As" gives 4.
            int suit = "dchs".IndexOf(c[c.Length - 1]) + 1;
            // Suit goes in the high four bits and rank in the low four: "As" is 4 << 4 | 14 = 78
            // (0x4E), and "10h" is 3 << 4 | 10 = 58.
            return (byte)(suit << 4 | rank);
        }

        static PokerTypeCalculate Hand(string cards)
        {
            // Feeds the first two cards and the rest in two AddPokers calls, as hole cards and
            // board arrive in play; PokerType and Value then give the best hand among all seven.
            PokerTypeCalculate calculate = new PokerTypeCalculate();
            List<Poker> all = Cards(cards);
            calculate.AddPokers(all.Take(2).ToList());
            calculate.AddPokers(all.Skip(2).ToList());
            return calculate;
        }

        /// <summary>A player at the socket of the stand-in server, speaking through the game's packets and decoders.</summary>
        sealed class TableClient : IDisposable
        {
            readonly TcpClient tcp;
            readonly BinaryReader reader;
            /// <summary>
            /// The server's record of this player, made before the socket login so that its id and
            /// token can be sent.
            /// </summary>
            public readonly GameServer.PlayerRecord player;
            /// <summary>
            /// The server-side connection for this player, looked up only after the login reply has
            /// come.
            /// </summary>
            public readonly GameServer.Client client;

            public TableClient(ulong chips)
            {
                GameServer.Server server = Game.Server;
                // NewPlayer and the settings change alter shared server state, so they run under
                // the same lock that the facts take on the server.
                lock (server)
                {
                    player = server.NewPlayer();
                    player.Chips = chips;
                    // Holds the next hand back for ten minutes, so a new hand starts only when a
                    // fact asks for it; the fold fact fires the table's nextHand timer by hand.
                    server.NextHandDelayMs = 600000;
                }
                tcp = new TcpClient("127.0.0.1", server.SocketPort);
                reader = new BinaryReader(tcp.GetStream());
                ByteBuffer login = new ByteBuffer();
                login.WriteUshort(0x5004);
                // The length field counts the body after the four-byte header: 4 bytes of user id,
                // 2 more bytes and the token's length, so a 32-character token gives 38.
                login.WriteUshort((ushort)(6 + player.Token.Length));
                login.WriteUint(player.UserId);
                login.WriteString(player.Token);
                tcp.GetStream().Write(login.ToArray(), 0, login.reciveSize);
                // Waiting for the login reply ensures that the server's clients list already holds
                // this connection when it is searched below.
                Expect(0x6004);
                lock (server.clients)
                {
                    // Single throws if the server holds no connection for this user id, or more
                    // than one, which fails the fact at once.
                    client = server.clients.Single(c => c.UserId == player.UserId);
                }
            }

            public void Send(Packet packet)
            {
                tcp.GetStream().Write(packet.bytes, 0, packet.bytes.Length);
            }

            /// <summary>Reads packets until one of the cmd comes; returns it whole, header first, as the decoders read it.</summary>
            public ByteBuffer Expect(ushort cmd)
            {
                // A five-second read timeout makes a packet that never comes fail the fact with an
                // IOException instead of blocking forever.
                tcp.ReceiveTimeout = 5000;
                while (true)
                {
                    ushort got = reader.ReadUInt16();
                    ushort length = reader.ReadUInt16();
                    // A packet that was not asked for is read in full and dropped, so the stream
                    // stays aligned on the next header.
                    byte[] body = reader.ReadBytes(length);
                    if (got == cmd)
                    {
                        // The header is written back in front of the body because the decoders
                        // read the command and length first.
                        ByteBuffer packet = new ByteBuffer();
                        packet.WriteUshort(got);
                        packet.WriteUshort(length);
                        packet.WriteBytes(body);
                        return packet;
                    }
                }
            }

            public void Dispose()
            {
                tcp.Close();
            }
        }

        static Model.RoomInfo Enter(TableClient me, uint roomId)
        {
            // Asks to enter the given room as a beginner room and decodes the reply as
            // EnterRoomSuccessInfo; any packets that come before it are skipped.
            me.Send(RoomCode.RequestEnterRoom(Config.RoomType.kRoomTypeBeginer, roomId));
            return Model.EnterRoomSuccessInfo.DecodeEnterRoomSuccessInfo(me.Expect(16386)).roomInfo;
        }

        static Model.ActionInfo MyTurn(TableClient me)
        {
            // Skips board action packets until one whose action type is below 5, and returns its
            // action; the callers then check that its timer seat is 0, the seat they sit in.
            while (true)
            {
                Model.BoardActionInfo board = Model.BoardActionInfo.DecodeBoardActionInfo(me.Expect(16399));
                if (board.acInfo.avInfo.playerActionType < 5)
                {
                    return board.acInfo;
                }
            }
        }

        [Fact]
        public void RoomListComesByTypeAndQuickStartFindsARoomOfMyChips()
        {
            using (TableClient me = new TableClient(5000))
            {
                // RoomsLogin is called on the server directly, so it takes the same lock as the
                // other direct server calls.
                lock (Game.Server)
                {
                    Game.Server.RoomsLogin(me.client);
                }
                Model.RoomListInfo list = Model.RoomListInfo.DecodeRoomListNew(me.Expect(0x6008));
                Assert.True(list.isStartReceive && list.isEndReceive);
                Assert.Equal(1, list.roomType);
                Assert.Equal(list.roomCounts, list.rooms.Count);
                // Every listed room must be of type 1, with a big blind twice the small blind and
                // a buy-in range that is not empty.
                Assert.All(list.rooms, r => Assert.True(r.roomType == 1 && r.smallBlind * 2 == r.bigBlind && r.minBuy < r.maxBuy));

                me.Send(RoomCode.RequestQuickStart());
                Model.RoomInfo room = Model.EnterRoomSuccessInfo.DecodeEnterRoomSuccessInfo(me.Expect(16386)).roomInfo;
                // The room must accept 5000 chips, and its minimum must be above 500: a minimum of
                // 1000 passes (10000 > 5000), and one of 400 fails (4000 is not above 5000).
                Assert.True(room.minBuyIn <= 5000 && room.minBuyIn * 10 > 5000, "the dearest room that my chips buy into");
                me.Send(RoomCode.RequestOutRoom());
                Model.PlayerOutRoomInfo outInfo = Model.PlayerOutRoomInfo.DecodePlayerOutRoomInfo(me.Expect(16416));
                // Leaving a room without ever sitting returns all 5000 chips.
                Assert.Equal(5000ul, outInfo.gameChips);
                Assert.Equal(0, outInfo.exitFlag);
            }
        }

        [Fact]
        public void ASeatedPlayerPlaysAHandAgainstTheHouseToTheShowdown()
        {
            using (TableClient me = new TableClient(1000))
            {
                Model.RoomInfo room = Enter(me, 1002);
                // Room 1002 must be empty and idle, or the stacked deck and seat 0 below would not
                // hold.
                Assert.Equal(0, room.state);
                Assert.Empty(room.players);
                RoomDataCenter data = RoomDataCenter.Instance;
                // The client data centre is reset from this room, so the packets fed into it below
                // start from this table.
                data.ResetRoomData(room);
                lock (Game.Server)
                {
                    // house: 2c 7d, me: As Ah, board: Ad Kc 9s 4h 3d
                    Game.Server.StackedDeck = new[] { "2c", "As", "7d", "Ah", "Ad", "Kc", "9s", "4h", "3d" }.Select(Card).ToList();
                }
                // Sits in seat 0 with the room's minimum buy-in, which moves that much from the
                // player's chips to the bank roll.
                me.Send(RoomCode.RequestSit(0, 0, room.minBuyIn));
                Model.PlayerSitInfo sit = Model.PlayerSitInfo.DecodePlayerSitInfo(me.Expect(16390));
                Assert.Equal(me.player.UserId, sit.playerInfo.userId);
                Assert.Equal(room.minBuyIn, sit.playerInfo.bankRoll);
                Assert.Equal(1000ul - room.minBuyIn, sit.playerInfo.totleMoney);
                // The house sits after the player, and its sit packet follows on the same socket.
                Model.PlayerSitInfo house = Model.PlayerSitInfo.DecodePlayerSitInfo(me.Expect(16390));
                Assert.Equal(GameServer.Server.HouseUserId, house.playerInfo.userId);
                data.players.AddPlayerData(sit.playerInfo);
                data.players.AddPlayerData(house.playerInfo);
                // Adding the house a second time keeps a single entry, so the count stays 2.
                data.players.AddPlayerData(house.playerInfo);
                Assert.Equal(2, data.players.playersStatus.Count);

                Model.GameBeginInfo begin = Model.GameBeginInfo.DecodeGameBeginInfo(me.Expect(16393));
                Assert.Equal(new[] { Card("As"), Card("Ah") }, new[] { begin.card1, begin.card2 });
                // Heads-up, the house holds the dealer button and posts the small blind, which
                // leaves the big blind to seat 0.
                Assert.Equal(house.playerInfo.seatNo, begin.dealerSeatNo);
                Assert.Equal(house.playerInfo.seatNo, begin.isSmallBlind);
                Assert.Equal((byte)0, begin.isBigBlind);
                Assert.Equal((ulong)room.bigBlind, begin.currentBigBlind);
                Assert.Equal(2, begin.players.Count);
                data.GameBegin(begin);
                Assert.Equal((byte)GameState.kChips, data.state.Value);
                Assert.Equal(1, data.handCards.cardFlag);
                // The player posts the big blind at once; a minimum buy-in of 400 with a big blind
                // of 4, for example, leaves 396.
                Assert.Equal(room.minBuyIn - room.bigBlind, data.players.GetPlayerStatusInfo(me.player.UserId).BankRoll);
                // GetSitPlayerId maps each seat in the begin packet to its user id.
                Assert.Equal(new Dictionary<byte, uint> { { 0, me.player.UserId }, { house.playerInfo.seatNo, GameServer.Server.HouseUserId } },
                    data.players.GetSitPlayerId(begin.players));

                Model.PlayerChipInInfo houseCall = Model.PlayerChipInInfo.DecodePlayerChipInInfo(me.Expect(16398));
                Assert.Equal((byte)Config.ChipInType.kChipInTypeCall, houseCall.chipInType);
                // The house tops its small blind up to the big blind, so its total chip-in equals
                // the big blind.
                Assert.Equal(room.bigBlind, houseCall.totleChipInValue);
                data.PlayerChipIn(houseCall);
                Assert.Equal((byte)PlayerStatus.Call, data.players.GetPlayerStatusInfo(house.playerInfo.seatNo).status);
                // Both blinds now match, so the pot about to be gathered is twice the big blind.
                Assert.Equal(2ul * room.bigBlind, data.pools.willChangeToValue);
                Assert.Equal(new ulong[] { room.bigBlind, room.bigBlind }, data.bets.betData.Select(b => b.betValue));
                ushort[] boardCmds = { 16395, 16396, 16397 };
                // Four betting rounds: the player checks each time, and after each of the first
                // three a board packet must come before the next turn; the last check leads to the
                // showdown.
                for (int street = 0; street < 4; street++)
                {
                    Model.ActionInfo turn = MyTurn(me);
                    // Timer seat 0 marks the turn as the player's own.
                    Assert.Equal((byte)0, turn.timerNo);
                    Assert.Equal((byte)Config.BoardActionType.kBoardActionTypeCheck, turn.avInfo.playerActionType);
                    me.Send(Model.ActionBoardCode.RequestChipIn(Config.ChipInType.kChipInTypeCheck, 0));
                    if (street < 3)
                    {
                        me.Expect(boardCmds[street]);
                    }
                }
                Model.CompareCardTypeInfo result = Model.CompareCardTypeInfo.DecodeCompareCardTypeInfo(me.Expect(16404));
                Model.CompareCardTypePlayerInfo mine = result.players.Single(p => p.userId == me.player.UserId);
                Assert.True(Model.CompareCardTypePlayerInfo.IsWiner(mine));
                // The two aces in hand, with the ace of diamonds on the board, make three aces
                // against the house's 2c 7d.
                Assert.Equal((byte)Config.PokerType.kPokerTypeThreeOfKind, mine.cardType);
                // The pot is both big blinds, and the bank roll is the buy-in less the big blind
                // plus that pot: with 400 and 4, that is 396 + 8 = 404.
                Assert.Equal(2ul * room.bigBlind, mine.winChips);
                Assert.Equal(room.minBuyIn + room.bigBlind, mine.bankRoll);
                Assert.Equal(new List<ulong> { 2ul * room.bigBlind }, result.pools);
                me.Expect(16403);

                me.Send(RoomCode.RequestStandup());
                Model.PlayerStandUpInfo stand = Model.PlayerStandUpInfo.DecodePlayerStandUpInfo(me.Expect(16391));
                // Standing moves the bank roll back to the chips: 1000 − buy-in + (buy-in + big
                // blind) = 1000 + big blind.
                Assert.Equal(1000ul + room.bigBlind, stand.gameChips);
                data.players.PlayerStandup(stand);
                // Once the player has stood up, the data centre no longer holds them.
                Assert.Null(data.players.GetPlayerStatusInfo(me.player.UserId));
            }
        }

        [Fact]
        public void APlayerEnteringATableReadsEachSeatedPlayer()
        {
            using (TableClient me = new TableClient(1000))
            using (TableClient other = new TableClient(1000))
            {
                Model.RoomInfo room = Enter(me, 1001);
                // Waiting for the game begin ensures that the house has sat and the blinds are
                // posted before the second player enters.
                me.Send(RoomCode.RequestSit(0, 0, room.minBuyIn));
                me.Expect(16393);
                Model.RoomInfo seen = Enter(other, 1001);
                // The entering player receives both seated players, the first one then the house.
                Assert.Equal(new[] { me.player.UserId, GameServer.Server.HouseUserId }, seen.players.Select(p => p.userId));
                Assert.Equal(me.player.NickName, seen.players[0].nickName);
                Assert.All(seen.players, p => Assert.Equal(string.Empty, p.city + p.other));
                // One bet for each posted blind.
                Assert.Equal(2, seen.bets.Count);
            }
        }

        [Fact]
        public void AFoldEndsTheHandWithoutShowdownAndAnAllInRunsOutTheBoard()
        {
            using (TableClient me = new TableClient(1000))
            {
                Model.RoomInfo room = Enter(me, 1003);
                me.Send(RoomCode.RequestSit(0, 0, room.minBuyIn));
                me.Expect(16393);
                MyTurn(me);
                // Folding at the first turn gives up the big blind already posted and ends the
                // hand without a showdown.
                me.Send(Model.ActionBoardCode.RequestChipIn(Config.ChipInType.kChipInTypeFold, 0));
                Model.DiscompareCardTypeInfo fold = Model.DiscompareCardTypeInfo.DecodeDiscompareCardTypeInfo(me.Expect(16405));
                Assert.Equal(GameServer.Server.HouseUserId, fold.winnerId);
                Assert.Equal(room.minBuyIn - room.bigBlind, fold.players.Single(p => p.userId == me.player.UserId).bankRoll);
                me.Expect(16403);

                lock (Game.Server)
                {
                    // now I am the dealer and small blind: me As Ah, house 2c 7d
                    Game.Server.StackedDeck = new[] { "As", "2c", "Ah", "7d", "Ad", "Kc", "9s", "4h", "3d" }.Select(Card).ToList();
                    // Fires the table's next-hand timer once, right away, because the client
                    // constructor set the delay to ten minutes; the new deck must be in place
                    // before this call.
                    Game.Server.tables.Single(t => t.roomId == 1003).nextHand.Change(0, System.Threading.Timeout.Infinite);
                }
                Model.GameBeginInfo begin = Model.GameBeginInfo.DecodeGameBeginInfo(me.Expect(16393));
                // Seat 0 now holds the small blind, so the player acts first, and that action
                // comes inside the begin packet.
                Assert.Equal(0, begin.isSmallBlind);
                Model.ActionInfo turn = begin.acInfo;
                Assert.Equal((byte)0, turn.timerNo);
                Assert.Equal((byte)Config.BoardActionType.kBoardActionTypeCall, turn.avInfo.playerActionType);
                // To call, the player adds only the small blind, which is the gap up to the big
                // blind.
                Assert.Equal(room.smallBlind, turn.avInfo.callValue);
                // The most the player can raise is the bank roll left after the lost big blind and
                // the posted small blind.
                Assert.Equal(room.minBuyIn - room.bigBlind - room.smallBlind, turn.avInfo.raiseMaxValue);
                // After the all-in, the rest of the board comes in one packet of five cards before
                // the showdown.
                me.Send(Model.ActionBoardCode.RequestChipIn(Config.ChipInType.kChipInTypeAllin, turn.avInfo.allInValue));
                Model.AllPokers all = Model.AllPokers.DecodeAllPokers(me.Expect(16401));
                Assert.Equal(5, all.cards.Count);
                Model.CompareCardTypeInfo result = Model.CompareCardTypeInfo.DecodeCompareCardTypeInfo(me.Expect(16404));
                // The house matches the whole stack, so winning with three aces doubles the bank
                // roll to 2 × (minimum − big blind).
                Assert.Equal(2 * (room.minBuyIn - room.bigBlind), result.players.Single(p => p.userId == me.player.UserId).bankRoll);
                me.Send(RoomCode.RequestOutRoom());
                // Chips after leaving: 1000 − minimum + 2 × (minimum − big blind) = 1000 + minimum
                // − 2 × big blind; with 400 and 4, that is 1392.
                Assert.Equal(1000ul + room.minBuyIn - 2 * room.bigBlind, Model.PlayerOutRoomInfo.DecodePlayerOutRoomInfo(me.Expect(16416)).gameChips);
            }
        }

        [Theory]
        [InlineData("As Ks Qs Js 10s 2d 3c", Config.PokerType.kPokerTypeRoyalFlush)]
        [InlineData("9h 8h 7h 6h 5h Ah Ad", Config.PokerType.kPokerTypeStraightFlush)]
        [InlineData("Ac 2c 3c 4c 5c Kd Kh", Config.PokerType.kPokerTypeStraightFlush)]
        [InlineData("7s 7h 7d 7c Ks Kh Kd", Config.PokerType.kPokerTypeFourOfKind)]
        [InlineData("Qs Qh Qd 9c 9s 2d 3c", Config.PokerType.kPokerTypeFullHouse)]
        [InlineData("Qs Qh Qd 9c 9s 9d 3c", Config.PokerType.kPokerTypeFullHouse)]
        [InlineData("2d 9d Jd 4d Kd Ks Kh", Config.PokerType.kPokerTypeFlush)]
        [InlineData("5s 6d 7h 8c 9s Ks Kh", Config.PokerType.kPokerTypeStraight)]
        [InlineData("As 2d 3h 4c 5s Kd Qh", Config.PokerType.kPokerTypeStraight)]
        [InlineData("Js Jd Jh 2c 5s 9d Qh", Config.PokerType.kPokerTypeThreeOfKind)]
        [InlineData("Js Jd 5h 5c 2s 2d Qh", Config.PokerType.kPokerTypeTwoPair)]
        [InlineData("Js Jd 5h 7c 2s 9d Qh", Config.PokerType.kPokerTypeOnePair)]
        [InlineData("Js 3d 5h 7c 2s 9d Qh", (Config.PokerType)0)]
        public void EveryHandTypeIsFoundAmongSevenCards(string cards, Config.PokerType type)
        {
            // Each row gives two hole cards and then five board cards, together with the best type
            // among them; type 0 means no pair or better.
            Assert.Equal(type, Hand(cards).PokerType);
        }

        [Fact]
        public void HandsAreOrderedByTypeThenRanksAndEqualHandsTie()
        {
            string[] ordered =
            {
                "Js 3d 5h 7c 2s 9d Qh",     // queen high
                "Js 3d 5h 8c 2s 9d Qh",     // better kicker
                "2s 2d 5h 7c 9s Jd Qh",     // pair of twos
                "Js Jd 5h 7c 2s 9d Qh",     // pair of jacks
                "Js Jd 5h 5c 2s 9d Qh",     // two pairs, queen kicker
                "Js Jd 5h 5c 2s 9d Ah",     // two pairs, ace kicker
                "Js Jd Jh 2c 5s 9d Qh",     // three jacks
                "As 2d 3h 4c 5s Kd Qh",     // the wheel: five high
                "2s 3d 4h 5c 6s Kd Qh",     // six high straight
                "2d 9d Jd 4d Kd Ks Kh",     // flush
                "Qs Qh Qd 9c 9s 2d 3c",     // full house
                "7s 7h 7d 7c Ks Kh Kd",     // four of a kind
                "Ac 2c 3c 4c 5c Kd Kh",     // wheel straight flush
                "As Ks Qs Js 10s 2d 3c",    // royal flush
            };
            // Value ranks whole hands, so each entry must score strictly above the one before it.
            int[] values = ordered.Select(h => Hand(h).Value).ToArray();
            for (int i = 1; i < values.Length; i++)
            {
                Assert.True(values[i] > values[i - 1], ordered[i] + " beats " + ordered[i - 1]);
            }
            // The best five cards alone count: the sixth and seventh do not break a tie.
            Assert.Equal(Hand("As Ad Kh Qc Js 3d 2h").Value, Hand("Ah Ac Ks Qd Jh 4c 2s").Value);
            // Four nines with an ace: the two remaining cards, 2 3 or K Q, fall outside the best
            // five and give the same value.
            Assert.Equal(Hand("2s 3d 9h 9c 9s 9d Ah").Value, Hand("Kc Qd 9h 9c 9s 9d Ah").Value);
            PokerTypeCalculate hand = Hand("As Ks Qs Js 10s 2d 3c");
            // Reset clears both the type and the value to 0.
            hand.Reset();
            Assert.Equal((Config.PokerType)0, hand.PokerType);
            Assert.Equal(0, hand.Value);
        }

        [Fact]
        public void CardBytesHoldSuitAndRankAndZeroIsAFaceDownCard()
        {
            Poker ace = new Poker(Card("As"));
            // The byte 78 made by Card("As") reads back as spade and ace.
            Assert.Equal(Poker.Suit.Spade, ace.Suitv);
            Assert.Equal(Poker.Rank.Ace, ace.Rankv);
            Poker back = new Poker(0);
            Assert.Equal(Poker.Suit.Unknown, back.Suitv);
            Assert.Equal(Poker.Rank.Unknown, back.Rankv);
            Assert.NotEqual(Poker.PokerPictureName(ace), Poker.PokerPictureName(back));
            PokerTypeCalculate calculate = new PokerTypeCalculate();
            // Face-down cards count toward no hand, so two of them with one ace give type 0.
            calculate.AddPokers(new List<Poker> { back, back, ace });
            Assert.Equal((Config.PokerType)0, calculate.PokerType);
        }
    }
}
