using UnityEngine;
using Model;


/// <summary>
/// Class define Send Chips in Manager
/// </summary>
public class SendChipsManager : Singleton<SendChipsManager>
{

	SendChipInfo sendChipInfo;

	/// <summary>
	/// Gets the day limited.
	/// </summary>
	/// <value>The day limited.</value>
	public uint dayLimited = 50000;
	/// <summary>
	/// Gets the minimal send chips.
	/// </summary>
	/// <value>The minimal send chips.</value>
	public uint minSendChips = 1;
	/// <summary>
	/// Gets the max send chips.
	/// </summary>
	/// <value>The max send chips.</value>
	public uint maxSendChips = 10000;
	
	/// <summary>
	/// Init instance
	/// </summary>
	public SendChipsManager()
	{
		Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;

	}

	/// <summary>
	/// Init instance
	/// </summary>
	public void Init()
	{

	}

	/// <summary>
	/// Handle the Received Chip Data
	/// </summary>
	/// <param name="cmd">Command.</param>
	/// <param name="objectStruct">Object struct.</param>
	public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
	{
		switch (cmd)
		{
		case 16424:
			this.sendChipInfo = (SendChipInfo)objectStruct;

			//更新数据
			if(Singleton<Player>.Instance.IsMe(this.sendChipInfo.senderId)){
				
				Singleton<Player>.Instance.GameChips = this.sendChipInfo.gameMoneySender;
				
				if(this.sendChipInfo.failMoney != 0 && this.sendChipInfo.successMoney != 0){
					string  chips_tip = LocalizeString.LocalizeStringKey("give_chips_error");
					string  chips_tip_new = string.Format(chips_tip,this.sendChipInfo.successMoney,this.sendChipInfo.failMoney);
					Singleton<BannerManager>.Instance.ShowNormalBannerText(chips_tip_new);
				}
			}
			else if(Singleton<Player>.Instance.IsMe(this.sendChipInfo.receiverId)){
				Singleton<Player>.Instance.GameChips = this.sendChipInfo.gameMoneyReceiver;
			}
			dayLimited = this.sendChipInfo.limitTodayMoney;
			if(this.sendChipInfo.successMoney > 0){
				
				Singleton<RoomEventSystem>.Instance.SendSendChipToPlayerEvent(this.sendChipInfo);
			}
			break;
		}
	}
	
	
	/// <summary>
	/// Request Send Chip
	/// </summary>
	/// <param name="uid">Receiver identifier.</param>
	/// <param name="chips">Chips.</param>
	public void RequestSendChip(uint uid, uint chips)
	{
		MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(SendChipsCode.RequestSendChip(uid, chips));
	}

	/// <summary>
	/// Banner when to me send  chips limited.
	/// </summary>
	private void ToMeSendChipLimited(){
		Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("give_chips_limit_sender"));
	}
	/// <summary>
	/// Banner when to other recv  chips limited.
	/// </summary>
	private void ToOtherRecvLimited(){
		Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("givemoney_err_player_cannot_accept"));
	}
	/// <summary>
	/// Send or Receive  chips limited.
	/// </summary>
	public void ToLimited(){
		
		if(dayLimited == 0){
			ToMeSendChipLimited();
		}else{
			ToOtherRecvLimited();
		}
	}
	
	/// <summary>
	/// Gets the max send chips.
	/// </summary>
	/// <returns>The max send chips.</returns>
	public uint GetMaxSendChips(){
		uint maxSendChips = 10000;
		
		if(Singleton<Player>.Instance.GameChips < 105){
			maxSendChips = 100;
		}
		else if(Singleton<Player>.Instance.GameChips < 1050){
			maxSendChips = 1000;
		}
		
		return maxSendChips;
	
	}
	
	/// <summary>
	/// Gets the minimum send chips.
	/// </summary>
	/// <returns>The minimum send chips.</returns>
	public uint GetMinSendChips(){
		
		return 1;
		
	}
}
