/*
 * Shows the rooms of the manager's current room type in a reusing scroll view. Start loads the
 * list and subscribes to the manager's push, resort and search callbacks, and OnDestroy removes
 * the same three handlers. Each callback replaces rooms and reloads the view, and RefreshCellData
 * binds each visible cell to the room at its index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomScrollView : ReusingScrollView
{
    List<Model.Room> rooms;
    public RoomScrollView()
    {

    }

    void Start()
    {
        rooms = Singleton<RoomListManager>.Instance.GetRoomsWithType(Singleton<RoomListManager>.Instance.CurrentRoomType);
        this.Reload(rooms);
        Singleton<RoomListManager>.Instance.getRoomlistCallback += GetRoomlistCallback;
        Singleton<RoomListManager>.Instance.roomlistResortCallbackHandler += RoomlistResortCallback;
        Singleton<RoomListManager>.Instance.roomlistSearchCallbackHandler += RoomlistSearchCallback;
    }

    protected override void InitReusingScrollViewCells(InitScrollViewCellsCallback callback)
    {
        // Hands the loaded RoomlistCellPrefabs object to callback. A null requester means callback
        // is never called.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("RoomlistCellPrefabs", RoomListManager.assetBundleName, this, (AssetLoadRequest requester) =>
            {
                if (requester != null)
                {
                    UnityEngine.Object obj = requester.GetObject("RoomlistCellPrefabs");
                    if(callback!=null)
                    {
                        callback(obj);
                    }

                }

        });
    }

    protected override void RefreshCellData()
    {
        // rooms is null when the current type has no stored rooms or the search input is empty or
        // not a number.
        if (rooms == null)
        {
            return;
        }

        foreach (ReusingScrollViewCell cell in reusingCells)
        {
            int cellIndex = cell.index;
            // Cells past the end of the list keep their old content. Each cell must be a
            // RoomListCell for the cast below.
            if (rooms.Count > cellIndex && cellIndex >= 0)
            {
                Model.Room room = rooms[cellIndex];
                RoomListCell roomCell = (RoomListCell)cell;
                roomCell.RefreshRoomInfo(room);
            }
        }
    }

    public void GetRoomlistCallback()
    {
        rooms = Singleton<RoomListManager>.Instance.GetRoomsWithType(Singleton<RoomListManager>.Instance.CurrentRoomType);
        this.Reload(rooms);
    }

    public void RoomlistResortCallback(Config.RoomListSort type)
    {
        rooms = Singleton<RoomListManager>.Instance.GetRoomBySort(Singleton<RoomListManager>.Instance.CurrentRoomType, type);
        this.Reload(rooms);
    }
    public void RoomlistSearchCallback(string id)
    {
        // Search results come from the id index over all room types and skip the display filter.
        rooms = Singleton<RoomListManager>.Instance.SearchRooms(id);
        this.Reload(rooms);
    }

    void OnDestroy()
    {
        this.Release();
        Singleton<RoomListManager>.Instance.getRoomlistCallback -= GetRoomlistCallback;
        Singleton<RoomListManager>.Instance.roomlistResortCallbackHandler -= RoomlistResortCallback;
        Singleton<RoomListManager>.Instance.roomlistSearchCallbackHandler -= RoomlistSearchCallback;
    }

}
