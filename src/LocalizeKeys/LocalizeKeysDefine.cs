/*
 * Holds only string constants that name entries in a localization table; nothing here runs,
 * formats or caches text. Each class groups the keys one screen or feature passes to the text
 * lookup, so the string value, not the member name, is what has to match a table entry. Several
 * classes repeat the same key string under different member names, and those members always
 * resolve to identical text. Because every member is const, the compiler copies each value into
 * every place that uses it, so there is no shared state and no call order to keep, but a
 * separately built assembly keeps an old value until it is rebuilt.
 */
namespace LocalizeKeys
{
		#region LocalizeKeys
		#region SafeBoxKeys
		//保险箱--SafeBoxController
		public class SafeBoxKeys
		{
		    /// <summary>
		    /// Const members are implicitly static, so callers write SafeBoxKeys.safeBoxLogin
		    /// without an instance. Sixteen of the key strings in this class also appear in
		    /// BankKeys, so editing one of those table entries changes the text in both classes'
		    /// screens.
		    /// </summary>
		    public const string safeBoxLogin = "bank_login";//登陆
		    public const string safeBoxLoginPwd = "bank_password"; //小标题- 请输入保险箱密码
		    public const string safeBoxLoginPwdError = "bank_password_error"; //输入密码错误- 密码不对，请重新输入  
		    public const string safeBoxHelpTitle = "bank_box";//标题-保险箱
		    public const string safeBoxHelpDes = "bank_help_tips";//保险箱简介
		    /// <summary>
		    /// The bare key OK is also held by RoomAddFriendKeys.addFriendResultOK. Both buttons
		    /// show that single entry, so giving one a different caption takes a new key rather
		    /// than an edit to the shared entry.
		    /// </summary>
		    public const string safeBoxHelpClose = "OK";//保险箱简介的关闭按钮
		    
		    public const string safeBoxSave = "bank_save";//保险箱内剩余金币
		    /// <summary>
		    /// bankChips uses bank_chips, the same key as BankKeys.inBoxChips. The deposit field's
		    /// default text and that member cannot differ.
		    /// </summary>
		    public const string bankChips = "bank_chips"; //存入输入框默认字
		    public const string getChips = "bank_get";  //取
		    public const string saveChips = "bank_deposit";//存
		    /// <summary>
		    /// carryChips has no note of its own. Its key is the one BankKeys calls outBoxChips, so
		    /// it is the withdraw-side counterpart of bankChips.
		    /// </summary>
		    public const string carryChips = "bank_check";
		    public const string getChipsAmount = "bank_amount";//取出的数值
		    public const string safeBoxSaveTips = "bank_tips";//输入提示
		    /// <summary>
		    /// The two success members share their keys with BankKeys.getxxChips and savexxChips.
		    /// Any amount those texts show has to be supplied the same way by every caller of
		    /// either class.
		    /// </summary>
		    public const string getChipsSuccessful = "bank_get_success";//取出成功
		    public const string saveChipsSuccessful = "bank_deposit_success";//存入成功
		    /// <summary>
		    /// These members are named as errors while their keys end in _tips. Search by the key
		    /// string, such as bank_get_tips, to find every member and screen that shows the same
		    /// text.
		    /// </summary>
		    public const string getChipsError = "bank_get_tips"; //输入取出金额提示
		    public const string saveChipsError = "bank_deposit_tips"; //输入存入金额提示
		}
		#endregion
			

		#region MyFriendsKeys
		//我的朋友--MyFriendsController
		public class MyFriendsKeys
		{
		    /// <summary>
		    /// The key friend_title is also FriendKeys.friend. The page heading and the friend
		    /// label share one translation.
		    /// </summary>
		    public const string myFriendsTitle = "friend_title";//标题 我的朋友
		    public const string myFriendsTogTv = "my_friend"; //我的bottom
		    public const string friendReqTogTv = "friend_req"; //好友请求
		    /// <summary>
		    /// friend_world is the only value of WorldRankKeys.worldRank as well. The tab label and
		    /// the ranking screen show the same text unless one member gets a new key.
		    /// </summary>
		    public const string worldRankTogTv = "friend_world"; //世界排名
		        
		    /// <summary>
		    /// havntFriend reuses FriendKeys.noFriend's key, while the empty-request message on the
		    /// next line has a key of its own, friend_nofriendreq.
		    /// </summary>
		    public const string havntFriend = "friend_onfriend"; //没有朋友
            public const string havntReq = "friend_nofriendreq"; //没有请求的好友
		        
		    /// <summary>
		    /// friend_join is held here, in FriendKeys.follow and in InviteKeys.friendTrack.
		    /// friend_offline is likewise held by three members. An edit to either entry reaches
		    /// the friends list, the friend card and the invite list at once.
		    /// </summary>
		    public const string friendTrack = "friend_join"; // 加入
		    public const string friendOffLine = "friend_offline";//不在线
            /// <summary>
            /// friendReqAll and friendReqAllBtn differ only by the _btn suffix. They are two table
            /// entries, so the prompt and its button can be worded apart.
            /// </summary>
            public const string friendReqAll = "friend_req_all"; //全部添加
            public const string friendReqAllBtn = "friend_req_all_btn"; //全部添加按钮
            /// <summary>
            /// This key uses the alert_dialog_ prefix instead of friend_. Its table entry sits
            /// apart from the other friend texts.
            /// </summary>
            public const string deleteFriendConfirm = "alert_dialog_friend_msg"; //删除好友弹出框
		        
		    /// <summary>
		    /// The key friend_dele_tip differs from FriendKeys.delete, which is friend_dele without
		    /// the suffix. The delete button and this hint are separate entries.
		    /// </summary>
		    public const string deletFBFriend = "friend_dele_tip"; //删除好友的提示
		    public const string toInviteFriend = "to_invite_friend_des"; //点击邀请好友
		}
		#endregion


			
		#region RoomKeys
		//房间
		public class RoomKeys
		{
		    /// <summary>
		    /// Most table actions below come as a plain status_ key and a status_xx_ key, for
		    /// example status_fold and status_xx_fold. Each form is a separate entry, and adding an
		    /// action that needs both means adding two table entries.
		    /// </summary>
		    public const string waitNextRound = "status_wait_next";//等待下一局
		    public const string call = "status_follow"; // 跟
            /// <summary>
            /// callXX and called have similar names but different keys. callXX ends in the digit 2,
            /// status_follow2, while called carries the _xx_ infix, status_xx_follow. Choose by
            /// key, not by how the member name reads.
            /// </summary>
            public const string callXX = "status_follow2"; // 跟XX
            public const string called = "status_xx_follow"; //  XX跟
            public const string callAny = "status_follow_any"; //跟任意
		    public const string raise = "status_raise";//加注
            public const string raised = "status_xx_raise"; //  xx加注
		    public const string fold = "status_fold"; //弃牌
            public const string folded = "status_xx_fold"; //  xx弃牌
		    /// <summary>
		    /// allIn, checkFold and showHands have no status_xx_ partner in this class, unlike
		    /// call, raise, fold and check.
		    /// </summary>
		    public const string allIn = "status_allin";//全下
		    public const string check = "status_check";//看牌
            public const string checkedBet = "status_xx_check"; //  xx 看牌
		    public const string checkFold = "status_check_fold";//看牌弃牌
		    public const string showHands = "status_show_cards";//亮牌
		    /// <summary>
		    /// turnYouBet and yourTurn further down both hold your_turn. Either member yields the
		    /// same text.
		    /// </summary>
		    public const string turnYouBet = "your_turn";//轮到你下注
		    public const string tip = "tableview_dealer_tips";//你现在所处理的行动是
		        
		    /// <summary>
		    /// The three back-menu keys share the table_back_ prefix, which the member names drop.
		    /// Only standup and close are unique to this group.
		    /// </summary>
		    public const string lobby = "table_back_hall";  //返回大厅
            public const string standup = "table_back_standup"; // 站起
            public const string close = "table_back_close"; //关闭  
            public const string yourTurn = "your_turn"; //轮到我了
            public const string winner = "Winner"; //赢了
		        
		    /// <summary>
		    /// This key belongs to the championship_ family even though it lives in RoomKeys. A
		    /// sweep over championship keys has to include it.
		    /// </summary>
		    public const string cannotSitdown = "championship_table_sitdown_toast"; //锦标赛禁止坐下
            public const string onlineAward = "online_award"; //在线奖励
            public const string activity = "activity"; //活动
		    /// <summary>
		    /// sure is a short key with no prefix. Any other member elsewhere that uses the same
		    /// word would show the same confirmation text.
		    /// </summary>
		    public const string raiseSure = "sure"; //加注确认
		}
		#endregion
			

