/// <summary>
/// Holds the remote class names and method names that AMFManager passes to AmfClient.AsynCall, so
/// each request is addressed by a pair of these strings. The AMF_CLASS_ constants name the remote
/// class and the AMF_METHOD_ constants name the call inside it. The server receives the literal
/// values, so changing a value changes what is requested, while renaming a constant only affects
/// code. A method constant's prefix does not always match the class it is sent with: AMFManager
/// pairs the TEXASPOKER hasBank and openBank methods with AMF_CLASS_TEXASBANK.
/// </summary>
public class AMFKeys {
    /// <summary>
    /// Among the AMFManager wrappers, TexasPushCallback is used only by TexasPushCallback(), which
    /// also takes the method name from its caller, and TexasLog is used only by TexasLog().
    /// </summary>
    public const string AMF_CLASS_TEXASFEEDBACK = "TexasFeedback";
    public const string AMF_CLASS_TEXASPUSHCALLBACK = "TexasPushCallback";
    public const string AMF_CLASS_TEXASACTIVITY = "TexasActivity";
    public const string AMF_CLASS_TEXASPOKER = "TexasPoker";
    public const string AMF_CLASS_TEXASUSER = "TexasUser";
    public const string AMF_CLASS_TEXASBANK = "TexasBank";
    public const string AMF_CLASS_TEXASLOG = "TexasLog";

    /// <summary>
    /// These feedback methods all go with AMF_CLASS_TEXASFEEDBACK. In AMFManager each argument
    /// array starts with the player token, and the picture variants put the picture data after the
    /// text fields.
    /// </summary>
    public const string AMF_METHOD_FEEDBACK_ADDFEEDBACK = "addFeedback";
    public const string AMF_METHOD_FEEDBACK_ADDFEEDBACKWITHPICTURE = "addFeedbackWithPicture";
    public const string AMF_METHOD_FEEDBACK_ADDBANFEEDBACKWITHPICTURE = "addBanFeedbackWithPicture";
    public const string AMF_METHOD_FEEDBACK_FEEDBACKTDETAIL = "feedbackDetail";
    public const string AMF_METHOD_FEEDBACK_FEEDBACKLIST = "feedbackList";
    public const string AMF_METHOD_FEEDBACK_REPLYFEEDBACK = "replyFeedback";
    public const string AMF_METHOD_FEEDBACK_REPLYFEEDBACKWITHPICTURE = "replyFeedbackWithPicture";
    /// <summary>
    /// userComplaints is sent as the token, the fixed integer 1, the reported uid and the text, in
    /// that order.
    /// </summary>
    public const string AMF_METHOD_FEEDBACK_USERCOMPLAINTS = "userComplaints";

    /// <summary>
    /// getFriends is sent the token and a uid from the caller, and deleteFriends is sent the token
    /// and a whole string array as one element.
    /// </summary>
    public const string AMF_METHOD_TEXASUSER_FRIENDS = "getFriends";
    public const string AMF_METHOD_TEXASUSER_MESSAGE = "getMessage";
    public const string AMF_METHOD_TEXASUSER_WORLDTOP = "getWorldRanking";
    /// <summary>
    /// uploadProfilePicture2 receives the token followed by two byte arrays, with the larger
    /// picture first.
    /// </summary>
    public const string AMF_METHOD_TEXASUSER_UPLAODUSERPIC = "uploadProfilePicture2";
    public const string AMF_METHOD_TEXASUSER_UPDATEUSERINFO = "updateUserInfo";
    public const string AMF_METHOD_TEXASUSER_LOADUSEREXP = "loadUserInfoEx";
    public const string AMF_METHOD_TEXASUSER_DELETEFRIENDS = "deleteFriends";
    public const string AMF_METHOD_TEXASUSER_ONLINEFRIENDS = "onlineFriends";
    public const string AMF_METHOD_TEXASUSER_MERGEGUESTACCOUNTCHIPS = "mergeGuestAccountChips";
    /// <summary>
    /// loadUserInfo is the only call in this group that sends Player.UserId as well as the token.
    /// </summary>
    public const string AMF_METHOD_TEXASUSER_LOADUSERINFO = "loadUserInfo";
    public const string AMF_METHOD_TEXASUSER_GETCUSTOMPROFILESTATUS = "getCustomProfileStatus";
    public const string AMF_METHOD_TEXASUSER_SETCUSTOMPROFILESTATUS = "setCustomProfileStatus";

