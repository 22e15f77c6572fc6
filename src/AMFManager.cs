/*
 * Sends AMF remote calls to the game server and queues their results for Update. Every public
 * wrapper except TexasPushCallback builds an object array that begins with
 * Singleton<Player>.Instance.Token. It pairs that array with an AMFKeys class and method name and
 * goes through CallAmfMethod and CallMethod to AmfClient.AsynCall. AmfCallback only queues each
 * response under a lock. Update dequeues them in arrival order and gives each first to
 * AMFDataCache, then to AmfCallbackDelegate. initAmf creates the client lazily, so a call made
 * before Start still gets one.
 */
using UnityEngine;
using System.Collections;


public class AMFManager : MonoBehaviorSingleton<AMFManager>
{
    /// <summary>
    /// One queued response. Only className, methodName and data are kept; the target and callback
    /// type that AmfCallback receives are dropped.
    /// </summary>
    public struct AmfData
    {
        public string className;
        public string methodName;
        public object data;
    }

    /// <summary>
    /// FIFO queue of boxed AmfData. AmfCallback appends to it and Update removes from index 0, and
    /// both lock on the list itself around each change.
    /// </summary>
    private ArrayList amfDataList = new ArrayList();


    /// <summary>
    /// Null until initAmf runs. initAmf never replaces an existing client, so the Gateway read at
    /// creation time stays for that client's lifetime.
    /// </summary>
    public zenmevo.AmfClient ac;

    public delegate void AmfCallbackDelegateMethod(string className, string methodName, object data);

    /// <summary>
    /// Optional listener, called in Update for each response after AMFDataCache has been given it;
    /// when null, only the cache sees results. Several handlers can be combined with +=.
    /// </summary>
    public AmfCallbackDelegateMethod AmfCallbackDelegate;

    void Start()
    {
        // CallMethod repeats this initialisation, so whether Start or the first request runs first
        // does not matter.
        initAmf();
    }

    public void initAmf()
    {
        // The guard keeps a single client, and with it a single target counter, so target strings
        // keep increasing across calls.
        if (ac == null)
        {
            ac = new zenmevo.AmfClient();
            ac.Gateway = ServerAddressManager.GetAmfUrl();
        }
    }

