/*
 * Listens for the server's bankrupt message, stores its BankuptInfo, updates the player's chips
 * and queues a Bankrupt popup with PopupsManager. When that popup is built, the PopupInfo overload
 * loads the BankuptView prefab, fills it from the stored buInfo and plays the bankruptcy sound.
 */
using System;
using Model;
using UnityEngine;

public class BankuptManager : Singleton<BankuptManager>{

	/// <summary>
	/// Read inside the asset-load callback when the view is built, so it must be set before the
	/// popup is queued.
	/// </summary>
	public Model.BankuptInfo buInfo;
	public BankuptManager()
	{
		// Subscribes in the constructor, so messages are handled from the moment the singleton is
		// first created.
		Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;
	}
	
	public void Init(){

	}
	
	public void SocketDataDecodeCompleted(ushort cmd,object objectStruct){
		switch (cmd){
			case SocketCMD.SC_BANKUPT_INFO:
			{
				buInfo = (Model.BankuptInfo)objectStruct;
                Singleton<Player>.Instance.GameChips = buInfo.gameChips;
				ShowBankruptView();
			}
			break;
		}
	}

    public static void ShowBankruptView()
    {
        PopupInfo info = new PopupInfo();
        info.type = PopupType.Bankrupt;
        info.ResetApplyScenes_NoInLogin();//非大厅页面破产，破产界面显示后消失
        Singleton<PopupsManager>.Instance.Add(info);
    }

    public static void ShowBankruptView(PopupInfo pinfo)
    {
        // Loading is asynchronous. If the request or the BankuptView object is null, no view is
        // shown and nothing is reported.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("BankuptView", "bankrupt" , (AssetLoadRequest requester) => {
            if(null != requester)
            {
                UnityEngine.Object obj = requester.GetObject("BankuptView");
                if(null != obj)
                {
                    GameObject main = UnityEngine.Object.Instantiate(obj) as GameObject;
                    main.GetComponent<BankruptView>().Init(Singleton<BankuptManager>.Instance.buInfo);
                    Singleton<PopupsManager>.Instance.Add(main, pinfo);
                    Singleton<AudioManager>.Instance.Bankruptcy(main);
                }
            }
        });
    }

    /// <summary>
    /// Sets buInfo to fixed values (1000000 chips, time 1 of 3) plus the given helpMoney, then
    /// queues the popup. Unlike a server message, this does not change the Player's chips.
    /// </summary>
    public static void Test(ushort helpMoney)
    {
        Model.BankuptInfo info = new Model.BankuptInfo();
        info.currentTimes = 1;
        info.helpMoney = helpMoney;
        info.gameChips = 1000000;
        info.totleTimes = 3;
        Singleton<BankuptManager>.Instance.buInfo = info;
        ShowBankruptView();
    }
}