		#region LoginKeys
		/// <summary>
		/// tuLoginBtnText uses login_guest, while LoadingKeys.touristLogin uses personinfo_tourist
		/// for the same account kind. The login button and the loading screen can word it
		/// differently.
		/// </summary>
		public class LoginKeys
		{
		    public const string fbLoginTip = "login_fb_tip"; //fb登录提示
            public const string fbLoginBtnText = "login_fb"; //fb登录按钮
            public const string tuLoginBtnText = "login_guest"; //游客登录按钮
		    public const string fbLoginAwardTip = "login_fb_award"; //fb登录奖励
            /// <summary>
            /// The first-login tip and award have keys separate from fbLoginAwardTip above.
            /// Changing the login reward touches three table entries.
            /// </summary>
            public const string fbFirstLoginAwardTip = "fb_first_login_award_tip"; //fb首次登陆奖励提示
            public const string fbFirstLoginAward = "fb_first_login_award"; //fb首次登陆奖励
		    /// <summary>
		    /// The key repeats the member name word for word, reminde included. The table entry has
		    /// to use that exact spelling.
		    /// </summary>
		    public const string touristAccountReminde = "tourist_account_reminde"; //游客账号绑定FB提醒
		}
		#endregion

		#region RoomListKeys
		//房间列表--RoomListController
		public class RoomListKeys
		{
		    /// <summary>
		    /// id is a one-word key with no prefix. It matches any table entry named id, not one
		    /// scoped to the room list.
		    /// </summary>
		    public const string roomlistTitle = "roomlist_title"; //标题
		    public const string id = "id"; //编号
		    public const string roomName = "room_name"; //房间名称
		    public const string players = "roomlist_players"; // 玩家
            /// <summary>
            /// blinds uses the bare key blind, while smallBlind further down draws from
            /// status_small_blind. The column header and that label are separate entries.
            /// </summary>
            public const string blinds = "blind"; // 盲注
		    /// <summary>
		    /// The member is named buyIn but holds quick_start. The label shows whatever that entry
		    /// says, and NetErrorKeys.quickStartError is a different key, quick_start_error.
		    /// </summary>
		    public const string buyIn = "quick_start"; //快速开始带入
            public const string minMaxBuyIn = "min_max_purchase"; //最小-最大带入
		    public const string insertId = "roomlist_insert_id"; //插入编号
		    public const string hideEmpty = "roomlist_hide_empty_room"; //隐藏空房
            public const string hideFullRoom = "roomlist_hide_full_room"; //隐藏满员房
		        
		    /// <summary>
		    /// Each tier member maps to a key whose word differs from the member name: beginRoom to
		    /// jackaroo, primaryRoom to junior, intermediateRoom to intermediate, advancedRoom to
		    /// senior. Trace a tier's label by the key string.
		    /// </summary>
		    public const string beginRoom = "roomlist_jackaroo"; //初级场
            public const string primaryRoom = "roomlist_junior"; //中级场
            public const string intermediateRoom = "roomlist_intermediate"; //高级场
            public const string advancedRoom = "roomlist_senior"; //超级场
		        
		    /// <summary>
		    /// fast and normal are the only speed keys. A third room speed would need a new member
		    /// and table entry.
		    /// </summary>
		    public const string fast = "roomlist_fast"; // 快速场
            public const string normal = "roomlist_normal"; // 普通场
		    
		    /// <summary>
		    /// smallBlind takes a status_ key rather than a roomlist_ one. Its text comes from the
		    /// same family as RoomKeys' action labels.
		    /// </summary>
		    public const string smallBlind = "status_small_blind";//盲注
		    /// <summary>
		    /// The minimum and maximum labels come from table_dlg_ entries. They are separate from
		    /// min_max_purchase above, which is one combined label.
		    /// </summary>
		    public const string minBuyIn = "table_dlg_min";//最小带入
            public const string maxBuyIn = "table_dlg_max";//最大带入
 
		        
		    /// <summary>
		    /// Keys exist only for seat counts 2, 3, 5 and 9, each formed as roompersons_ plus the
		    /// count. A room of any other size has no label key here.
		    /// </summary>
		    public const string player2 = "roompersons_2"; // 二人房
            public const string player3 = "roompersons_3"; // 三人房
            public const string player5 = "roompersons_5"; // 五人房
            public const string player9 = "roompersons_9"; // 九人房
		}
		#endregion
			
		#region SettingKeys
		public class SettingKeys
		{
		    /// <summary>
		    /// feedTitle uses faq_title, from the same faq_ family FeedbackKeys uses for its send
		    /// and status texts.
		    /// </summary>
		    public const string setting = "game_settings"; //设置
		    public const string sound = "settings_sound"; // 感官设置
		    public const string feedTitle = "faq_title"; // 反馈
		    public const string account = "settings_account"; //账户
		    public const string option = "settings_gameset"; //游戏设置
		    public const string otherFuntions = "settings_help"; // 帮助
		    public const string logout = "settings_logout"; // 登出
		        
            /// <summary>
            /// The three tutorial keys share the tutorial_ prefix. The rule paragraphs themselves
            /// come from BasicRule's separate basicRule_context keys.
            /// </summary>
            public const string basicRule = "tutorial_basic_rule"; //基本规则
            public const string pokerOrder = "tutorial_poker_order"; //牌型大小
            public const string guide = "tutorial_guide"; // 新手指导
            public const string clearTitle = "clear_title"; // 删除牌局记录提示标题
            public const string clearBtn = "clear_btn"; // 删除牌局记录
            	  
		    /// <summary>
		    /// privacy is a bare key with no settings_ prefix.
		    /// </summary>
		    public const string privacy = "privacy"; //隐私政策
		}
		#endregion

		#region BasicRule
		/// <summary>
		/// The member number matches the key suffix, for example basicRule03 to
		/// basicRule_context03. A fifth paragraph needs both a basicRule05 member and a
		/// basicRule_context05 entry, since nothing here builds keys from a number.
		/// </summary>
		public class BasicRule
		{
		    public const string basicRule01 = "basicRule_context01";
		    public const string basicRule02 = "basicRule_context02";
		    public const string basicRule03 = "basicRule_context03";
		    public const string basicRule04 = "basicRule_context04";
		}


		#endregion
				
		#region LoadingKeys
		//加载界面--LoadingController
		public class LoadingKeys
		{
		    /// <summary>
		    /// The two account-type labels use personinfo_ keys rather than login_ ones. The
		    /// loading screen's wording stays independent of LoginKeys.
		    /// </summary>
		    public const string touristLogin = "personinfo_tourist";
		    public const string FBLogin = "personinfo_facebook";
		}
		#endregion

		#region FeedbackKeys
		//问题反馈--FeedbackController
		public class FeedbackKeys
		{
            /// <summary>
            /// This class draws on three key families. faq_ for the message thread, feedback_ for
            /// pictures, sending and tabs, and account_feedback_ for the form that starts at title
            /// below. None of them share an entry.
            /// </summary>
            public const string send = "faq_send"; // 发送
		    public const string feedbackContent = "faq_content"; // 反馈内容
            /// <summary>
            /// The title and body notices are separate keys. A form can warn about each field on
            /// its own.
            /// </summary>
            public const string feedbackTitleNotEmpty = "faq_title_not_empty"; // 标题不为空
            public const string feedContextNotEmpty = "faq_content_not_empty"; // 反馈内容不能为空
		    public const string seeDetail = "feedback_click_open"; // 查看详细
            public const string replied = "faq_replied"; // 已回复
            public const string pending = "faq_pending"; // 等待回复
		    
		    public const string selectPicture = "feedback_select_pic"; // 截取图片
            public const string deletePicture = "feedback_delete_pic"; // 删除图片

		    /// <summary>
		    /// Send and reply failures have separate keys, so each path shows its own message.
		    /// </summary>
		    public const string sendFail = "feedback_send_fail"; // 发送图片失败
            public const string repliedFail = "feedback_reply_fail"; // 回复图片失败
            public const string sending = "feedback_sending"; // 发送中请等待并取消发送功能
		    
		    public const string noContext = "feedback_nocontext"; // 无内容的反馈

            /// <summary>
            /// myReport and FAQ both use feedback_ keys with the suffix written exactly as here,
            /// including the capital letters of FAQ.
            /// </summary>
            public const string myReport =  "feedback_myreport"; // 我的报告
            public const string FAQ =  "feedback_FAQ"; // 问题反馈
		    