    /// <summary>
    /// List calls send paging as strings: championshipList takes token, startIndex and length, and
    /// queryDaJiaLe takes token, isFriend, startIndex and length. The count calls send only the
    /// token.
    /// </summary>
    public const string AMF_METHOD_TEXASPOKER_CHAMPIONSHIPLISTCOUNT = "championshipListCount";
    public const string AMF_METHOD_TEXASPOKER_CHAMPIONSHIPLIST = "championshipList";
    public const string AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST = "weeklyChampionshipList";
    /// <summary>
    /// The _OLD constant holds championshipRank, which ChampionshipRank sends with a type string.
    /// WEEKLYCHAMPIONSHIPLIST sends only the token.
    /// </summary>
    public const string AMF_METHOD_TEXASPOKER_WEEKLYCHAMPIONSHIPLIST_OLD = "championshipRank";
    public const string AMF_METHOD_TEXASPOKER_MYWEEKLYCHAMPIONSHIPLIST = "myWeeklyChampionship";
    public const string AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERCOUNTS = "queryDaJiaLeCount";
    public const string AMF_METHOD_TEXASPOKER_ALLHAPPYPLAYERLIST = "queryDaJiaLe";
    public const string AMF_METHOD_TEXASPOKER_STEPCHANGE = "stepChange";
    /// <summary>
    /// hasBank and openBank are sent under the TexasBank class; openBank also carries the password
    /// after the token.
    /// </summary>
    public const string AMF_METHOD_TEXASPOKER_HASBANK = "hasBank";
    public const string AMF_METHOD_TEXASPOKER_OPENBANK = "openBank";

    public const string AMF_METHOD_TEXASACTIVITY_CHECKLOGINAWARD = "checkLoginAward";
    public const string AMF_METHOD_TEXASACTIVITY_GETLOGINAWARD = "getLoginAward";

	/// <summary>
	/// CheckDailyLottery sends checkDailyLottery, CheckDailyLotteryResult sends getDailyLottery and
	/// CheckDailyLotteryHistory sends dailyLotteryHistory, each with only the token.
	/// </summary>
	public const string AMF_METHOD_TEXASACTIVITY_CHECKDAILYLOTTERY = "checkDailyLottery";
	public const string AMF_METHOD_TEXASACTIVITY_GETDAILYLOTTERY = "getDailyLottery";
    public const string AMF_METHOD_TEXASACTIVITY_GETDAILYLOTTERYHISTORY = "dailyLotteryHistory";  
    public const string AMF_METHOD_TEXASACTIVITY_GETDAILYLOTTERYCONFIG = "dailyLotteryConf";


    /// <summary>
    /// GetActivities sends mobiActivityStatus. GetFreeChipsStatus sends the FREECHIPS status
    /// constant, whose value reads mobiTimeChipsActivityStatus.
    /// </summary>
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEACTIVITYSTATUS = "mobiActivityStatus";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEPLAYLOTTERYACTIVITYAWARD = "mobiPlayLotteryActivityAward";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEPLAYLOTTERYACTIVITYSTATUS = "mobiPlayLotteryActivityStatus";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILETIMEPLAYACTIVITYAWARD = "mobiTimePlayActivityAward";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILETIMEPLAYACTIVITYSTATUS = "mobiTimePlayActivityStatus";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEFREECHIPSACTIVITYAWARD = "mobiTimeChipsActivityAward";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEFREECHIPSACTIVITYSTATUS = "mobiTimeChipsActivityStatus";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEPUNCHINACTIVITYAWARD = "getMobiPunchInActivityAward";
    public const string AMF_METHOD_TEXASACTIVITY_GETMOBILEPUNCHINACTIVITYSTATUS = "getMobiPunchInActivityStatus";

    public const string AMF_METHOD_TEXASACTIVITY_MOBILEGUAGUALESCRAPING = "mobiScrapingActivityScrape";
    public const string AMF_METHOD_TEXASACTIVITY_MOBILEGUAGUALESTATUS = "mobiScrapingActivityGetStatus";
    public const string AMF_METHOD_TEXASACTIVITY_MOBILEGUAGUALEBUYCHANCE = "mobiScrapingActivityBuyChance";

	public const string AMF_METHOD_TEXASACTIVITY_GETORDERONEFREEACTIVITYSTATUS = "getOrderOneFreeActivityStatus";
	/// <summary>
	/// slotMachineActivityRank and slotMachineActivityPointAward take the token plus an int
	/// buyType; the info and big-rank calls send only the token.
	/// </summary>
	public const string AMF_METHOD_TEXASACTIVITY_BIGSLOTMACHINEACTIVITYRANK = "bigSlotMachineActivityRank";
    public const string AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYINFO = "slotMachineActivityInfo";
    public const string AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYPOINTAWARD = "slotMachineActivityPointAward";
    public const string AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYRANK = "slotMachineActivityRank";
	public const string AMF_METHOD_TEXASACTIVITY_SLOTMACHINEACTIVITYPOINTAWARDCONFIG = "slotMachineActivityAwardConfig";
    /// <summary>
    /// GetDoubleChargeAnnounment sends this value with only the token.
    /// </summary>
    public const string AMF_METHOD_TEXASACTIVITY_DOUBLECHARGEANNOUNCEMENT = "doubleOrderActivityInfo";
    /// <summary>
    /// TexasLog sends log with the token, a log type and the message text.
    /// </summary>
    public const string AMF_METHOD_TEXASLOG_LOG = "log";
}
