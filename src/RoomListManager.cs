/*
 * Keeps the latest room lists for each room type and turns them into the lists the room screen
 * shows. Room-list pushes arrive through SocketDataDecodeCompleted, which stores the rooms in
 * allTypeRoomList, rebuilds the room-id prefix index in hashArray, then fires getRoomlistCallback.
 * Readers call GetRoomsWithType for the default grouped order, GetRoomBySort for a chosen sort
 * key, or SearchRooms for an id-prefix lookup. The first two filter rooms through the flags in
 * roomListSettings. The index rebuild and the search share a lock on hashArray.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RoomListManager : Singleton<RoomListManager>
{
    public const string assetBundleName = "roomlist";
    public delegate void GetRoomlistCallback();
    public GetRoomlistCallback getRoomlistCallback;
    public delegate void RoomlistResortCallback(Config.RoomListSort type);
    public RoomlistResortCallback roomlistResortCallbackHandler;
    public delegate void RoomlistSearchCallback(string id);
    public RoomlistSearchCallback roomlistSearchCallbackHandler;

    /// <summary>
    /// Ten flags, read both by seat count (2 to 9, in HideRoomListWithSetting) and by the integer
    /// value of a Config.RoomListSetting. Flags 0 and 1 start false and the rest start true.
    /// </summary>
    private bool[] roomListSettings;//房间列表设置

    /// <summary>
    /// Six lists, one per room type, at index (int)type - 1. Each push for a type replaces that
    /// type's list wholesale.
    /// </summary>
    public List<List<Model.Room>> allTypeRoomList;

    /// <summary>
    /// Bucket count for the id-prefix index. Only prefixes below 99999 are indexed, so 99999 itself
    /// and every prefix of six or more digits are skipped.
    /// </summary>
    private int hashMax = 99999;
    /// <summary>
    /// hashArray[k] holds each stored room whose decimal id starts with the digits of k. For
    /// example, room 4521 sits in buckets 4, 45, 452 and 4521.
    /// </summary>
    private List<List<Model.Room>> hashArray;
    public RoomListManager()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;

        allTypeRoomList = new List<List<Model.Room>>();
        for (int i = 0; i < 6; i++)
        {
            List<Model.Room> roomArray = new List<Model.Room>();
            allTypeRoomList.Add(roomArray);
        }

        roomListSettings = new bool[10];
        for (int i = 0; i < 10; i++)
        {
            if (i < 2)
            {
                roomListSettings[i] = false;
            }
            else
            {
                roomListSettings[i] = true;
            }
        }

        hashArray  = new  List<List<Model.Room>>();
        // All buckets are allocated up front, so lookups can index by key without an existence
        // check.
        for (int i = 0; i < hashMax; i++)
        {
            List<Model.Room> roomHashArray = new List<Model.Room>();
            hashArray.Add(roomHashArray);
        }

    }
    Config.RoomType roomType;
    public Config.RoomType CurrentRoomType
    {
        get
        {
            return roomType;
        }
        set
        {
            roomType = value;
        }

    }

    int FullRoomCounts(List<Model.Room> rooms)
    {
        int counts = 0;
        for (int i = 0; i < rooms.Count; i++)
        {
            Model.Room room = rooms[i];
            if (room.currentPlayerCounts == room.maxPlayer)
            {
                counts++;
            }
        }
        return counts;
    }
    /// <summary>
    /// Reorders the list in place. Full rooms go first, then non-full rooms with more players come
    /// before those with fewer. On equal player counts, the smaller small blind wins when the later
    /// room is a beginner room, and the larger otherwise. With more than two full rooms, all but
    /// two are rotated to the end; for example, five full rooms give three moves.
    /// </summary>
    void Sequence(List<Model.Room> rooms)
    {
        if (rooms.Count == 0)
        {
            return;
        }
        int count = rooms.Count;
        for (int i = 0; i < count; i++)
        {
            Model.Room room = rooms[i];
            if (room.currentPlayerCounts == room.maxPlayer)
            {
                // Moving room i to the front shifts only earlier rooms, so the room at i + 1 is
                // still the next one checked.
                rooms.RemoveAt(i);
                rooms.Insert(0, room);
            }
        }
        // Selection-style pass: each slot i takes any later non-full room that ranks higher, and
        // room always holds the current occupant of slot i.
        for (int i = 0; i < count; i++)
        {
            Model.Room room = rooms[i];
            if (room.currentPlayerCounts == room.maxPlayer)
            {
                continue;
            }
            else
            {
                for (int j = i; j < count; j++)
                {
                    Model.Room room2 = rooms[j];
                    if (room2.currentPlayerCounts == room2.maxPlayer)
                    {
                        continue;
                    }
                    else
                    {
                        //人数
                        if (room2.currentPlayerCounts > room.currentPlayerCounts)
                        {
                            rooms[i] = room2;
                            rooms[j] = room;
                            room = room2;
                        }
                        else if (room2.currentPlayerCounts == room.currentPlayerCounts)
                        {
                            if (room2.roomType == (byte)Config.RoomType.kRoomTypeBeginer)
                            {
                                if (room2.smallBlind < room.smallBlind)
                                {
                                    rooms[i] = room2;
                                    rooms[j] = room;
                                    room = room2;
                                }
                            }
                            else
                            {
                                if (room2.smallBlind > room.smallBlind)
                                {
                                    rooms[i] = room2;
                                    rooms[j] = room;
                                    room = room2;
                                }
                            }
                        }
                    }
                }
            }
        }
        int counts = FullRoomCounts(rooms);
        if (counts > 2)
        {
            for (int i = counts - 2; i > 0; i--)
            {
                Model.Room room = rooms[0];
                rooms.RemoveAt(0);
                rooms.Add(room);
            }
        }
    }
    void RecvRoomListWithType(Config.RoomType type, List<Model.Room> rooms)
    {
        // Room type values start at 1. A type outside 1 to 6 is ignored and leaves every stored
        // list unchanged.
        int typeIndex = (int)type - 1;
        if (typeIndex < 0 || typeIndex >= allTypeRoomList.Count)
        {
            return;
        }
        List<Model.Room> roomArray = allTypeRoomList[typeIndex];
        // Clearing and then copying keeps this list separate from the passed list object, so later
        // appends to it, such as to DecodeRoomListNew's accumulator, do not reach it. The Room
        // objects themselves are shared.
        roomArray.Clear();
        for (int i = 0, count = rooms.Count; i < count; i++)
        {
            Model.Room info = rooms[i];
            roomArray.Add(info);
        }
    }
    public void RecvRoomList(Model.RoomListInfo info)
    {
        Config.RoomType type = (Config.RoomType)info.roomType;
        List<Model.Room> rooms = info.rooms;

        // The type list must be updated before indexing. The rebuild drops rooms that no type list
        // holds, so rooms replaced here leave the index in this same call.
        RecvRoomListWithType(type, rooms);
        GenerationHashArray(rooms);
    }

    /// <summary>
    /// Precondition: type must map to index 0 to 5 of allTypeRoomList. Returns null when nothing is
    /// stored for the type; otherwise returns a new list of the three groups below, passed through
    /// the display filter.
    /// </summary>
    public List<Model.Room> GetRoomsWithType(Config.RoomType type)
    {
        List<Model.Room> rooms = null;
        List<Model.Room> roomInGameArray = new List<Model.Room>();
        List<Model.Room> roomEmptyArray = new List<Model.Room>();
        List<Model.Room> roomFullArray = new List<Model.Room>();

        List<Model.Room> allRoomArray = allTypeRoomList[(int)type - 1];
        int count = allRoomArray.Count;
        if (count != 0)
        {
            rooms = new List<Model.Room>();

            for (int i = 0; i < count; i++)
            {

                Model.Room room = allRoomArray[i];
                byte max = room.maxPlayer;
                uint currentPlayer = room.currentPlayerCounts;

                // There are three groups: full rooms; rooms with more than one player at tables of
                // five or more seats; and everything else. Example: 3 of 6 goes to the second
                // group, while 1 of 6 and 3 of 4 go to the third.
                if (currentPlayer == max)
                {
                    roomFullArray.Add(room);
                }
                else if (currentPlayer > 1 && max >= 5)
                {
                    roomInGameArray.Add(room);
                }
                else
                {
                    roomEmptyArray.Add(room);
                }
            }
        }

        if (rooms != null)
        {
            RoomFiveComparer fiveCompare = new RoomFiveComparer();
            RoomTwoComparer twoCompare = new RoomTwoComparer();
            roomInGameArray.Sort(fiveCompare);
            roomEmptyArray.Sort(twoCompare);

            // Order before the move below: in-game rooms by fewest free seats, then the rest by
            // most players, then full rooms in stored order.
            rooms.AddRange(roomInGameArray);
            rooms.AddRange(roomEmptyArray);
            rooms.AddRange(roomFullArray);

            int movedFullRooms = 0;
            // Walks back from the end over the full-room tail and moves at most two full rooms to
            // the top. After a move, the room before it lands at i, and i++ cancels the loop's i--
            // so that room is checked next. Example: G, F1, F2, F3 becomes F2, F3, G, F1.
            for (int i = rooms.Count - 1; i > rooms.Count - 1 - roomFullArray.Count; i--)
            {
                Model.Room room = rooms[i];
                byte max = room.maxPlayer;
                uint currentPlayer = room.currentPlayerCounts;

                if (currentPlayer == max)
                {
                    rooms.RemoveAt(i);
                    rooms.Insert(0, room);
                    i++;
                    movedFullRooms++;
                    if (movedFullRooms == 2)
                    {
                        break;
                    }

                }
                else
                {
                    break;
                }
            }

            rooms = HideRoomListWithSetting(rooms);
        }



        return rooms;
    }
    /// <summary>
    /// Sorts the filtered list from GetRoomsWithType by one key, which overrides the grouped order
    /// wherever that key differs. A null result passes through unsorted.
    /// </summary>
    public List<Model.Room> GetRoomBySort(Config.RoomType type, Config.RoomListSort order)
    {
        List<Model.Room> rooms = GetRoomsWithType(type);


        RoomListManager.RoomComparer compare = new RoomComparer(order);
        if (rooms != null)
        {
            rooms.Sort(compare);
        }
        return rooms;
    }


    /// <summary>
    /// A room is kept only when its seat count is 2 to 9 and the flag at that seat count is true;
    /// rooms with any other seat count are dropped. Among kept rooms, empty ones stay only while
    /// kRoomListHideTypeShowEmpty reads false, and full ones only while kRoomListHideTypeShowFull
    /// reads false. Example: with the default flags, a 6-seat room with 2 players is kept.
    /// </summary>
    public List<Model.Room> HideRoomListWithSetting(List<Model.Room> roomsArray)
    {
        List<Model.Room> showRoomsArray = new List<Model.Room>();
        List<Model.Room> rooms = roomsArray;
        for (int i = 0, count = rooms.Count; i < count; i++)
        {
            Model.Room room = rooms[i];
            bool isShow = true;
            // The length check stops seat counts of 10 or more from indexing past the array; such
            // rooms read as false.
            bool roomSetting = room.maxPlayer < roomListSettings.Length && roomListSettings[room.maxPlayer];
            if (((room.maxPlayer == 2) && roomSetting)
                || ((room.maxPlayer == 3) && roomSetting)
                || ((room.maxPlayer == 4) && roomSetting)
                || ((room.maxPlayer == 5) && roomSetting)
                || ((room.maxPlayer == 6) && roomSetting)
                || ((room.maxPlayer == 7) && roomSetting)
                || ((room.maxPlayer == 8) && roomSetting)
                || ((room.maxPlayer == 9) && roomSetting))
            {
                isShow = false;
            }

            if (!isShow)
            {
                bool roomEmptyShow = !GetSetting(Config.RoomListSetting.kRoomListHideTypeShowEmpty);
                bool roomFullShow = !GetSetting(Config.RoomListSetting.kRoomListHideTypeShowFull);
                if (room.currentPlayerCounts == 0)
                {
                    if (roomEmptyShow)
                        showRoomsArray.Add(room);
                }
                else if (room.currentPlayerCounts == room.maxPlayer)
                {
                    if (roomFullShow)
                        showRoomsArray.Add(room);
                }
                else
                {
                    showRoomsArray.Add(room);
                }
            }

        }
        return showRoomsArray;
    }

    /// <summary>
    /// A setting beyond the array length is ignored. Only the in-memory flags change.
    /// </summary>
    public void ChangeRoomListSetting(Config.RoomListSetting setting, bool show)
    {
        int settingNum = (int)setting;
        if (roomListSettings.Length > settingNum)
        {
            roomListSettings[settingNum] = show;
        }
    }
    /// <summary>
    /// Precondition: the setting's integer value must be an index into the ten-flag array, because
    /// this read has no range check.
    /// </summary>
    public bool GetSetting(Config.RoomListSetting setting)
    {

        return roomListSettings[(int)setting];
    }

    /// <summary>
    /// Restores the room type saved under the PlayerPrefs key RoomType, or picks one from the
    /// player's chips: under 8000 is beginner, 8000 to 79999 primary, 80000 to 1599999
    /// intermediate, and 1600000 or more advanced. For example, 50000 chips gives primary. Both
    /// paths then reset the flags to the constructor's defaults.
    /// </summary>
    public void InitSettingValue()
    {
        if (PlayerPrefs.HasKey("RoomType"))
        {
            roomType = (Config.RoomType)PlayerPrefs.GetInt("RoomType");
        }
        else
        {
            ulong gameChips = Singleton<Player>.Instance.GameChips;

            if (gameChips < 8000)
            {
                roomType = Config.RoomType.kRoomTypeBeginer;
            }
            else if (gameChips >= 8000 && gameChips < 80000)
            {
                roomType = Config.RoomType.kRoomTypePrimary;
            }
            else if (gameChips >= 80000 && gameChips < 1600000)
            {
                roomType = Config.RoomType.kRoomTypeIntermediate;
            }
            else
            {
                roomType = Config.RoomType.kRoomTypeAdvanced;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (i < 2)
            {
                roomListSettings[i] = false;
            }
            else
            {
                roomListSettings[i] = true;
            }
        }
    }

    /// <summary>
    /// Looks up rooms by id prefix across all types after stripping dashes, so "12-3" returns
    /// bucket 123. Empty or non-integer input returns null, and numbers are clamped to 0 to 99998.
    /// The result is the bucket list itself and skips the display filter.
    /// </summary>
    public List<Model.Room> SearchRooms(string roomId)
    {
        roomId = roomId.Replace("-", string.Empty);

        if (roomId == string.Empty)
        {
            return null;
        }
        int num;
        if (!int.TryParse(roomId, out num))
        {
            return null;
        }
        if (num < 0)
        {
            num = 0;
        }
        else if (num >= hashMax)
        {
            num = hashMax - 1;
        }
        lock (hashArray)
        {
            return hashArray[num];
        }
    }
    /// <summary>
    /// Called after this push's type list is stored. First, each room that no type list still holds
    /// (compared by reference) is removed from every bucket. Then each pushed room is added to the
    /// bucket of every id prefix below hashMax, unless a room with the same id is already there.
    /// Example: room 123456 goes to buckets 1, 12, 123, 1234 and 12345.
    /// </summary>
    protected void GenerationHashArray(List<Model.Room> rooms)
    {
        lock (hashArray)
        {
            // a room that no list holds any more (closed, or replaced by a newer push) leaves the index
            HashSet<Model.Room> held = new HashSet<Model.Room>();
            allTypeRoomList.ForEach(held.UnionWith);
            foreach (List<Model.Room> keyList in hashArray)
            {
                keyList.RemoveAll(r => !held.Contains(r));
            }
            Int64 count = rooms.Count;
            for (int i = 0; i < count; i++)
            {
                Model.Room room = rooms[i];
                string roomIdStr = room.roomId.ToString();
                for (int j = 1; j <= roomIdStr.Length; j++)
                {
                    string sub = roomIdStr.Substring(0, j);
                    int key = int.Parse(sub);
                    if (key < hashMax)
                    {
                        List<Model.Room> keyList = hashArray[key];
                        bool exist = IsRoomExist(room, keyList);
                        if (!exist)
                        {
                            keyList.Add(room);
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Linear scan that compares ids only, so a different object for the same room counts as
    /// present.
    /// </summary>
    bool IsRoomExist(Model.Room room, List<Model.Room> rooms)
    {
        bool flag = false;
        uint rid = room.roomId;
        for (int i = 0, count = rooms.Count; i < count; i++)
        {
            Model.Room r = rooms[i];
            if (r.roomId == rid)
            {
                flag = true;
                break;
            }
        }

        return flag;
    }

    /// <summary>
    /// Returns the first room with id rId, or null if none matches. Both sides widen to long before
    /// the compare, so a negative rId never matches.
    /// </summary>
    Model.Room FindRoom(int rId, List<Model.Room> rooms)
    {
        Model.Room findRoom = null;
        for (int i = 0, count = rooms.Count; i < count; i++)
        {
            Model.Room room = rooms[i];
            if (room.roomId == rId)
            {
                findRoom = room;
                break;
            }
        }
        return findRoom;
    }
    /// <summary>
    /// Returns 0 when no room matches, the same value as a match in the first position.
    /// </summary>
    int FindRoomIndex(int rId, List<Model.Room> rooms)
    {
        int index = 0;
        for (int i = 0, count = rooms.Count; i < count; i++)
        {
            Model.Room room = rooms[i];
            if (room.roomId == rId)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Handles only command 0x6008, whose payload must be a RoomListInfo. The rooms are stored and
    /// indexed before getRoomlistCallback fires, so listeners read the updated lists. Other
    /// commands are ignored.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case 0x6008:  //游戏 - 推送房间列表
                Model.RoomListInfo info = (Model.RoomListInfo)objectStruct;
                Log.PrintLog(info.ToString());
                Singleton<RoomListManager>.Instance.RecvRoomList(info);
                if (getRoomlistCallback != null)
                {
                    getRoomlistCallback();
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Orders in-game rooms: fewest free seats first, then fewer seats, then higher small blind,
    /// then higher fast-room flag. Example: 8 of 9 (1 free) comes before 4 of 6 (2 free).
    /// </summary>
    private class RoomFiveComparer : IComparer<Model.Room>
    {
        public RoomFiveComparer()
        {
        }
        public int Compare(Model.Room info1, Model.Room info2)
        {
            int result = 0;

            byte fastRoomFlag1 = info1.fastRoomFlag;
            byte fastRoomFlag2 = info2.fastRoomFlag;

            byte max1 = info1.maxPlayer;
            byte max2 = info2.maxPlayer;

            uint smallBlind1 = info1.smallBlind;
            uint smallBlind2 = info2.smallBlind;

            uint currentPlayer1 = info1.currentPlayerCounts;
            uint currentPlayer2 = info2.currentPlayerCounts;

            uint restPlayer1 = max1 - currentPlayer1;
            uint restPlayer2 = max2 - currentPlayer2;

            result = restPlayer1.CompareTo(restPlayer2);

            if (result == 0)
            {
                result = max1.CompareTo(max2);
                if (result == 0)
                {
                    result = smallBlind2.CompareTo(smallBlind1);
                    if (result == 0)
                    {
                        result = fastRoomFlag2.CompareTo(fastRoomFlag1);
                    }
                }
            }
            return result;
        }
    }
    /// <summary>
    /// Orders the remaining rooms: most players first, then higher small blind, then higher
    /// fast-room flag, then fewer seats.
    /// </summary>
    private class RoomTwoComparer : IComparer<Model.Room>
    {
        public RoomTwoComparer()
        {
        }
        public int Compare(Model.Room info1, Model.Room info2)
        {
            int result = 0;

            byte fastRoomFlag1 = info1.fastRoomFlag;
            byte fastRoomFlag2 = info2.fastRoomFlag;

            byte max1 = info1.maxPlayer;
            byte max2 = info2.maxPlayer;

            uint smallBlind1 = info1.smallBlind;
            uint smallBlind2 = info2.smallBlind;

            uint currentPlayer1 = info1.currentPlayerCounts;
            uint currentPlayer2 = info2.currentPlayerCounts;

            result = currentPlayer2.CompareTo(currentPlayer1);

            if (result == 0)
            {
                result = smallBlind2.CompareTo(smallBlind1);
                if (result == 0)
                {
                    result = fastRoomFlag2.CompareTo(fastRoomFlag1);
                    if (result == 0)
                    {
                        result = max1.CompareTo(max2);
                    }
                }
            }
            return result;
        }
    }
    /// <summary>
    /// Compares by the single key that order selects. Positive sorts id, small blind, player count
    /// and minimum buy-in ascending, but for speed Positive puts a higher fast-room flag first. An
    /// unknown order treats all rooms as equal.
    /// </summary>
    private class RoomComparer : IComparer<Model.Room>
    {
        Config.RoomListSort order;
        public RoomComparer(Config.RoomListSort order)
        {
            this.order = order;
        }
        public int Compare(Model.Room info1, Model.Room info2)
        {
            int result = 0;

            uint roomId1 = info1.roomId;
            uint roomId2 = info2.roomId;

            uint fastRoomFlag1 = info1.fastRoomFlag;
            uint fastRoomFlag2 = info2.fastRoomFlag;

            uint smallBlind1 = info1.smallBlind;
            uint smallBlind2 = info2.smallBlind;

            uint currentPlayer1 = info1.currentPlayerCounts;
            uint currentPlayer2 = info2.currentPlayerCounts;

            uint minBuy1 = info1.minBuy;
            uint minBuy2 = info2.minBuy;

            switch (order)
            {
                case Config.RoomListSort.kRoomListIdPositive:
                    {
                        result = roomId1.CompareTo(roomId2);
                        break;
                    }
                case Config.RoomListSort.kRoomListIdNegative:
                    {
                        result = roomId2.CompareTo(roomId1);
                        break;
                    }
                case Config.RoomListSort.kRoomListSpeedPositive:
                    {
                        result = fastRoomFlag2.CompareTo(fastRoomFlag1);
                        break;
                    }
                case Config.RoomListSort.kRoomListSpeedNegative:
                    {
                        result = fastRoomFlag1.CompareTo(fastRoomFlag2);
                        break;
                    }
                case Config.RoomListSort.kRoomListBlindPositive:
                    {
                        result = smallBlind1.CompareTo(smallBlind2);
                        break;
                    }
                case Config.RoomListSort.kRoomListBlindNegative:
                    {
                        result = smallBlind2.CompareTo(smallBlind1);
                        break;
                    }
                case Config.RoomListSort.kRoomListPlayerPositive:
                    {
                        result = currentPlayer1.CompareTo(currentPlayer2);
                        break;
                    }
                case Config.RoomListSort.kRoomListPlayerNegative:
                    {
                        result = currentPlayer2.CompareTo(currentPlayer1);
                        break;
                    }
                case Config.RoomListSort.kRoomListBuyinPositive:
                    {
                        result = minBuy1.CompareTo(minBuy2);
                        break;
                    }
                case Config.RoomListSort.kRoomListBuyinNegative:
                    {
                        result = minBuy2.CompareTo(minBuy1);
                        break;
                    }
                default:
                    break;
            }

            return result;
        }
    }
}