		        //banner
		    public const string submitProblem = "feedback_submit_problem";//问题已提交
            public const string sendSuccess = "faq_send_success"; // 反馈信息发送成功
		    
		    
		    
		    
		    /// <summary>
		    /// Several classes have a member named title. The class named at the call site decides
		    /// the key, for example FeedbackKeys.title gives account_feedback_title while
		    /// ChampionshipKeys.title gives championship_title_top.
		    /// </summary>
		    public const string title = "account_feedback_title"; //标题
		    public const string desc = "account_feedback_desc"; // 输入问题
		    public const string sendDocumentation = "account_feedback_submit"; // 发送
		    public const string cannotUse = "account_feedback_cannot_use"; // 无法使用
		    /// <summary>
		    /// The three problem-category members have one key each. A new category needs a new
		    /// member and entry here.
		    /// </summary>
		    public const string creditCard = "account_feedback_card"; // 信用卡问题
		    public const string identity = "account_feedback_identity"; // 身份问题
            public const string receipt = "account_feedback_receipt"; // 收据问题
            public const string input = "account_feedback_input"; // 输入
            public const string uploadImage = "account_feedback_upload_image"; // 上传图片
		    /// <summary>
		    /// upload and uploadImage are separate keys, account_feedback_upload and
		    /// account_feedback_upload_image. The button and the field label can be worded apart.
		    /// </summary>
		    public const string upload = "account_feedback_upload"; // 上传
		    public const string uploadSuccess = "account_feedback_success"; // 上传成功
		    /// <summary>
		    /// email takes its key from the login_error_ family rather than account_feedback_. The
		    /// contact label reads whatever that entry holds.
		    /// </summary>
		    public const string email = "login_error_btn_email"; //联系EMAIL
		}
		#endregion

		#region SystemMessage
		/// <summary>
		/// inviteReward points at an activity_ key and messageTitle at a hall_ key, so this class
		/// draws on several families besides msg_.
		/// </summary>
		public class SystemMessageKeys
		{
		    public const string noMessage = "msg_no_message"; //没有消息
		    public const string inviteReward = "activity_get_requst_reward";//邀请FB好友奖励
		    public const string sendVIPCard = "msg_vipcard";//发送贵宾卡
		    public const string sendEXPCard = "msg_expcard"; //发送经验卡
		    public const string sendEmotion = "msg_expresstion";//表情
		    public const string sendGift = "msg_gift"; //礼物
		    /// <summary>
		    /// The chips and coins purchase notices are separate keys. Each currency has its own
		    /// text.
		    /// </summary>
		    public const string puechaseSuccessChips = "msg_purchase_success_chips"; //购买金币成功
            public const string puechaseSuccessCoins = "msg_purchase_success_coins"; //购买游戏币成功
		    public const string messageTitle = "hall_left_ci_info";  //消息标题
		    public const string sendProp = "msg_send"; // 赠送物品

		    /// <summary>
		    /// ReportKeys also has a member named sendChips, holding
		    /// table_otherplayerinfo_givechips. The two are not interchangeable.
		    /// </summary>
		    public const string sendChips = "givemoney_give"; // 赠送金币
		}
		#endregion

		#region FriendKeys
		/// <summary>
		/// addFriendRequest and addFriendSuccess hold the same keys as
		/// RoomAddFriendKeys.addFriendSure and addFriendResult. The friend list and the room dialog
		/// show identical request and result text.
		/// </summary>
		public class FriendKeys
		{
		    public const string addFriendRequest = "addfriend_someone_request"; //对某人请求添加好友
		    public const string addFriendSuccess = "addfriend_success"; //好友添加成功
		    /// <summary>
		    /// The already-sent and already-friend notices have no duplicate elsewhere in this
		    /// file.
		    /// </summary>
		    public const string addFriendRequestSend = "addfriend_request_already_send"; //加好友请求已发送
		    public const string isfriend = "friend_is"; // 已成为好友
		    public const string friend = "friend_title"; //好友
		    public const string follow = "friend_join"; //加入
		    public const string delete = "friend_dele"; //删除
		    public const string offline = "friend_offline"; //不在线
		    public const string noFriend = "friend_onfriend"; //没有好友
		    /// <summary>
		    /// addFriendBtn uses friend_btn_add, separate from the request prompt. The button
		    /// caption and the confirmation text are edited independently.
		    /// </summary>
		    public const string addFriendBtn = "friend_btn_add"; //添加好友

		}
		#endregion
			
		#region ContinueLoginKeys
		//连续登录奖励--ContinueLoginController
		public class ContinueLoginKeys
		{
		    /// <summary>
		    /// day1 to day5 map to keys spelling out first to fifth. A sixth day would need a new
		    /// member and entry, since nothing here derives a key from a day number.
		    /// </summary>
		    public const string continueLoginTitle = "continue_login_dialog_title";//标题
		    public const string day1 = "continue_login_dialog_first_day";
		    public const string day2 = "continue_login_dialog_second_day";
		    public const string day3 = "continue_login_dialog_third_day";
		    public const string day4 = "continue_login_dialog_fourth_day";
		    public const string day5 = "continue_login_dialog_fifth_day";
		    /// <summary>
		    /// The content key ends in _info_one, and no other _info_ key is defined in this class.
		    /// </summary>
		    public const string continueLoginContent = "continue_login_dialog_info_one";//连续登录活动
		}
		#endregion

		#region StoreKeys
		/// <summary>
		/// storeTip and storeTip2 hold unrelated keys, shop_desc and shop_margque_msg. The digit
		/// exists only in the member name.
		/// </summary>
		public class StoreKeys
		{
		    public const string objectTitle = "shop_btn_prop";
		    public const string objectBuySuccessAlert = "shop_toast_buy_success";
		    public const string storeTip = "shop_desc";
		    public const string store = "shop_title"; // 商店

            /// <summary>
            /// purchase and buySuccess are bare keys without the shop_ prefix.
            /// </summary>
            public const string purchase = "purchase"; // 延期
            public const string buySuccess = "buy_success"; // 购买成功
		        
		    /// <summary>
		    /// The three purchase titles share one stem and differ only by suffix: none, 2 and 3.
		    /// </summary>
		    public const string costxxCoinBuyXX1 = "shop_dialog_buy_title"; // 购买12小时延期
            public const string costxxCoinBuyXX2 = "shop_dialog_buy_title2"; // 购买24小时延期
            public const string costxxCoinBuyXX3 = "shop_dialog_buy_title3"; // 购买永久延期
	        
		    public const string storeTip2 = "shop_margque_msg"; // 游戏商店商品不稳定提示
		        
		    /// <summary>
		    /// The two error members below map to keys with unrelated prefixes, msg_iap_ and
		    /// invalid_, rather than shop_.
		    /// </summary>
		    public const string samsungIapError1 = "msg_iap_upgrade_is_requred";
		    public const string samsungIapError2 = "invalid_iap_package";
		        
		    /// <summary>
		    /// buySuccessToUse holds buy_prop_success, separate from buySuccess and from
		    /// objectBuySuccessAlert. This class has three distinct purchase-success texts.
		    /// </summary>
		    public const string buySuccessToUse = "buy_prop_success";
		}
		#endregion
			
		#region WorldRankKeys
		//世界排名--WorldRankController
		public class WorldRankKeys
		{
		    /// <summary>
		    /// The class's only member holds the same key as MyFriendsKeys.worldRankTogTv.
		    /// </summary>
		    public const string worldRank = "friend_world"; // 世界排名
		}
		#endregion
			
		#region ChampionshipKeys
		//锦标赛--ChampionshipController
		public class ChampionshipKeys
		{
		    /// <summary>
		    /// title and championshipTitle are different keys. The first ends in _top.
		    /// </summary>
		    public const string title = "championship_title_top";
		    public const string championshipTitle = "championship_title";
		    public const string begin = "championship_start_time";
		    public const string loginMoney = "championship_money";
		    public const string players = "championship_player_num";

		    public const string countdown = "championship_last_time";
		    /// <summary>
		    /// register, registered and enter share the championship_join stem and differ by
		    /// suffix: none, 2 and 3.
		    /// </summary>
		    public const string register = "championship_join";
		    public const string registered = "championship_join2";
		    public const string enter = "championship_join3";
		        
		    /// <summary>
		    /// place4_10 covers a range of places with a single key, championship_the_forth_money.
		    /// Places four to ten all show one text.
		    /// </summary>
		    public const string place1 = "championship_the_first_money";
		    public const string place2 = "championship_the_second_money";
		    public const string place3 = "championship_the_third_money";
		    public const string place4_10 = "championship_the_forth_money";
		    
		    /// <summary>
		    /// The four winner-list columns share the championship_winner_ stem.
		    /// </summary>
		    public const string player = "championship_winner_name";
		    public const string bonus = "championship_winner_money";
		    public const string joinPlayers = "championship_winner_player_num";
		   	public const string time = "championship_winner_start_time";

		    /// <summary>
		    /// weeklyChampionship holds championship_btn_list2, while championshipButton further
		    /// down holds championship_btn_list. The two buttons are separate entries.
		    /// </summary>
		    public const string weeklyChampionship = "championship_btn_list2"; // 本周锦标赛
		    public const string champions = "championship_btn_winner"; // 获奖名单
            	    
		    public const string noMoneyToJoinAlert = "championship_no_enough_money_title"; // 没钱报名
		        
		    /// <summary>
		    /// The two broadcast keys are spelled boroadcast in the table key. A new key in this
		    /// group has to copy that spelling to match.
		    /// </summary>
		    public const string wait = "championship_boroadcast_enter_room_wait_enter"; // 正在进入比赛房间请等待
            public const string toXXLeftxxMinuter = "championship_boroadcast_enter_room_titles";//xx锦标赛将于xx 分钟后开始，将进入等待房间
		        