    /// <summary>
    /// Requests the DaJiaLe player count with only the token, the same call QueryDaJiaLeCount
    /// makes.
    /// </summary>
    public void TestAmf()
    {
        //这只是一个amf方法的例子而已。
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERCOUNTS, new object[] { Singleton<Player>.Instance.Token });
    }

    /// <summary>
    /// A thin alias of CallMethod; the wrappers below call this name.
    /// </summary>
    public void CallAmfMethod(string classNameString, string methodName, object arg)
    {     
        CallMethod(classNameString, methodName, arg);
    }

    /// <summary>
    /// arg travels as one parameter object; the wrappers pass their whole argument list as a single
    /// object[].
    /// </summary>
    public void CallMethod(string classNameString, string methodName, object arg)
    {
        initAmf();
        // AsynCall throws if Gateway is null. It returns a target such as "/0" for the first
        // request and "/1" for the next. The target is only logged here, because AmfClient matches
        // responses to callbacks itself.
        string target = ac.AsynCall(classNameString, methodName, arg, AmfCallback);
        Log.PrintLog("amf target : " + target);
    }

    public void GetSystemMsg()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_MESSAGE, new object[] { Singleton<Player>.Instance.Token });
    }

    public void UpLoadPersonIcon(byte[] bigPic, byte[] smallPic)
    {
        // The order matters to the server: bigPic comes before smallPic.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_UPLAODUSERPIC, new object[] { Singleton<Player>.Instance.Token, bigPic, smallPic });
    }

    public void UploadPlayerInfo(string nickname, string gender, string city)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_UPDATEUSERINFO, new object[] { Singleton<Player>.Instance.Token, nickname, gender, city });
    }

    public void DevolveChips(string uuid)
    {
        // Sends mergeGuestAccountChips with the given uuid after the token.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_MERGEGUESTACCOUNTCHIPS, new object[] { Singleton<Player>.Instance.Token, uuid });
    }

    public void SendFeedback(string title,string content)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_ADDFEEDBACK, new object[] { Singleton<Player>.Instance.Token, title, content });
    }

    public void SendFeedbackWithPicture(string title, string context,object pic)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_ADDFEEDBACKWITHPICTURE, new object[] { Singleton<Player>.Instance.Token, title, context, pic });
    }

    public void SendBanFeedbackWithPicture(string context,byte[] pic1,byte[] pic2,byte[] pic3)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_ADDBANFEEDBACKWITHPICTURE, new object[] { Singleton<Player>.Instance.Token,context,pic1,pic2,pic3});
    }

    public void ReplyFeedback(string feedbackId,string content)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_REPLYFEEDBACK, new object[] { Singleton<Player>.Instance.Token, feedbackId, content });
    }

    public void ReplyFeedbackWithPicture(string feedbackId,string content,object pic)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_REPLYFEEDBACKWITHPICTURE, new object[] { Singleton<Player>.Instance.Token, feedbackId, content, pic });
    }

    public void GetFeedbackList() 
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_FEEDBACKLIST, new object[] { Singleton<Player>.Instance.Token });
    }

    public void GetFeedbackDetail(string feedbackId)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_FEEDBACKTDETAIL, new object[] { Singleton<Player>.Instance.Token, feedbackId });
    }

    public void GetUserInfo()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_LOADUSERINFO, new object[] { Singleton<Player>.Instance.Token, Singleton<Player>.Instance.UserId });
    }

    public void GetLoadUserInfoEx()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_LOADUSEREXP, new object[] { Singleton<Player>.Instance.Token });
    }

    public void GetBankStatus()
    {
        // Bank calls go to the TexasBank class even though their method constants carry the
        // TEXASPOKER prefix.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASBANK, AMFKeys.AMF_METHOD_TEXASPOKER_HASBANK, new object[] { Singleton<Player>.Instance.Token });
    }

    public void OpenBank(string passWord)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASBANK, AMFKeys.AMF_METHOD_TEXASPOKER_OPENBANK, new object[] { Singleton<Player>.Instance.Token ,passWord});
    }

    public void GetCustomProfileStatus()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_GETCUSTOMPROFILESTATUS, new object[] { Singleton<Player>.Instance.Token});
    }

    public void SetCustomProfileStatus(string pic_custom,string nickname_custom)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_SETCUSTOMPROFILESTATUS, new object[] { Singleton<Player>.Instance.Token, pic_custom,nickname_custom });
    }

    public void UserComplaints(string uid,string content)
    {
        // The literal 1 is boxed as an int, so it is sent as a number, unlike the string arguments
        // around it.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASFEEDBACK, AMFKeys.AMF_METHOD_FEEDBACK_USERCOMPLAINTS, new object[] { Singleton<Player>.Instance.Token, 1, uid ,content});
    }

    public void GetFriends(string uid)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_FRIENDS, new object[] { Singleton<Player>.Instance.Token, uid });
    }

    public void DeleteFriend(string[] uid)
    {
        // The uid array is nested as one element, so the argument list is token plus the whole
        // array. An empty array is still sent.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_DELETEFRIENDS, new object[] { Singleton<Player>.Instance.Token, uid });
    }

    public void GetOnlineFriends()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_ONLINEFRIENDS, new object[] { Singleton<Player>.Instance.Token });
    }

    public void GetActivities()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY, AMFKeys.AMF_METHOD_TEXASACTIVITY_GETMOBILEACTIVITYSTATUS, new object[] { Singleton<Player>.Instance.Token });
    }

    public void GetFreeChipsStatus()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY, AMFKeys.AMF_METHOD_TEXASACTIVITY_GETMOBILEFREECHIPSACTIVITYSTATUS, new object[] { Singleton<Player>.Instance.Token });
    }

    public void GetDoubleChargeAnnounment()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY, AMFKeys.AMF_METHOD_TEXASACTIVITY_DOUBLECHARGEANNOUNCEMENT, new object[] { Singleton<Player>.Instance.Token });
    }

    public void QueryDaJiaLe(string isFriend, string startIndex, string length)
    {
        // Paging values stay as the strings passed in, for example "0" and "20"; nothing here
        // checks or converts them.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERLIST, new object[] { Singleton<Player>.Instance.Token, isFriend, startIndex, length });
    }

    public void QueryDaJiaLeCount()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERCOUNTS, new object[] { Singleton<Player>.Instance.Token });
    }

    public void ChampionshipList(string startIndex, string length)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_CHAMPIONSHIPLIST, new object[] { Singleton<Player>.Instance.Token, startIndex, length });
    }

    public void ChampionshipListCount()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_CHAMPIONSHIPLISTCOUNT, new object[] { Singleton<Player>.Instance.Token });
    }

    public void WeeklyChampionshipList()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST, new object[] { Singleton<Player>.Instance.Token });
    }

    public void ChampionshipRank(string type)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST_OLD, new object[] { Singleton<Player>.Instance.Token, type });
    }

    public void TexasPushCallback(string method, object[] objects)
    {
        // Unlike every other wrapper, this one does not add the token: objects is sent as given,
        // and the method name comes from the caller.
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPUSHCALLBACK, method, objects);
    }

	public void CheckDailyLottery()
	{
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_CHECKDAILYLOTTERY,new object[]{Singleton<Player>.Instance.Token});
	}

    public void CheckDailyLotteryHistory()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY, AMFKeys.AMF_METHOD_TEXASACTIVITY_GETDAILYLOTTERYHISTORY, new object[] { Singleton<Player>.Instance.Token });
    }

	public void CheckDailyLotteryResult()
	{
		// Sends getDailyLottery, not a check call, despite the Check prefix in this method's name.
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_GETDAILYLOTTERY,new object[]{Singleton<Player>.Instance.Token});
	}

    public void GetWorldRanking()
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASUSER, AMFKeys.AMF_METHOD_TEXASUSER_WORLDTOP, new object[] { Singleton<Player>.Instance.Token });
    }

    public void StepChange(string step)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASPOKER, AMFKeys.AMF_METHOD_TEXASPOKER_STEPCHANGE, new object[] { Singleton<Player>.Instance.Token, step });
    }

    public void TexasLog(string logType,string logMessage)
    {
        CallAmfMethod(AMFKeys.AMF_CLASS_TEXASLOG, AMFKeys.AMF_METHOD_TEXASLOG_LOG, new object[] { Singleton<Player>.Instance.Token, logType, logMessage });
    }

	public void getOrderOneFreeActivityStatus()
	{
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_GETORDERONEFREEACTIVITYSTATUS,new object[]{Singleton<Player>.Instance.Token});
	}

	public void BigSlotMachineActivityRank()
	{
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_BIGSLOTMACHINEACTIVITYRANK,new object[]{ Singleton<Player>.Instance.Token });
	}

    public void SlotMachineRankingInfo()
    {
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYINFO,new object[]{ Singleton<Player>.Instance.Token });
    }

    public void SlotMachineRanking(int buyType)
    {
		// buyType is boxed as an int, so it is sent as a number rather than as a string like the
		// paging values.
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYRANK,new object[]{ Singleton<Player>.Instance.Token, buyType});
    }

    public void SlotMachineRankingAward(int buyType)
    {
		CallAmfMethod(AMFKeys.AMF_CLASS_TEXASACTIVITY,AMFKeys.AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYPOINTAWARD,new object[]{ Singleton<Player>.Instance.Token, buyType});
    }


    /// <summary>
    /// AmfClient invokes this for each response. It only records the result and leaves all handling
    /// to Update, and it ignores target and callBackType.
    /// </summary>
    void AmfCallback(string className, string methodName, string target, string callBackType, object data)
    {
        Log.PrintLog("amf callback:" + methodName);
        AmfData amfData;
        amfData = new AmfData();
        amfData.className = className;
        amfData.methodName = methodName;
        amfData.data = data;

        // Locking the same list object that Update locks stops this append from landing between
        // Update's read of index 0 and its RemoveAt.
        lock (amfDataList)
        {
            amfDataList.Add(amfData);
        }
    }

    void Update()
    {
        // Drains every queued response in one pass, oldest first. Count is read again on each
        // iteration, so a response added while the loop runs is handled in the same pass.
        while (amfDataList.Count > 0)
        {
            AmfData amfData;
            lock (amfDataList)
            {
                // Reading and removing index 0 inside one lock keeps the pair atomic with respect
                // to AmfCallback. Unboxing gives a copy of the struct.
                amfData = (AmfData)amfDataList[0];
                amfDataList.RemoveAt(0);
            }

            // The cache is handed each response before any delegate listener runs.
            Singleton<AMFDataCache>.Instance.AmfCallbackComplated(amfData.className, amfData.methodName, amfData.data);

            // The null check means a response with no listener is seen only by the cache.
            if (AmfCallbackDelegate != null)
            {
                AmfCallbackDelegate(amfData.className, amfData.methodName, amfData.data);
            }
            
        }
    }
}
