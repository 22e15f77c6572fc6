/// <summary>
/// The safe box's state: the open reply (ReturnNo, the bank's chips) and the save or take being asked.
/// </summary>
public class BankStatus : Singleton<BankStatus>
{
    public int ReturnNo;

    public ulong GameMoney;

    public int Type;

    //0 存入 1 取出
    public int Flag;

    public ulong AmountChips;

    public string PassWord;
}