		    /// <summary>
		    /// The gameover keys below share championship_gameover_, and the list keys share
		    /// championship_table_100th_list_. Each family keeps its entries together in the table.
		    /// </summary>
		    public const string forceQuitAlert = "championship_giveup_dialog_title"; // 强制退出锦标赛弹框
		    public const string placeX = "championship_gameover_title";// 名次
            public const string winXXMoney = "championship_gameover_title2"; // 赢xx奖金
            public const string continueWatch = "championship_gameover_continue_look"; // 爆掉继续观看
            public const string rank = "championship_table_100th_list_title"; // 排名
            public const string myRank = "championship_table_100th_list_mylist"; // 我的排名
            public const string leftPlayers = "championship_table_100th_list_playernum"; // 剩余玩家数
		        
            /// <summary>
            /// The rule members are numbered 1 to 4, but their keys run rule1, rule2, rule3 and
            /// rule5. prizes and reqisterMoneyxx then take rule6 and rule7, so no member here holds
            /// a rule4 key.
            /// </summary>
            public const string championshipRule1 = "championship_rule_dialog_rule1"; // 锦标赛规则
            public const string championshipRule2 = "championship_rule_dialog_rule2";//同一IP 地址玩家无法全部成为竞赛玩家
            public const string championshipRule3 = "championship_rule_dialog_rule3"; //竞赛时间20:00-21:30，10分钟内没有完成确认将被取消参赛资格
            public const string championshipRule4 = "championship_rule_dialog_rule5"; // 超时未行动将会被系统自动弃牌
            public const string prizes = "championship_rule_dialog_rule6"; // 奖金
            /// <summary>
            /// The neighbouring comment shows a {0} slot in this text. The fee is filled in
            /// wherever the key is read, not in this class.
            /// </summary>
            public const string reqisterMoneyxx = "championship_rule_dialog_rule7"; // 参赛费{0}
            
		    public const string prize = "championship_rule_dialog_money"; // 奖金xx 元
            public const string championshipRank = "championship_rule_dialog_rank"; // 赛制
            /// <summary>
            /// championshipRank1 to championshipRank10 map one to one onto the suffixes rank1 to
            /// rank10.
            /// </summary>
            public const string championshipRank1 = "championship_rule_dialog_rank1";
            public const string championshipRank2 = "championship_rule_dialog_rank2";
		    public const string championshipRank3 = "championship_rule_dialog_rank3";
		    public const string championshipRank4 = "championship_rule_dialog_rank4";
		    public const string championshipRank5 = "championship_rule_dialog_rank5";
            public const string championshipRank6 = "championship_rule_dialog_rank6";
            public const string championshipRank7 = "championship_rule_dialog_rank7";
            public const string championshipRank8 = "championship_rule_dialog_rank8";
            public const string championshipRank9 = "championship_rule_dialog_rank9";
            public const string championshipRank10 = "championship_rule_dialog_rank10";
		   
            public const string championshipRank4_10 = "championship_rule_dialog_rank4_10"; // 第四名~~第十名
            /// <summary>
            /// championshipRank11_20 and championshipRank21_50 reuse the suffixes rank11 and
            /// rank12. The member name gives the place range, while the key gives only a sequence
            /// number.
            /// </summary>
            public const string championshipRank11_20 = "championship_rule_dialog_rank11";
            public const string championshipRank21_50 = "championship_rule_dialog_rank12";
            
            
            
		    /// <summary>
		    /// Each of the three tiers has three keys: a bare name key, a 1 suffix for the Chips
		    /// member and a 2 suffix for the table-label member. Adding a tier means adding three
		    /// entries.
		    /// </summary>
		    public const string championshipName50W = "championship_name_50w";
		    public const string championshipName100W = "championship_name_100w";
		    public const string championshipName200W = "championship_name_200w";
		    public const string championshipName50WChips = "championship_name_50w1";
		    public const string championshipName100WChips = "championship_name_100w1";
            public const string championshipName200WChips = "championship_name_200w1";
            public const string championship50W = "championship_name_50w2"; //桌台
            public const string championship100W = "championship_name_100w2";
            public const string championship200W = "championship_name_200w2";

            /// <summary>
            /// resultNoMoneyAlert uses a championship_rank_ key, separate from noMoneyToJoinAlert's
            /// championship_no_enough_money_title.
            /// </summary>
            public const string resultNoMoneyAlert = "championship_rank_no_award_money"; // 没钱打锦标赛名次

            public const string compionshipStart = "championship_table_toast_game_start";
            public const string comeSoon = "championship_lock";//即将开始
            /// <summary>
            /// championshipBlindChange holds the eliminiation_ key, while eliminiationBlindChange
            /// holds the bare blind_change. Pick the member by its key, not by its name.
            /// </summary>
            public const string championshipBlindChange = "eliminiation_blind_change"; // 翻倍淘汰赛盲注变化
            public const string eliminiationBlindChange = "blind_change"; // 淘汰赛盲注变化
            
            /// <summary>
            /// rules uses championship_rule2, which sits outside the championship_rule_dialog_
            /// family above.
            /// </summary>
            public const string rules = "championship_rule2"; //规则
            
            public const string championshipButton = "championship_btn_list"; // 取消参赛

            public const string registeTitle = "championship_join_title";
            /// <summary>
            /// ranking_first to ranking_third use championship_rank_ keys, separate from place1 to
            /// place3 above. A placing label and its prize text are two entries.
            /// </summary>
            public const string ranking_first = "championship_rank_the_first";
            public const string ranking_second = "championship_rank_the_second";
            public const string ranking_third = "championship_rank_the_third";
            public const string backHall = "championship_gameover_back_hall";
            public const string changeRoom = "championship_table_toast_change_room";
            public const string leftStartTime = "championship_table_start_time";
            /// <summary>
            /// recharge reuses the no_enough_money stem with _buy. It pairs with
            /// noMoneyToJoinAlert's _title key.
            /// </summary>
            public const string recharge = "championship_no_enough_money_buy";
		}
		#endregion
			
		#region InviteKeys
		//邀请好友--InviteController
		public class InviteKeys
		{
		    /// <summary>
		    /// inviteTitle, onlineFriends and havntOnlineFriend use three unrelated keys. The
		    /// heading, the tab and the empty-list text are edited separately.
		    /// </summary>
		    public const string inviteTitle = "invite_friends_title"; // 在线好友
		    public const string invite = "table_facebook_invite"; // 邀请FB好友
		    public const string fbInviteSuccess = "facebook_invite_success"; // 邀请FB好友发送成功
		        
            public const string onlineFriends = "online_friends";
		        
            /// <summary>
            /// inviteFb and inviteSms share the invite_via_ stem, and inviteFbPrize adds _prizes to
            /// the Facebook one.
            /// </summary>
            public const string inviteFb = "invite_via_facebook";
            public const string inviteSms = "invite_via_sms";
		    public const string inviteSmsMsg = "invite_for_sms_msg";
		    /// <summary>
		    /// The value is only the key app_url. No address is stored in this file.
		    /// </summary>
		    public const string appUrl = "app_url";
            public const string inviteFbPrize = "invite_via_facebook_prizes";
		        
            /// <summary>
            /// inComptition and friendOnCompetition both hold on_championship. friendTrack and
            /// friendOffline repeat MyFriendsKeys' keys, so a friend's status reads the same in the
            /// invite list and the friend list.
            /// </summary>
            public const string inComptition = "on_championship"; // 在进行锦标赛
            public const string havntOnlineFriend = "havnt_onlinefriend";
            public const string friendTrack = "friend_join"; // 加入
            public const string friendOffline = "friend_offline"; //不在线
            public const string friendOnCompetition = "on_championship";
            /// <summary>
            /// friendOnLobby is the bare key online, and friendOnPrivateRoom below is
            /// private_tables. Neither carries a friend_ prefix.
            /// </summary>
            public const string friendOnLobby = "online";
            public const string fbCanInvite = "fb_can_invite";
		        
            public const string friendOnPrivateRoom = "private_tables";

		}
		#endregion
			
		#region EmotionKeys
		//表情--EmotionController
		public class EmotionKeys
		{
		    /// <summary>
		    /// The counts live only in the key words, ten, twenty and fifty. sitUseEmotion shares
		    /// the sitdown_can_use_ stem with ChatKeys.sitUseChat and sitUseInteraction.
		    /// </summary>
		    public const string emotion10 = "ten_expression";
		    public const string emotion20 = "twenty_expression";
		    public const string emotion50 = "fifty_expression";
		    public const string sitUseEmotion = "sitdown_can_use_expression";
		}
		#endregion
	
