/*
 * Drives a deposit and withdraw panel that configures itself in Start from UI objects already in
 * the scene. Clicks convert the typed amount to chips in units of 10000, check it against the
 * carried chips or the bank balance, fill the BankStatus singleton and send a socket packet. The
 * socket decode callback, subscribed in Start and removed on close or destroy, updates the shown
 * balances, clears the input and loads a success dialog from an asset bundle. There is no
 * pending-request guard or loading effect here.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class SaveAndGetChips : MonoBehaviour
{
    public Button GetChipsBtn;
    private string GetChipsBtnPath = "GetChipsBtn";
    public Button SaveChipsBtn;
    private string SaveChipsBtnPath = "SaveChipsBtn";
    public Button SafeBoxSaveCloseBtn;
    private string SafeBoxSaveCloseBtnPath = "SafeBoxSaveClose";
    public Button GetChipsSuccessfulCloseBtn;
    private string GetChipsSuccessfulCloseBtnPath = "GetChipsSuccessfulClose";
    private InputField ChipsAmountInput;
    /// <summary>
    /// Reference to the loaded success prefab; GetChipsSuccessfulCloseBtnClick clears it.
    /// </summary>
    private GameObject GetChipsSuccessfulPrf;
    private GameObject GetChipsSuccessfulDlg;

    private void Start()
    {
        GameObjectUtility.ReplaceTextContent("SafeBoxSaveTitle", LocalizeString.LocalizeStringKey("bank_save"));
        GameObjectUtility.ReplaceTextContent("BankChipsTv", LocalizeString.LocalizeStringKey("bank_chips"));
        GameObjectUtility.ReplaceTextContent("CarryChipsTv", LocalizeString.LocalizeStringKey("bank_check"));
        GameObjectUtility.ReplaceTextContent("GetChipsAmountTv", LocalizeString.LocalizeStringKey("bank_amount"));
        GameObjectUtility.ReplaceTextContent("SafeBoxSaveTips", LocalizeString.LocalizeStringKey("bank_tips"));
        GameObjectUtility.ReplaceTextContent("SaveChipsBtnTv", LocalizeString.LocalizeStringKey("bank_deposit"));
        GameObjectUtility.ReplaceTextContent("GetChipsBtnTv", LocalizeString.LocalizeStringKey("bank_get"));

        string carryChips = NumberFormatter.ValueToStringAddCommaMoney(Singleton<Player>.Instance.GameChips);
        GameObjectUtility.ReplaceTextContent("CarryChips", carryChips);

        string bankChips = NumberFormatter.ValueToStringAddCommaMoney(Singleton<BankStatus>.Instance.GameMoney);
        ChipsAmountInput = GameObject.Find("InputChipsAmount").GetComponent<InputField>();
        GameObjectUtility.ReplaceTextContent("BankChips", bankChips);

        // Fixed suffix label set once here: five characters starting at index 1 of 10000 as
        // formatted.
        string ChipsFixed = NumberFormatter.ValueToStringAddCommaMoney(10000, false);
        ChipsFixed = ChipsFixed.Substring(1,5);
        GameObjectUtility.ReplaceTextContent("InputChipsAmountFixed", ChipsFixed);

        SaveChipsBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, SaveChipsBtnPath, SaveChipsBtnClick);
        GetChipsBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, GetChipsBtnPath, GetChipsBtnClick);
        SafeBoxSaveCloseBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, SafeBoxSaveCloseBtnPath, SafeBoxSaveCloseBtnClick);

        // Replies to bank requests are handled from start until close or destroy.
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;

        GameObjectUtility.ThaiTextFont(GameObject.Find("SafeBoxSaveTitle").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("BankChipsTv").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("CarryChipsTv").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipsAmountTv").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("SaveChipsBtnTv").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipsBtnTv").GetComponent<Text>());
    }
    private void Update()
    {
    }

    void OnDestroy()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod -= SocketDataDecodeCompleted;
    }

    /// <summary>
    /// Withdraws: commas are stripped and the number times 10000 must not exceed the stored bank
    /// balance. Example: "3" requests 30000 chips. Every failed check returns silently.
    /// </summary>
    public void GetChipsBtnClick()
    {
        if (ChipsAmountInput == null)
        {
            return;
        }
        string InputChipsCount = ChipsAmountInput.text;
        if (string.IsNullOrEmpty(InputChipsCount))
        {
            return;
        }
        ulong Chip = System.Convert.ToUInt64(InputChipsCount.Replace(",", "")) * 10000;
        if (Chip > Singleton<BankStatus>.Instance.GameMoney)
        {
            return;
        }
        Singleton<BankStatus>.Instance.Type = 1;
        // Flag 0 marks a withdrawal; SaveChipsBtnClick sends 1 for a deposit.
        Singleton<BankStatus>.Instance.Flag = 0;
        Singleton<BankStatus>.Instance.AmountChips = Chip;
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(Singleton<BankStatus>.Instance));
    }

    /// <summary>
    /// Deposits: same steps as GetChipsBtnClick but limited by the chips the player carries.
    /// </summary>
    public void SaveChipsBtnClick()
    {
		Log.PrintLog("SaveChipsBtnClick");
        if (ChipsAmountInput == null)
        {
            return;
        }
        string InputChipsCount = ChipsAmountInput.text;

        if (string.IsNullOrEmpty(InputChipsCount))
        {
            return;
        }
        ulong Chip = System.Convert.ToUInt64(InputChipsCount.Replace(",", "")) * 10000;
        if (Chip > Singleton<Player>.Instance.GameChips)
        {
            return;
        }
        Singleton<BankStatus>.Instance.Type = 1;
        Singleton<BankStatus>.Instance.Flag = 1;
        Singleton<BankStatus>.Instance.AmountChips = Chip;
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(Singleton<BankStatus>.Instance));
    }

    /// <summary>
    /// Unsubscribes before destroying so socket replies stop reaching this component.
    /// </summary>
    public void SafeBoxSaveCloseBtnClick()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod -= SocketDataDecodeCompleted;
        Destroy(gameObject);
    }

    /// <summary>
    /// Reformats the typed amount with commas. Only one kind of separator is stripped, in the order
    /// space, comma, dot; any parse failure, including empty text, is swallowed and the text stays
    /// as typed.
    /// </summary>
    public void AmountChipsInputChange()
    {
        if (ChipsAmountInput == null)
        {
            ChipsAmountInput = GameObject.Find("InputChipsAmount").GetComponent<InputField>();
        }
        string MoneyNumber = ChipsAmountInput.text;
        string RealMoneyNumber = null;
        // Keeps the field focused while its text is rewritten.
        ChipsAmountInput.ActivateInputField();
        try
        {
            long ChipMoney = 0;
            if (MoneyNumber.Contains(' '))
            {
                RealMoneyNumber = MoneyNumber.Replace(" ", string.Empty);
            }
            else if (MoneyNumber.Contains(','))
            {
                RealMoneyNumber = MoneyNumber.Replace(",", string.Empty);
            }
            else if (MoneyNumber.Contains('.'))
            {
                RealMoneyNumber = MoneyNumber.Replace(".", string.Empty);
            }
            else
            {
                RealMoneyNumber = MoneyNumber;
            }
            ChipMoney = System.Convert.ToInt64(RealMoneyNumber);
            // Example: "1000" is rewritten with the formatter's grouping; because the handler
            // rewrites the text, parsing it again must give the same number.
            ChipsAmountInput.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)ChipMoney);
        }
        catch(System.Exception)
        {
        }
    }

    /// <summary>
    /// Type 1 shows the withdrawal text and 0 the deposit text; the amount comes from
    /// BankStatus.AmountChips of the last request.
    /// </summary>
    public void GetChipsSuccessful(int type)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("GetChipsSuccessful", "getchipssuccessful", delegate(AssetLoadRequest requester)
        {
            // Unity's overloaded equality makes a destroyed component compare equal to null, so a
            // load finishing after this panel closed does nothing.
            if (requester != null && this != null)
            {
                UnityEngine.Object obj = requester.GetObject("GetChipsSuccessful");
                if (obj != null)
                {
                    GetChipsSuccessfulPrf = obj as GameObject;
                    GetChipsSuccessfulDlg = Instantiate(GetChipsSuccessfulPrf);
                    Transform tf = GetChipsSuccessfulDlg.transform;
                    tf.SetParent(gameObject.transform, false);
                    tf.localScale = new Vector3(1f, 1f, 1f);

                    string chips = NumberFormatter.ValueToStringAddCommaMoney(Singleton<BankStatus>.Instance.AmountChips);
                    if (type == 1)
                    {
                        GameObjectUtility.ReplaceTextContent("GetChipsSuccessfulDes", string.Format(LocalizeString.LocalizeStringKey("bank_get_success"), chips));
                    }
                    else if (type == 0)
                    {
                        GameObjectUtility.ReplaceTextContent("GetChipsSuccessfulDes", string.Format(LocalizeString.LocalizeStringKey("bank_deposit_success"), chips));
                    }
                    GameObjectUtility.ReplaceTextContent("GetChipsSuccessfulCloseTv", LocalizeString.LocalizeStringKey("OK"));
                    GetChipsSuccessfulCloseBtn = GameObjectUtility.GameObjectBindingButtonOnClick(GetChipsSuccessfulDlg, GetChipsSuccessfulCloseBtnPath, GetChipsSuccessfulCloseBtnClick);

                    GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipsSuccessfulDes").GetComponent<Text>());
                    GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipsSuccessfulCloseTv").GetComponent<Text>());
                }
            }
        });
    }

    /// <summary>
    /// Destroys the dialog instance and drops the prefab reference; GetChipsSuccessfulDlg itself
    /// keeps pointing at the destroyed object.
    /// </summary>
    public void GetChipsSuccessfulCloseBtnClick()
    {
        Destroy(GetChipsSuccessfulDlg);
        GetChipsSuccessfulPrf = null;
    }

    /// <summary>
    /// Success needs SuccessFlag 1 and Type 1; any other reply changes nothing on screen.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case (ushort)Model.Protocol.C2S_BANK_SAVEGET:
                Model.SaveGetChipsResult SaveGetChipsResultStruct = (Model.SaveGetChipsResult)objectStruct;
                if (SaveGetChipsResultStruct.SuccessFlag == 1 && SaveGetChipsResultStruct.Type == 1)
                {
                    // A bank balance above the stored one means a deposit (type 0), otherwise a
                    // withdrawal; this class reads BankStatus.GameMoney and Player.GameChips but
                    // never writes them.
                    if (SaveGetChipsResultStruct.BankChips > Singleton<BankStatus>.Instance.GameMoney)
                    {
                        GetChipsSuccessful(0);
                    }
                    else
                    {
                        GetChipsSuccessful(1);
                    }
                    string playerChips = NumberFormatter.ValueToStringAddCommaMoney(SaveGetChipsResultStruct.MyChips);
                    GameObjectUtility.ReplaceTextContent("CarryChips", playerChips);

                    string bankChips = NumberFormatter.ValueToStringAddCommaMoney(SaveGetChipsResultStruct.BankChips);
                    GameObjectUtility.ReplaceTextContent("BankChips", bankChips);

                    // Clears the amount field and the fixed suffix label after a successful
                    // request.
                    ChipsAmountInput = GameObject.Find("InputChipsAmount").GetComponent<InputField>();
                    ChipsAmountInput.text = string.Empty;
                    GameObjectUtility.ReplaceTextContent("InputChipsAmountFixed", string.Empty);
                }
                break;
        }
    }
}
