/*
 * Runs a two-stage chip bank dialog: a password login panel, then a deposit and withdraw panel
 * loaded from the savebox asset bundle. Login hashes the typed password with MD5 and asks the AMF
 * manager to open the bank. When the AMF cache reports TexasBank.openBank parsed, the BankStatus
 * return code decides whether the save panel is loaded or an error tip is shown. Deposits and
 * withdrawals fill the shared BankStatus singleton and send a socket packet. The socket decode
 * callback, subscribed only once the save panel exists, refreshes balances in the UI, Player and
 * BankStatus, and opens a success dialog.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class SafeBox : MonoBehaviour
{
	public const string saveboxAssetBundleName = "savebox"; // AssetBundle = savebox
    public Button SafeBoxLoginBtn;
    private string SafeBoxLoginBtnPath = "SafeBoxLogin";
    public Button SafeBoxLoginCloseBtn;
    private string SafeBoxLoginCloseBtnPath = "SafeBoxLoginClose";
    public Button SafeBoxHelpBtn;
    private string SafeBoxHelpBtnPath = "SafeBoxLoginHelp";
    public Button SafeBoxHelpCloseBtn;
    private string SafeBoxHelpCloseBtnPath = "SafeBoxHelpClose";
    public Button SafeBoxSaveCloseBtn;
    private string SafeBoxSaveCloseBtnPath = "SafeBoxSaveClose";
    public Button GetChipsSuccessfulCloseBtn;
    private string GetChipsSuccessfulCloseBtnPath = "GetChipsSuccessfulClose";
    public Button GetChipsBtn;
    private string GetChipsBtnPath = "GetChipsBtn";
    public Button SaveChipsBtn;
    private string SaveChipsBtnPath = "SaveChipsBtn";
    /// <summary>
    /// Instance of the save panel, created asynchronously by VisibleBank; stays null until the
    /// asset callback runs, which is also what stops a second load.
    /// </summary>
    private GameObject SafeBoxSaveDlg;
    private GameObject GetChipsSuccessfulDlg;
    private LoadEffect loadEffect = null;

    //SafeBoxLogin
    private InputField PwdInput;

    //SafeBoxSave
    private InputField ChipsAmountInput;

    /// <summary>
    /// Password visibility toggle; when it is on the password field masks its text.
    /// </summary>
    private Toggle SafeBoxPwdVisible;
    /// <summary>
    /// MD5 of the login password, reused as BankStatus.PassWord on every later deposit or withdraw
    /// request.
    /// </summary>
    private string PwdMD5;
    /// <summary>
    /// True while the red InputStroke highlight is shown after an empty-amount click; Update clears
    /// it once the amount field gains focus.
    /// </summary>
    private bool ShowInputStroke;
    /// <summary>
    /// Set when a deposit or withdraw packet is sent and cleared when its reply arrives, so
    /// repeated clicks cannot send a second request while one is pending.
    /// </summary>
    private bool isClickGetOrSave = false;

    private void Start()
    {
        // Subscribed at start so the openBank reply reaches OpenBank; OnDestroy removes it.
        Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate += AMFDataComplatedDelegate;

        GameObjectUtility.ReplaceTextContent("SafeBoxLoginTitle", LocalizeString.LocalizeStringKey("bank_box"));
        GameObjectUtility.ReplaceTextContent("SafeBoxLoginTv", LocalizeString.LocalizeStringKey("bank_login"));
        GameObjectUtility.ReplaceTextContent("SafeBoxLoginPwdTv", LocalizeString.LocalizeStringKey("bank_password"));

        SafeBoxLoginCloseBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, SafeBoxLoginCloseBtnPath, SafeBoxLoginCloseBtnClick);
        SafeBoxLoginBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, SafeBoxLoginBtnPath, SafeBoxLoginBtnClick);
        SafeBoxHelpBtn = GameObjectUtility.GameObjectBindingButtonOnClick(gameObject, SafeBoxHelpBtnPath, SafeBoxHelpBtnClick);

        // Looked up by global name, so these objects must already exist in the scene when Start
        // runs.
        SafeBoxPwdVisible = GameObject.Find("SafeBoxLoginPwdVisible").GetComponent<Toggle>();
        PwdInput = GameObject.Find("SafeBoxLoginPassword").GetComponent<InputField>();

        GameObjectUtility.ThaiTextFont(GameObject.Find("SafeBoxLoginTitle").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("SafeBoxLoginTv").GetComponent<Text>());
        GameObjectUtility.ThaiTextFont(GameObject.Find("SafeBoxLoginPwdTv").GetComponent<Text>());
    }

    private void Update()
    {
        if (ChipsAmountInput != null)
        {
            // Hides the empty-input highlight as soon as the user focuses the amount field, and
            // only once per warning.
            if (ChipsAmountInput.isFocused && ShowInputStroke)
            {
                SafeBoxSaveDlg.transform.FindChild("SafeBoxSaveBg/InputStroke").gameObject.SetActive(false);
                ShowInputStroke = false;
            }
        }
    }

    /// <summary>
    /// Empty passwords stop here with a tip; otherwise the result arrives later through
    /// AMFDataComplatedDelegate rather than as a return value.
    /// </summary>
    public void SafeBoxLoginBtnClick()
    {
        if (PwdInput == null)
        {
            return;
        }
        string Pwd = PwdInput.text;
        if (string.IsNullOrEmpty(Pwd))
        {
            NormalTipMessage.ShowNormalTipMessage(gameObject, LocalizeString.LocalizeStringKey("bank_password"));
            return;
        }

        PwdMD5 = Utility.Md5Sum(Pwd);
        MonoBehaviorSingleton<AMFManager>.Instance.OpenBank(PwdMD5);
    }

    public void SafeBoxHelpBtnClick()
    {
        SafeboxHelp.ShowSafeboxHelpView();
    }

    public void SafeBoxLoginCloseBtnClick()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Sets the input type without refreshing the field, unlike PassWordVisibleChange.
    /// </summary>
    public void PassWordChange()
    {
        if (SafeBoxPwdVisible.isOn)
        {
            PwdInput.inputType = InputField.InputType.Password;
        }
        else
        {
            PwdInput.inputType = InputField.InputType.Standard;
        }
    }

    /// <summary>
    /// Same mapping as PassWordChange: toggle on masks the password, toggle off shows plain text.
    /// </summary>
    public void PassWordVisibleChange()
    {
        if (PwdInput == null)
        {
            return;
        }
        if (SafeBoxPwdVisible.isOn)
        {
            PwdInput.inputType = InputField.InputType.Password;
            // Disabling and re-enabling the field makes it redraw under the new input type.
            PwdInput.enabled = false;
            PwdInput.enabled = true;
        }
        else
        {
            PwdInput.inputType = InputField.InputType.Standard;
            PwdInput.enabled = false;
            PwdInput.enabled = true;
        }
    }

    /// <summary>
    /// Filters the AMF cache's parsed-data events; only TexasBank.openBank is handled and all other
    /// class and method pairs are ignored.
    /// </summary>
    public void AMFDataComplatedDelegate(string className, string methodName)
    {
        switch (className)
        {
            case ("TexasBank"):
                switch (methodName)
                {
                    case ("openBank"):
                        OpenBank();
                        break;
                }
                break;
        }
    }

    public void OpenBank()
    {
        // Return code 0 opens the save panel and -3 shows the wrong-password tip; any other code
        // does nothing visible.
        if (Singleton<BankStatus>.Instance.ReturnNo == 0)
        {
            VisibleBank();
        }
        else if (Singleton<BankStatus>.Instance.ReturnNo == -3)
        {
            NormalTipMessage.ShowNormalTipMessage(gameObject, LocalizeString.LocalizeStringKey("bank_password_error"));
        }
    }

    public void VisibleBank()
    {
        if (SafeBoxSaveDlg == null)
        {
			// Loading is asynchronous: the panel, its labels, button bindings and the socket
			// subscription all appear only inside this callback.
			MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("SafeBoxSave", saveboxAssetBundleName,
            delegate(AssetLoadRequest requester) 
            {
                if (requester != null )
                {
			        UnityEngine.Object obj = requester.GetObject("SafeBoxSave");
                    if (obj != null)
                    {
                        SafeBoxSaveDlg = Instantiate(obj) as GameObject;
                        Transform tf = SafeBoxSaveDlg.transform;
                        // Passing false keeps the prefab's local layout under the dialog root
                        // instead of preserving its world position.
                        tf.SetParent(gameObject.transform, false);
                        tf.localScale = new Vector3(1f, 1f, 1f);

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

                        SaveChipsBtn = GameObjectUtility.GameObjectBindingButtonOnClick(SafeBoxSaveDlg.gameObject, SaveChipsBtnPath, SaveChipsBtnClick);
                        GetChipsBtn = GameObjectUtility.GameObjectBindingButtonOnClick(SafeBoxSaveDlg.gameObject, GetChipsBtnPath, GetChipsBtnClick);
                        SafeBoxSaveCloseBtn = GameObjectUtility.GameObjectBindingButtonOnClick(SafeBoxSaveDlg.gameObject, SafeBoxSaveCloseBtnPath, SafeBoxSaveCloseBtnClick);
                        // Reformats the amount on every edit; see AmountChipsInputChange.
                        ChipsAmountInput.onValueChanged.AddListener(delegate { AmountChipsInputChange(); });

                        // Deposit and withdraw replies are handled only from this point;
                        // SafeBoxSaveCloseBtnClick and OnDestroy remove the handler.
                        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod += SocketDataDecodeCompleted;

                        GameObjectUtility.ThaiTextFont(GameObject.Find("SafeBoxSaveTitle").GetComponent<Text>());
                        GameObjectUtility.ThaiTextFont(GameObject.Find("BankChipsTv").GetComponent<Text>());
                        GameObjectUtility.ThaiTextFont(GameObject.Find("CarryChipsTv").GetComponent<Text>());
                        GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipsAmountTv").GetComponent<Text>());
                        GameObjectUtility.ThaiTextFont(GameObject.Find("SafeBoxSaveTips").GetComponent<Text>());
                        GameObjectUtility.ThaiTextFont(GameObject.Find("SaveChipsBtnTv").GetComponent<Text>());
                        GameObjectUtility.ThaiTextFont(GameObject.Find("GetChipsBtnTv").GetComponent<Text>());
                    
                    }
                }
            });
        }
    }

    /// <summary>
    /// Withdraws from the bank: the typed number counts in units of 10000 chips and must not exceed
    /// the bank balance.
    /// </summary>
    public void GetChipsBtnClick()
    {
        // Ignores clicks while a previous request still awaits its reply.
        if (isClickGetOrSave)
            return;
        if (ChipsAmountInput == null)
        {
            return;
        }
        string InputChipsCount = ChipsAmountInput.text;
        if (string.IsNullOrEmpty(InputChipsCount))
        {
            SafeBoxSaveDlg.transform.FindChild("SafeBoxSaveBg/InputStroke").gameObject.SetActive(true);
            ShowInputStroke = true;
            return;
        }
        // Zero or negative amounts are dropped silently.
        if (System.Convert.ToInt64(ResolveInput(InputChipsCount)) < 1)
        {
            return;
        }
        // Example: typing 5 requests 50000 chips.
        ulong Chip = System.Convert.ToUInt64(ResolveInput(InputChipsCount)) * 10000;
        // Compared against the bank balance last stored in BankStatus, which the reply handler
        // updates after each success.
        if (Chip > Singleton<BankStatus>.Instance.GameMoney)
        {
            NormalTipMessage.ShowNormalTipMessage(gameObject, LocalizeString.LocalizeStringKey("bank_get_tips"));
            return;
        }
        isClickGetOrSave = true;
        Singleton<BankStatus>.Instance.Type = 1;
        // Flag 0 marks a withdrawal and 1 a deposit; the failure tip in SocketDataDecodeCompleted
        // reads this value back.
        Singleton<BankStatus>.Instance.Flag = 0;
        Singleton<BankStatus>.Instance.AmountChips = Chip;
        Singleton<BankStatus>.Instance.PassWord = PwdMD5;
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(Singleton<BankStatus>.Instance));
        // Loading effect stays up until FinishLoad runs on the reply or on destroy.
        loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200, 200), gameObject.transform);
    }

    /// <summary>
    /// Deposits into the bank; same steps as GetChipsBtnClick but checked against the chips the
    /// player carries.
    /// </summary>
    public void SaveChipsBtnClick()
    {
        if (isClickGetOrSave)
            return;
        if (ChipsAmountInput == null)
        {
            return;
        }
        string InputChipsCount = ChipsAmountInput.text;
        if (string.IsNullOrEmpty(InputChipsCount))
        {
            SafeBoxSaveDlg.transform.FindChild("SafeBoxSaveBg/InputStroke").gameObject.SetActive(true);
            ShowInputStroke = true;
            return;
        }
        if (System.Convert.ToInt64(ResolveInput(InputChipsCount)) < 1)
        {
            return;
        }
        ulong Chip = System.Convert.ToUInt64(ResolveInput(InputChipsCount)) * 10000;
        // Example: carrying 30000 chips, an input of 4 (40000) shows the deposit tip and sends
        // nothing.
        if (Chip > Singleton<Player>.Instance.GameChips)
        {
            NormalTipMessage.ShowNormalTipMessage(gameObject, LocalizeString.LocalizeStringKey("bank_deposit_tips"));
            return;
        }
        isClickGetOrSave = true;
        Singleton<BankStatus>.Instance.Type = 1;
        Singleton<BankStatus>.Instance.Flag = 1;
        Singleton<BankStatus>.Instance.AmountChips = Chip;
        Singleton<BankStatus>.Instance.PassWord = PwdMD5;
        MonoBehaviorSingleton<SocketManager>.Instance.SendPacket(SaveGetChipsCode.RequestSaveGetChips(Singleton<BankStatus>.Instance));
        loadEffect = Singleton<LoadEffectManage>.Instance.LoadEffect(new Vector2(200, 200), gameObject.transform);
    }

    /// <summary>
    /// Unsubscribes before destroying so no socket reply reaches a dead panel, then closes the
    /// whole safe box, not only the save panel.
    /// </summary>
    public void SafeBoxSaveCloseBtnClick()
    {
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod -= SocketDataDecodeCompleted;
        Destroy(SafeBoxSaveDlg);
        SafeBoxSaveDlg = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// Keeps the amount field showing whole units of 10000 while a fixed label beside it shows the
    /// trailing part.
    /// </summary>
    public void AmountChipsInputChange()
    {
        // Fills the fixed label only when it is empty; the reply handler clears it, so it is
        // rebuilt on the next edit.
        if (string.IsNullOrEmpty(GameObject.Find("InputChipsAmountFixed").GetComponent<Text>().text))
        {
            string ChipsFixed = NumberFormatter.ValueToStringAddCommaMoney(10000, false);
            // Takes five characters starting at index 1 of 10000 as formatted.
            ChipsFixed = ChipsFixed.Substring(1, 5);
            GameObjectUtility.ReplaceTextContent("InputChipsAmountFixed", ChipsFixed);
        }

        if (ChipsAmountInput == null)
        {
            ChipsAmountInput = GameObject.Find("InputChipsAmount").GetComponent<InputField>();
        }
        string MoneyNumber = ChipsAmountInput.text;
        string RealMoneyNumber = ResolveInput(MoneyNumber);
        if (!string.IsNullOrEmpty(RealMoneyNumber))
        {
            // Zero becomes one unit. Example: "0" gives 10000 and "12" gives 120000 before
            // formatting.
            ulong ChipMoney = System.Convert.ToUInt64(RealMoneyNumber) * 10000 == 0 ? (ulong)10000 : System.Convert.ToUInt64(RealMoneyNumber) * 10000;
            string StringMoneyNumber = NumberFormatter.ValueToStringAddCommaMoney(ChipMoney, false);
            // Cuts the last five characters, the same length as the fixed suffix label, so the
            // field keeps only the leading part of the formatted amount.
            StringMoneyNumber = StringMoneyNumber.Substring(0, StringMoneyNumber.Length - 5);
            ChipsAmountInput.text = StringMoneyNumber;
        }
    }

    /// <summary>
    /// Shows the success dialog; type 1 uses the withdrawal text and 0 the deposit text, while any
    /// other value leaves the description unchanged.
    /// </summary>
    public void GetChipsSuccessful(int type)
    {
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("GetChipsSuccessful", "getchipssuccessful", delegate(AssetLoadRequest requester)
        {
            if (requester != null)
            {
                UnityEngine.Object obj = requester.GetObject("GetChipsSuccessful");
                if (obj != null)
                {
                    GetChipsSuccessfulDlg = Instantiate(obj) as GameObject;
                    Transform tf = GetChipsSuccessfulDlg.transform;
                    tf.SetParent(gameObject.transform, false);
                    tf.localScale = new Vector3(1f, 1f, 1f);

                    // Shows the amount stored in BankStatus.AmountChips, which is the amount of
                    // the last request.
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
    /// Closes only the success dialog; the save panel stays open.
    /// </summary>
    public void GetChipsSuccessfulCloseBtnClick()
    {
        Destroy(GetChipsSuccessfulDlg);
        GetChipsSuccessfulDlg = null;
    }

    /// <summary>
    /// Receives every decoded socket packet; only the bank save/get reply is handled.
    /// </summary>
    public void SocketDataDecodeCompleted(ushort cmd, object objectStruct)
    {
        switch (cmd)
        {
            case (ushort)Model.Protocol.C2S_BANK_SAVEGET:
                // Cleared first so the buttons work again whether the reply reports success or
                // failure.
                isClickGetOrSave = false;
                Model.SaveGetChipsResult SaveGetChipsResultStruct = (Model.SaveGetChipsResult)objectStruct;
                if (SaveGetChipsResultStruct.SuccessFlag == 1 && SaveGetChipsResultStruct.Type == 1)
                {
                    // Must run before GameMoney is overwritten below: a bank balance higher than
                    // the stored one means a deposit, otherwise a withdrawal.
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
                    Singleton<Player>.Instance.GameChips = SaveGetChipsResultStruct.MyChips;

                    string bankChips = NumberFormatter.ValueToStringAddCommaMoney(SaveGetChipsResultStruct.BankChips);
                    GameObjectUtility.ReplaceTextContent("BankChips", bankChips);
                    // Keeps the singletons in step with the server so the next limit checks in the
                    // click handlers use the new balances.
                    Singleton<BankStatus>.Instance.GameMoney = SaveGetChipsResultStruct.BankChips;

                    // Empties the amount field and the fixed suffix label after each success.
                    ChipsAmountInput = GameObject.Find("InputChipsAmount").GetComponent<InputField>();
                    ChipsAmountInput.text = string.Empty;
                    GameObjectUtility.ReplaceTextContent("InputChipsAmountFixed", string.Empty);

                    FinishLoad();
                }
                else
                {
                    FinishLoad();
                    // Picks the tip from the Flag of the request that was sent: 1 gives the
                    // deposit tip, otherwise the withdrawal tip.
                    NormalTipMessage.ShowNormalTipMessage(gameObject, LocalizeString.LocalizeStringKey(Singleton<BankStatus>.Instance.Flag == 1 ? "bank_deposit_tips" : "bank_get_tips"));
                }
                break;
        }
    }

    /// <summary>
    /// Strips only one kind of separator, checked in order: spaces, then commas, then dots.
    /// Example: "1,000" becomes "1000". A null input makes Contains throw, the catch swallows it,
    /// and null is returned.
    /// </summary>
    private string ResolveInput(string input)
    {
        string resultStr = null;
        try
        {
            if (input.Contains(' '))
            {
                resultStr = input.Replace(" ", string.Empty);
            }
            else if (input.Contains(','))
            {
                resultStr = input.Replace(",", string.Empty);
            }
            else if (input.Contains('.'))
            {
                resultStr = input.Replace(".", string.Empty);
            }
            else
            {
                resultStr = input;
            }
        }
        catch (System.Exception)
        {
        }
        return resultStr;
    }

    /// <summary>
    /// Safe to call with no effect running; loadEffect is null until a request is sent.
    /// </summary>
    private void FinishLoad()
    {
        if (loadEffect != null)
        {
            loadEffect.FinishLoad();
        }
    }

    /// <summary>
    /// Removes both subscriptions, since the singletons outlive this component, and stops any
    /// loading effect left running.
    /// </summary>
    void OnDestroy()
    {
        Singleton<AMFDataCache>.Instance.AMFDataCacheParsedComplatedDelegate -= AMFDataComplatedDelegate;
        Singleton<PacketDataManager>.Instance.SocketDataDecodeCompleteMethod -= SocketDataDecodeCompleted;
        FinishLoad();
        loadEffect = null;
    }
}