		#region NetErrorKeys
		//客户端的错误信息统一加前缀system_
		public class NetErrorKeys     
        {
            /// <summary>
            /// Only sameIPSitdownError and sameIPEnterSitAndGoRoomError carry the system_ prefix.
            /// The rest use network_, sitdown_, buy_, devolve_, cut_ and quick_ keys.
            /// </summary>
            public const string netConnectFail = "network_setting"; // 您的网络连接不稳定，请重新去启动游戏
            public const string seatHavePeason = "sitdown_seat_has_person"; // 这个位置有人了，请挑选一个空位坐下

            //交互字典有，但网络端返回的信息
            public const string buyInError = "buy_chip_error";  // 买入失败
            /// <summary>
            /// unknowError starts with devolve_ like TransferKeys' keys, but devolve_error is not
            /// among them, so the two classes share no entry.
            /// </summary>
            public const string unknowError = "devolve_error";  // error

            public const string accountOpenOnOtherDev = "cut_connect_msg"; 
            public const string sameIPSitdownError = "system_error_same_ip"; //有其他客户端使用相同IP登录改房间,拉链提示同IP限制
            public const string quickStartError = "quick_start_error"; // 快速开始错误
		    public const string sameIPEnterSitAndGoRoomError = "system_error_same_ip_enter_sitandgo_room"; // 进入sitandgo房间有相同IP限制
		}
		#endregion

		#region ChatKeys
		//聊天--ChatController

		public class ChatKeys
        {
            /// <summary>
            /// sitUseChat and sitUseInteraction share the sitdown_can_use_ stem with
            /// EmotionKeys.sitUseEmotion.
            /// </summary>
            public const string sitUseChat = "sitdown_can_use_chat";//坐下才能用聊天
            /// <summary>
            /// buyInteraction holds gift_buy, the same key as GiftKeys.buySelf. The chat prompt and
            /// the gift button show the same text.
            /// </summary>
            public const string buyInteraction = "gift_buy"; // 互动可以买
            /// <summary>
            /// The sit and leave notices use enter_room and leave_room, with no chat_ prefix.
            /// </summary>
            public const string xxSit = "enter_room"; // XX入座
            public const string xxStandup = "leave_room"; // XX离开
            public const string xxLevelToXX = "user_upgrade"; // XX升级至F
            /// <summary>
            /// The two win notices are user_win_chips and user_win_chips1. The variant naming a
            /// card type is the one without the digit, so swapping them changes which details the
            /// text expects.
            /// </summary>
            public const string xxWinXXChipsWithXXCardType = "user_win_chips"; // XX凭借12345赢得了678万（G）
            public const string xxWinXXChips = "user_win_chips1"; // XX赢得了12345（G）
            public const string sitUseInteraction = "sitdown_can_use_interaction_exp";
		    /// <summary>
		    /// The three disabled notices share the chat_disabled_ stem. The key for interactions
		    /// is spelled interation exactly as written.
		    /// </summary>
		    public const string disabledWord = "chat_disabled_word"; // 输入了禁用的词提示
            public const string disableEmoj = "chat_disabled_emoj"; // 输入禁用的颜文字提示
            public const string disableInteraction = "chat_disabled_interation"; // 没有购买这个互动
		}

		#endregion
			
		#region BuyInKeys
		// 带入--BuyInController
		public class BuyInKeys
		{
		    public const string autoBuyIn = "auto_buyin"; // 自动带入
		}
		#endregion
			
		#region GiftKeys
		// 打赏--GiftController
		public class GiftKeys
		{
		    /// <summary>
		    /// buySelf holds gift_buy, shared with ChatKeys.buyInteraction, while buyOther adds a 2
		    /// to the same key.
		    /// </summary>
		    public const string noGift = "no_gift"; // 没有礼物
            public const string giftTitle = "gift_shop";
            public const string myGift = "gift_my";
            public const string buyForTable = "gift_buy_for_table"; // gift_buy_for_table
            public const string buySelf = "gift_buy";
            public const string buyOther = "gift_buy2";
            /// <summary>
            /// sendGiftMustSit holds the bare gift_toast.
            /// </summary>
            public const string sendGiftMustSit = "gift_toast";
            public const string autoUse = "gift_auto_use"; // 自动装载
		}
		#endregion
			
		#region TransferKeys
		// 筹码转移--TransferController
		public class TransferKeys
		{
		    /// <summary>
		    /// Every key here starts with devolve_ except not_devolve for cancel. transferOK's key
		    /// is the bare devolve.
		    /// </summary>
		    public const string transferTitle = "devolve_chips_rule_title";
		    public const string transferToFb = "devolve_chips_tv";
		    public const string transfer = "devolve_chips"; // 转移
		    /// <summary>
		    /// rule1 to rule3 map to devolve_chips_rule1 to rule3. The heading uses
		    /// devolve_chips_rule_title from the same stem.
		    /// </summary>
		    public const string rule1 = "devolve_chips_rule1";
		    public const string rule2 = "devolve_chips_rule2";
            public const string rule3 = "devolve_chips_rule3"; // 提示

		    /// <summary>
		    /// transferSuccess and transfered are two keys, devolve_success and devolved.
		    /// </summary>
		    public const string transferSuccess = "devolve_success";
		    public const string transfered = "devolved";

		    public const string noAccount = "devolve_no_account";
		    public const string changeToFBLogin = "devolve_change_login"; // 加载游客登录语言

		    public const string transferOK = "devolve"; // 确定转移
		    public const string transferCancel = "not_devolve"; // 取消转移
		}
		#endregion
			
		#region ActivityTimePlayKeys
		/// <summary>
		/// title, activityTime, rule and note use keys that are not tied to this activity.
		/// chanceUsed, however, borrows a play_poker_lottery_ key, notice3.
		/// </summary>
		public class ActivityTimePlayKeys
		{
		    public const string title = "play_poker_time"; //标题
		    public const string activityTime = "activity_time"; //活动时间
		    public const string rule = "activity_rule"; // 活动规则
            public const string note = "activity_notice_content"; // 温馨提示
            public const string getPrize = "activity_prize"; // 领取奖励
		    /// <summary>
		    /// ActivityPlayLotteryKeys has a member with the same name but a different key,
		    /// play_poker_lottery_notice.
		    /// </summary>
		    public const string playxxRoundsLeftxxRounds = "activity_prize_notice"; // 玩满12局获得一次抽奖机会。你已参与5局，还
            public const string prizeAlert = "activity_prize_msg"; // 你获得了xxselect prize type
		    public const string chanceUsed = "play_poker_lottery_notice3";
		}
		#endregion

		#region ActivityPlayLotteryKeys
		/// <summary>
		/// The members mirror ActivityTimePlayKeys by name but hold different keys. For example,
		/// chanceUsed is notice2 here and notice3 there.
		/// </summary>
		public class ActivityPlayLotteryKeys
		{
		    public const string title = "play_poker_lottery"; // 局数抽奖
            public const string playxxRoundsLeftxxRounds = "play_poker_lottery_notice"; // 玩满X局获得一次抽奖机会，你已参与Y局，还x局
            public const string prizeAlert = "play_poker_lottery_msg"; // 你获得了xxselect prize type
            public const string rule = "play_poker_lottery_des"; // 局数抽奖规则
            public const string chanceUsed = "play_poker_lottery_notice2"; // 你已抽过3次今日不可玩
		}
		#endregion
			
		#region ActivityRechangeKeys
		/// <summary>
		/// title and lotteryRule equal RechargePromotionKeys.title and rule. The activity entry and
		/// the promotion screen share their heading and rules text.
		/// </summary>
		public class ActivityRechangeKeys
		{
            public const string title = "recharging_promotion"; // 充值大转盘
            public const string lotteryRule = "recharging_promotion_des"; // 充值活动规则
            /// <summary>
            /// first_recharging_des differs from FirstRechargeKeys.rechargeDes, which is
            /// first_recharge_des. These are two separate entries with nearly equal keys.
            /// </summary>
            public const string discountRule = "first_recharging_des"; // 首冲活动规则
		}
		#endregion
			
		#region ActivityFreeChipKeys
		public class ActivityFreeChipKeys
		{
		    /// <summary>
		    /// title, get, countdown and rules all share the get_free_chips stem.
		    /// </summary>
		    public const string title = "get_free_chips_title"; // 免费领取
		    public const string get = "get_free_chips"; // 领取
		    public const string countdown = "get_free_chips_last_time"; //疯狂领取 - 剩余时间
		    public const string rules = "get_free_chips_des"; // 活动规则
            /// <summary>
            /// The three result members map to result1, result2 and result3 in that order.
            /// </summary>
            public const string getxxChips = "get_free_chips_result1"; // 免费领取结果1
            public const string noChanceNextTimeCome = "get_free_chips_result2"; // 免费领取结果2
            public const string noChip = "get_free_chips_result3";  // 免费领取结果3
		    /// <summary>
		    /// activityBegin and activityOver use begins and over suffixes on the same stem.
		    /// </summary>
		    public const string activityBegin = "get_free_chips_begins";  // 活动开始
            public const string activityOver = "get_free_chips_over"; // 活动结束
        }
		#endregion
			
		#region ActivityHandCardKeys
		public class ActivityHandCardKeys
		{
		    /// <summary>
		    /// The hand-prize keys share the hands_prizes stem. The two rules map to rules1 and
		    /// rules2.
		    /// </summary>
		    public const string title = "hands_prizes";
		    public const string rule1 = "hands_prizes_rules1";
		    public const string rule2 = "hands_prizes_rules2";
		    public const string cardTypexxWinXXchip = "hands_prizes_tip";
		    public const string bannerMsg = "hands_prizes_msg";
		}
		#endregion
			
		#region SlotKeys
		/// <summary>
		/// These slot keys start with slot_. The hall slot machine in BigSlotKeys uses separate
		/// hall_slot_machine_ keys, and no key is shared between the two.
		/// </summary>
		public class SlotKeys
		{
		    public const string pot = "slot_pot_title"; // 累积彩池
            public const string potxx = "slot_pot_title2"; // 累积彩池xx
            /// <summary>
            /// bet holds slot_start_type and bet10 holds slot_start. The two differ only by the
            /// _type suffix.
            /// </summary>
            public const string bet = "slot_start_type"; // 玩法 20/50/100
            public const string bet10 = "slot_start";  // 下注10筹码开始
            /// <summary>
            /// The three toast members use slot_toast with no suffix, _sitdown and _noenough_money.
            /// </summary>
            public const string sitMust20_40 = "slot_toast"; // toast 筹码不足 坐下 ok 桌台
            public const string mustSit = "slot_toast_sitdown"; // toast 请先坐下！
            public const string noMoney = "slot_toast_noenough_money"; //筹码不足
            public const string rule = "slot_money_list"; // 中奖列表
            public const string prizeDes = "slot_pot_prize_des"; // 中奖说明
        }
		#endregion
			
		#region EliminationKeys
		public class EliminationKeys
		{
		    /// <summary>
		    /// title and name1 to name6 use the prefix elimination, while the keys from fullBegin
		    /// down use eliminiation. A new key has to copy the exact prefix of its table entry.
		    /// </summary>
		    public const string title = "elimination";//标题
		    public const string name1 = "elimination1";
		    public const string name2 = "elimination2";
		    public const string name3 = "elimination3";
		    public const string name4 = "elimination4";
		    public const string name5 = "elimination5";
		    public const string name6 = "elimination6";
		    /// <summary>
		    /// prize holds elimination_prise, with the spelling written here.
		    /// </summary>
		    public const string prize = "elimination_prise";//奖金
		    public const string buyIn = "elimination_buy_in";//初始筹码
		    public const string totleFee = "elimination_entry_fee";//报名费
		    public const string serverFee = "elimination_service_fee";//服务费
		    public const string rule = "elimination_rule";//比赛规则
		    public const string fullBegin = "eliminiation_start_tip";//报满开赛
		    public const string registerTitle = "eliminiation_sign_title";//报名XXX
		    public const string signup = "eliminiation_sign_btn"; // 报名
		    /// <summary>
		    /// refund, thirdAward and third share the eliminiation_ prefix.
		    /// </summary>
		    public const string refund = "eliminiation_restitution"; // 赔偿
		    public const string thirdAward = "eliminiation_third_award"; //进入前三名可以获得
		    public const string third = "eliminiation_third"; //获得第三名奖励 + 1
		}
		#endregion
			
		#region WeeklyChampionshipKeys
		public class WeeklyChampionshipKeys
		{
		    /// <summary>
		    /// The four countdown members differ only by key suffix: none, 1, 2 and 3. Which one
		    /// applies for a given day count is decided where the keys are used.
		    /// </summary>
		    public const string coundown0Day = "weekly_tournament_left_time"; // 距离本周比赛还剩（时间格式）
		    public const string coundown1Day = "weekly_tournament_left_time1"; // 距离本周比赛还剩1天
		    public const string coundown234Day = "weekly_tournament_left_time2"; // 距离本周比赛还剩2/3/4天
            public const string coundownOtherDay = "weekly_tournament_left_time3"; // 距离本周比赛还剩5/6天
		    public const string rule1 = "weekly_tournament_rules1"; // 参赛门票
		    public const string rule2 = "weekly_tournament_rules2"; // 报名费
            public const string rule3 = "weekly_tournament_rules3"; // 每周三，六 20:30 （东京时间）
		    /// <summary>
		    /// rule4 holds weekly_tournament_rules5 and prize holds rules6. As in ChampionshipKeys,
		    /// no member here uses a rules4 key.
		    /// </summary>
		    public const string rule4 = "weekly_tournament_rules5"; // 新增超时未行动自动弃牌说明
		    public const string prize = "weekly_tournament_rules6"; // 奖励

            /// <summary>
            /// The history statistics use bare keys without a weekly_ prefix, such as victories and
            /// prizes_won.
            /// </summary>
            public const string lastJoin = "last_participation"; // 上轮参赛次数
            public const string lastResult = "last_result"; // 上轮战绩
            public const string playCounts = "tournaments_played"; // 参赛次数
            public const string firstCounts = "victories"; // 获得前三次数
            public const string getPrizeCounts = "prizes_won"; // 累计获奖
            public const string lastRank = "latest_ranking"; // 上轮排名
            public const string newRank = "history_ranking"; // 最佳排名
            public const string ranking = "history_ranking_tag"; // 第

		    /// <summary>
		    /// The second prize tier's keys add 1 to the first tier's. For example,
		    /// weekly_tournament_prize_first becomes weekly_tournament_prize_first1.
		    /// </summary>
		    public const string place_1_500W = "weekly_tournament_prize_first"; // 第1名 500万
            public const string place_2_500W = "weekly_tournament_prize_second"; // 第2名 500万
            public const string place_3_500W = "weekly_tournament_prize_third"; // 第3名 500万
            /// <summary>
            /// The place_4_10 members use forth_to_ten_prize and forth_to_ten_prize1, the only
            /// prize keys here without the weekly_tournament_ prefix.
            /// </summary>
            public const string place_4_10_500W = "forth_to_ten_prize"; // 第4名到第10名 500万
		    public const string place_1_1000W = "weekly_tournament_prize_first1"; // 第1名 1000万
            public const string place_2_1000W = "weekly_tournament_prize_second1"; // 第2名 1000万
            public const string place_3_1000W = "weekly_tournament_prize_third1"; // 第3名 1000万
            public const string place_4_10_1000W = "forth_to_ten_prize1"; // 第4名到第10名 1000万

            /// <summary>
            /// Three day-word forms have their own keys, countdown_day, countdown_days and
            /// countdown_dayss.
            /// </summary>
            public const string countdown_day = "countdown_day"; // day
            public const string countdown_days = "countdown_days"; // days
            public const string countdown_dayss = "countdown_dayss"; // dayss
		}
		#endregion
			
		#region LevelUpKeys
		public class LevelUpKeys
		{
		    /// <summary>
		    /// The singular pair is upgrade_msg11 and upgrade_msg21. The plural pair is
		    /// upgrade_msg12 and upgrade_next_msg22, so the plural next-level key cannot be derived
		    /// from its singular partner by changing a digit.
		    /// </summary>
		    public const string upCoinSingular = "upgrade_msg11"; // 距升级（单数）：距升级还需收集 2 个后勤员
		    public const string nextLeveCoinSingular = "upgrade_msg21"; // 距下一级（单数）：距下一等级还需收集 2 个后勤员
		    
		    public const string upCoinPrural = "upgrade_msg12"; // 距升级（复数）：距升级还需收集 2 个后勤员
		    public const string nextLeveCoinPrural = "upgrade_next_msg22"; // 距下一级（复数）：距下一等级还需收集 2 个后勤员
		    
		    /// <summary>
		    /// The zero-count pair uses the one-digit keys upgrade_msg1 and upgrade_msg2.
		    /// </summary>
		    public const string upCoin0 = "upgrade_msg1"; // 距升级（0 升级）：再赢 1 局免费晋升纲领
		    public const string nextLeveCoin0 = "upgrade_msg2"; // 距下一级（0 升级）：再赢 1 局免费晋升纲领

		    /// <summary>
		    /// Level_UP keeps capital letters, like RoomKeys.winner's key Winner.
		    /// </summary>
		    public const string levelUp = "Level_UP"; // 当等级获得升级时，会区分5种情况

		}
		#endregion
			
		#region TrusteeshipKeys
		public class TrusteeshipKeys
		{
		    /// <summary>
		    /// The three keys have unrelated stems: timeout_trust, timeout_leave_game and
		    /// back_game.
		    /// </summary>
		    public const string trustTip = "timeout_trust"; //托管说明
		    public const string trustLeaveGame = "timeout_leave_game"; // 您有三手牌没行动，将离开牌桌
		    public const string back = "back_game"; // 返回牌局
		}
		#endregion
			
		#region AllHappyKeys
		public class AllHappyKeys
		{
		    /// <summary>
		    /// Most keys use djl_. buyFail uses all_happy_ and ruleTitle uses jackpot_, so this
		    /// screen draws on three families.
		    /// </summary>
		    public const string hand = "djl_hands"; // 累积手数12345
		    public const string prizes = "djl_count"; // 本月已领取123
		    public const string prize = "djl_prize"; // 已领取
		    /// <summary>
		    /// buy holds djl_buy_all. This is not RoomKeys.allIn's status_allin key.
		    /// </summary>
		    public const string buy = "djl_buy_all"; // 全下
		    public const string rules = "djl_rules_idetails"; // 定金规则
		    public const string buyFail = "all_happy_failed"; // 失败
            public const string ranking = "djl_ranking"; // 您本月排名第xx
		    public const string ruleTitle = "jackpot_rule_title"; //标题
		}
		#endregion
			
		#region FortumoKeys
		public class FortumoKeys
		{
		    /// <summary>
		    /// The payment-option label and two waiting notices have separate keys, a title_msg one
		    /// and a toast_msg one.
		    /// </summary>
		    public const string fortumo = "pay_by_fortumo"; // 运营商付款
		    public const string fortumoTip1 = "fortumo_title_msg"; // 为了保障您的充值款项到帐，请至少等待10分钟。
            public const string fortumoTip2 = "fortumo_toast_msg"; // 充值过程中，请勿关闭游戏。
		}
		#endregion
			
		#region AdjustKeys
		//Adjust 统计
		public class AdjustKeys
		{
            /// <summary>
            /// Although the names speak of tokens, each member holds only a key string. No token
            /// value is stored in this file.
            /// </summary>
            public const string adjustToken = "adjust_app_token";
            public const string adjustTokenLogin = "adjust_track_login";
            public const string adjustTokenRechange = "adjust_track_revenue";
            public const string adjustTokenPlay10 = "adjust_track_play";
		}
		#endregion
			
		#region ReportKeys
		public class ReportKeys
		{
		    /// <summary>
		    /// The report keys share the report_ prefix except block_chat and send_report.
		    /// sendChips holds a table_otherplayerinfo_ key.
		    /// </summary>
		    public const string title = "report_titile"; // 举报
            public const string content = "report_content"; // 对该玩家说：
            public const string success = "report_success"; // 举报成功
		    public const string fail = "report_fail"; // 放弃举报
		    public const string block_chat = "block_chat"; // 屏蔽聊天
            public const string report_already = "report_already"; // 您已经被举报过了，请勿重复举报
            public const string report_send = "send_report"; // 举报发送
            /// <summary>
            /// ReportKeys.sendChips and SystemMessageKeys.sendChips are different keys. Use the one
            /// tied to the screen in question.
            /// </summary>
            public const string sendChips = "table_otherplayerinfo_givechips";
		}
		#endregion
		
		#region BannerKeys
		public class BannerKeys
		{
			/// <summary>
			/// Each broadcast has a championship form and a weekly form. The weekly key adds 1 to
			/// the championship key, for example broadcast_championship_start becomes start1 and
			/// start_enter2 becomes start_enter21.
			/// </summary>
			public const string xxComptitionWillStart = "broadcast_championship_start";//xxx锦标赛将要开始了，请大家准备入场
			public const string xxWeeklyWillStart = "broadcast_championship_start1";
			public const string xxWinXXComptitionGetXXChips = "broadcast_championship_winner";//恭喜xxx锦标赛冠-军xxx获取了xx筹码！
			public const string xxGetXXChipsFromSlot = "broadcast_slot"; //恭喜玩家xxx在百人老虎机中，赢取了xx筹码！
			public const string youGetXXChipsFromSlot = "broadcast_slot_my"; //恭喜，你在百人老虎机中，赢取了xx筹码！
			public const string xxGetXXChipsFromAllHappy = "broadcast_jackpot_others"; //恭喜xxx获得了定金奖励，拿走了xxx手牌的定金！
			public const string youGetXXChipsWithXXCardTypeFromAllHappy = "broadcast_jackpot_my"; //恭喜，你凭借定金奖励xxx牌型获得xx筹码
			/// <summary>
			/// The suffixes 1, 234 and 5 in these member names do not appear in the keys. The keys
			/// run enter1, enter2 and enter3, and the weekly ones below run enter11, enter21 and
			/// enter31.
			/// </summary>
			public const string xxComptitionxxMinuterStartTouchEnter1 = "broadcast_championship_start_enter1"; //xx锦标赛将于xx分钟后开始，请尽快回到活动界面点击报名
		    public const string xxComptitionxxMinuterStartTouchEnter234 = "broadcast_championship_start_enter2"; // xx锦标赛将于xx分钟后开始，请尽快回到活动界面点击进入
		    public const string xxComptitionxxMinuterStartTouchEnter5 = "broadcast_championship_start_enter3"; //xx锦标赛将于20分钟后开始，您即将获得xx赠送的门票，请尽快回到活动界面进入

            public const string xxWeeklyxxMinuterStartTouchEnter1 = "broadcast_championship_start_enter11"; //xx周赛将于xx分钟后开始，请尽快回到活动界面点击报名
		    public const string xxWeeklyxxMinuterStartTouchEnter234 = "broadcast_championship_start_enter21"; // xx周赛将于xx分钟后开始，请尽快回到活动界面点击进入
		    public const string xxWeeklyxxMinuterStartTouchEnter5 = "broadcast_championship_start_enter31"; //xx周赛将于20分钟后开始，您即将获得xx赠送的门票，请尽快回到活动界面进入
		}
		#endregion
			
		#region FBFansKeys
	    public class FBFansKeys
	    {
            /// <summary>
            /// fbFansId holds the key fb_fans_page_id, not a page identifier. The four notices map
            /// in order onto fans_tips1 to fans_tips4.
            /// </summary>
            public const string fbFansId = "fb_fans_page_id"; // FB粉丝id
            public const string fbFansGetChipsTip = "fans_get_chips"; // 领取fb粉丝奖励提示
            public const string noStart = "fans_tips1"; // "活动即将开始，请您耐心等待。";
            public const string over = "fans_tips2";// "活动已经结束，请您下次再来参加。";
            public const string haveReceived = "fans_tips3";// "您已经领取了首次登录奖励，赶快去玩游戏吧。";
            public const string noPrize = "fans_tips4";// 还不是粉丝，无法领取奖励
	    }
		#endregion
			
		#region BankruptKeys
		public class BankruptKeys
		{
		    /// <summary>
		    /// The four keys share the bankrupt_gethelp_ stem.
		    /// </summary>
		    public const string bankrupt = "bankrupt_gethelp_money"; // 破产救济金
		    public const string bankruptxxChips = "bankrupt_gethelp_send_chips"; // 21万筹码已到账
		    public const string noChance = "bankrupt_gethelp_no_chance"; // 您今日次数已用完
		    public const string tip = "bankrupt_gethelp_fance"; // 告诫
		}
		#endregion
			
		#region BankKeys
		public class BankKeys
		{
            /// <summary>
            /// Sixteen members here hold the same keys as SafeBoxKeys under other names. For
            /// example, getOut and getChips both map to bank_get, so an entry edit shows in both
            /// screens.
            /// </summary>
            public const string title = "bank_box"; // 保险箱
            public const string login = "bank_login"; // 登陆
            public const string inputPassword = "bank_password"; // 请您输入保险箱密码
            public const string passwordError = "bank_password_error"; // 密码不正确
            public const string rule = "bank_help_tips"; // 保险箱规则
            public const string getSave = "bank_save"; // 请选择取出或存入
            public const string inBoxChips = "bank_chips"; // 存入筹码1234
            /// <summary>
            /// outBoxChips holds bank_check, the same key as SafeBoxKeys.carryChips.
            /// </summary>
            public const string outBoxChips = "bank_check"; // 取出筹码1234
            public const string amount = "bank_amount"; // 数额
            public const string tip = "bank_tips"; // 请输入数额
            public const string getOut = "bank_get"; // 取出
            public const string saveIn = "bank_deposit";  // 存入
            /// <summary>
            /// savexxChips and getxxChips hold the same keys as SafeBoxKeys.saveChipsSuccessful and
            /// getChipsSuccessful.
            /// </summary>
            public const string savexxChips = "bank_deposit_success"; // 您的12万筹码已存入保险箱
            public const string getxxChips = "bank_get_success"; // 12345万已转入您的筹码柜
            public const string getTooMuch = "bank_get_tips"; // 取出的金额不能大于保险箱内的金额
            public const string saveTooMuch = "bank_deposit_tips"; // 输入的金额大于拥有的金额，请重新输入
		        
		}
		#endregion

        #region BigSlotKeys
        public class BigSlotKeys
        {
            /// <summary>
            /// Every key uses hall_slot_machine_ except bigslot_wildTitle, which uses a
            /// big_slot_ranking_activity_ key, and the two setting members at the end, which use
            /// bigslot_ keys.
            /// </summary>
            public const string bigslot_bar = "hall_slot_machine_bar"; // 元素-道具
            public const string bigslot_scatter = "hall_slot_machine_scatter"; // 元素--分散
            public const string bigslot_wild = "hall_slot_machine_wild"; // 元素--野
            public const string bigslot_maxLine = "hall_slot_machine_max_line"; // 最大线
            public const string bigslot_lines = "hall_slot_machine_lines"; // 线条
            public const string bigslot_bet = "hall_slot_machine_bet"; // 下注
            public const string bigslot_totalBet = "hall_slot_machine_total_bet"; // 总下注
            public const string bigslot_win = "hall_slot_machine_win"; // 赢钱
            public const string bigslot_auto10 = "hall_slot_machine_auto10"; // 自动10次
            public const string bigslot_spin = "hall_slot_machine_spin"; // 转动
            public const string bigslot_stop = "hall_slot_machine_stop"; // 停止
            public const string bigslot_payTable = "hall_slot_machine_paytable"; // 支付表
            /// <summary>
            /// The four free-spin texts differ only by the suffixes 01 to 04.
            /// </summary>
            public const string bigslot_freeSpins01 = "hall_slot_machine_free_spins01"; // 将获得随机免费
            public const string bigslot_freeSpins02 = "hall_slot_machine_free_spins02"; // 将获得 随机免费x2并且旋转
            public const string bigslot_freeSpins03 = "hall_slot_machine_free_spins03"; // 将获得 万能随机免费x3旋转
            public const string bigslot_freeSpins04 = "hall_slot_machine_free_spins04"; // 将获得 百搭免费x3 旋转
            public const string bigslot_wildDesc = "hall_slot_machine_wild_desc"; // 万能说明
            public const string bigslot_wildTitle = "big_slot_ranking_activity_wild_title"; // 万能标题
            public const string bigslot_scatterDesc = "hall_slot_machine_scatter_desc"; // 说明分散
            public const string bigslot_rule = "hall_slot_machine_rules_title"; // 规则
            public const string bigslot_ruleDesc = "hall_slot_machine_rule_desc"; // 律说明
            /// <summary>
            /// bigslot_ruleDesc01 and 02 use line_rule keys, separate from bigslot_ruleDesc's
            /// rule_desc key.
            /// </summary>
            public const string bigslot_ruleDesc01 = "hall_slot_machine_line_rule01"; // 线规则01
            public const string bigslot_ruleDesc02 = "hall_slot_machine_line_rule02"; // 规则线02
            public const string bigslot_bigWin = "hall_slot_machine_big_win"; // 大赢
            public const string bigslot_megaWin = "hall_slot_machine_mega_win"; // 巨赢
            /// <summary>
            /// The two win-chip texts differ only by the suffixes 01 and 02.
            /// </summary>
            public const string bigslot_winChip01 = "hall_slot_machine_win_chip01"; // 恭喜您 xxxxx chip 您赢得数量的筹码。
            public const string bigslot_winChip02 = "hall_slot_machine_win_chip02"; // XXXXX includes XXXX chips 赢得的筹码
            public const string bigslot_classicSlot = "hall_slot_machine_classic_slot"; // 经典电子游戏投币机
            public const string bigslot_loading = "hall_slot_machine_loading"; // 加载博彩机
            public const string bigslot_chip = "hall_slot_machine_chip"; // 筹码
            public const string bigslot_music = "hall_slot_machine_music"; // 背景音乐
            public const string bigslot_sfx = "hall_slot_machine_sfx"; // 音效
            public const string bigslot_tips = "hall_slot_machine_tips"; // 请期待以后获取百家乐份额。
            public const string bigslot_weekRank = "hall_slot_machine_week_rank"; // 本周前五位玩家将有机会获得高额奖励。
            public const string bigslot_prize = "hall_slot_machine_prize"; // XXXXX在 212 期滚动赢得了 3000000 芯片！
            public const string bigslot_tips02 = "hall_slot_machine_tips02"; // XXXXX 在全国排名第一 第 212 期！
            public const string bigslot_Congrats = "hall_slot_machine_Congrats"; // 恭喜您
            public const string bigslot_unWin = "hall_slot_machine_unWin"; // 抱歉，本期没有获奖者。请尽快回到活动界面点赞。转椅

            /// <summary>
            /// The two setting keys use the bigslot_ prefix, separate from bigslot_music and
            /// bigslot_sfx above. The settings toggles and the in-machine labels are distinct
            /// entries.
            /// </summary>
            public const string bigslog_bgmusic_setting = "bigslot_bg_music";
            public const string bigslot_sfxmusic_setting = "bigslot_sfx_music";
        }
        #endregion

		#region RoomAddFriendKeys
		/// <summary>
		/// All three values exist elsewhere: the first two in FriendKeys and OK in SafeBoxKeys.
		/// This class gives the room dialog its own names for shared entries.
		/// </summary>
		public class RoomAddFriendKeys
		{
		    public const string addFriendSure = "addfriend_someone_request"; //对某人请求添加好友
		    public const string addFriendResult = "addfriend_success"; //好友添加成功
		    public const string addFriendResultOK = "OK"; //OK
		}
		#endregion
			
		#region ActivityKeys
		public class ActivityKeys
		{
		    /// <summary>
		    /// havnt_activity shares the havnt_ stem with InviteKeys' havnt_onlinefriend.
		    /// </summary>
		    public const string havntActivity = "havnt_activity";
		}
		#endregion
			
		#region FirstRechargeKeys
		public class FirstRechargeKeys
		{
            /// <summary>
            /// Rules, titles and awards all share the first_recharge_ stem. rule1 to rule3 map to
            /// matching suffixes.
            /// </summary>
            public const string extraAwardTxt = "first_recharge_extra"; // 首冲额外赠送
            public const string recharge = "first_recharge_btn"; // 充值
            public const string rechargeDes = "first_recharge_des"; // 规则描述
            public const string ruleBtnTxt = "first_recharge_rule_btn"; // 活动规则
            public const string ruleTitle = "first_recharge_rule_title"; //活动标题
            public const string rule1 = "first_recharge_rule1"; // 规则1
            public const string rule2 = "first_recharge_rule2"; // 规则2

		    public const string rule3 = "first_recharge_rule3"; // 规则3
		    /// <summary>
		    /// awardTitle uses _successful and award uses _award.
		    /// </summary>
		    public const string awardTitle = "first_recharge_successful";
		    public const string award = "first_recharge_award";

            /// <summary>
            /// The chips and coins extras are two keys that differ only by their last word.
            /// </summary>
            public const string awardChips = "first_recharge_extra_chips"; // 赠送游戏币
            public const string awardCoins = "first_recharge_extra_coins"; // 赠送宝石
		}
		#endregion
			
		#region RechargePromotionKeys
		// 充值大转盘 -> RechargePromotionController
		public class RechargePromotionKeys
		{
            /// <summary>
            /// title and rule equal ActivityRechangeKeys.title and lotteryRule. recharge holds a
            /// key of its own.
            /// </summary>
            public const string title = "recharging_promotion"; // 充值大转盘
            public const string recharge = "recharging_promotion_get_chips";// 充值
            public const string rule = "recharging_promotion_des";
		}
		#endregion
			
		#region OnlineReward
		// 在线奖励
		public class OnlineReward
		{
            /// <summary>
            /// online_reward differs from RoomKeys.onlineAward's online_award. The message title
            /// and the table button are separate entries.
            /// </summary>
            public const string onlineReward = "online_reward"; // 在线奖励系统消息标题
            public const string onlineRewardBtnTitle = "online_reward_btn_title"; // 在线奖励按钮标题
		}
		#endregion

		#region Dealer
		public class Dealer
		{
			/// <summary>
			/// dealer_sure is the only dealer key in this file.
			/// </summary>
			public const string dealerTipAlert = "dealer_sure"; // 庄家说明弹框
		}
		#endregion

		#region SendChips
		public class SendChips
		{
		    /// <summary>
		    /// The limit and error keys come from three prefixes: give_chips_, givemoney_ and
		    /// send_chips_. SystemMessageKeys.sendChips and ReportKeys.sendChips hold the keys for
		    /// the give action itself.
		    /// </summary>
		    public const string sendErrorAlert = "give_chips_error"; // 你的筹码不足，无法送出必须保留10万筹码
		    public const string yourFriendLimited = "givemoney_err_player_cannot_accept"; // 对方已到赠送上限无法接受
		    public const string yourLimited = "give_chips_limit_sender"; // 对方赠送次数已达上限
		    public const string send_chips_championship = "send_chips_championship"; // 请在比赛时间相吻合的桌台进行赠送
		}
		#endregion
			
			
		#endregion
}
