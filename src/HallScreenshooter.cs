/*
 * Steps through fixed sets of messages, popups and effects so that each call of a ShowTip method
 * shows the next item, filled with fixed sample values. Each ShowTip method has its own int
 * counter. A switch on that counter picks a case, advances the counter, then does its work. When
 * the counter passes the last case, the default branch sets it back to zero and shows nothing, so
 * each cycle has one blank call. Most cases pair a ShowBanner call that gets the English text with
 * one that gets the raw key and its arguments; others put sample data into a manager singleton and
 * then ask it to show its view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from Screenshooter, from which ShowBanner is inherited. The only state the shown members
/// keep is the time span below and one counter per ShowTip method. The ShowTip methods never read
/// each other's counters, so they can be called in any order and interleaved freely.
/// </summary>
public class HallScreenshooter : Screenshooter
{
	/// <summary>
	/// Set once per instance from the moment the field initializer runs: UtcNow minus midnight of
	/// 1970-01-01. Subtracting DateTime values ignores their Kind, so the result is the plain tick
	/// difference between the two. It is not refreshed later.
	/// </summary>
	TimeSpan ts = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));

	/// <summary>
	/// Index of the case ShowTip1 will run next. It ranges from 0 to 13, and 13 lands in the
	/// default branch.
	/// </summary>
	int index_1 = 0;
	/// <summary>
	/// Cases run from 0 to 12, so one full cycle takes fourteen calls. Example: the first call runs
	/// case 0 and leaves index_1 at 1; the thirteenth runs case 12 and leaves 13; the fourteenth
	/// finds 13, goes to the default branch, resets to 0 and shows nothing; the fifteenth starts
	/// over at case 0.
	/// </summary>
	public void ShowTip1()
	{
		// The switch reads the value from before this call's increment, so the value a case tests
		// is the one the previous call left.
		switch (index_1)
        {
            case 0:
				// Each case advances the counter before doing any work. If a later call in the
				// case throws, the next call still moves on to the following case instead of
				// repeating this one.
				index_1++;
				// The first argument is the text EnglishStringKey resolves for the key. The other
				// five arguments are empty because that text is already complete.
				ShowBanner(LocalizeString.EnglishStringKey("cut_connect_msg"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // Besides the banner, this opens a confirm box with one OK button. It uses the
                // LocalizeStringKey text for the same key and
                // PopupType.PlayerOpenSessionAtOtherDeviceBox. The callback body is empty, so this
                // code does nothing more when the button is pressed.
                Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("cut_connect_msg"), string.Empty, false, PopupType.PlayerOpenSessionAtOtherDeviceBox, delegate (string tag, ButtonIndex index) { });
				break;
			case 1:
				index_1++;
				// This case makes the two-call pattern most cases use: first the English text,
				// then the bare key.
				ShowBanner(LocalizeString.EnglishStringKey("version_update_msg"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// The verbatim @ prefix changes nothing here, because the literal has no
				// backslashes or quotes. The key is passed as is, and the remaining arguments
				// carry any values the key's template needs.
				ShowBanner(@"version_update_msg", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 2:
				index_1++;
				ShowBanner(LocalizeString.EnglishStringKey("network_setting"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// Same shape as case 0, with the network_setting key and
				// PopupType.NetworkErrorBox. The box's callback also does nothing.
				Singleton<BoxMangager>.Instance.CreateConfirmBoxOneOkButton(LocalizeString.LocalizeStringKey("network_setting"), string.Empty, false, PopupType.NetworkErrorBox, delegate (string tag, ButtonIndex index) { });
				break;
			case 3:
				index_1++;
				// string.Format puts 3 into the template's {0} placeholder. A template that used
				// {1} or higher would throw FormatException, because only one argument is given.
				ShowBanner(string.Format(LocalizeString.EnglishStringKey("maintain_info"),3), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// The second call passes the key and the same value as the string "3". This keeps
				// the raw-key form in step with the number formatted on the line above.
				ShowBanner(@"maintain_info", @"3", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			// Case 4 only advances the counter, so this call shows nothing and the next call goes
			// on to case 5.
			case 4:
				index_1++;
				break;
			case 5:
				index_1++;
				// Cases 5 to 9 repeat one pattern: unformatted English text first, then the key
				// with "3" as its second argument.
				ShowBanner(LocalizeString.EnglishStringKey("fans_tips1"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"fans_tips1", @"3", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 6:
				index_1++;
				ShowBanner(LocalizeString.EnglishStringKey("fans_tips2"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"fans_tips2", @"3", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 7:
				index_1++;
				ShowBanner(LocalizeString.EnglishStringKey("fans_tips3"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"fans_tips3", @"3", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 8:
				index_1++;
				ShowBanner(LocalizeString.EnglishStringKey("fans_tips4"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"fans_tips4", @"3", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 9:
				index_1++;
				ShowBanner(LocalizeString.EnglishStringKey("bankrupt_gethelp_fance"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"bankrupt_gethelp_fance", @"3", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 10:
				index_1++;
                // The literal "XX" stands in for a name. It is passed both through string.Format
                // and as the second ShowBanner argument.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("addfriend_someone_request"),"XX"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"addfriend_someone_request", @"XX", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 11:
				index_1++;
                // Case 11 formats with a lowercase "xx".
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("addfriend_success"), "xx"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// Instead of a second ShowBanner call, case 11 formats the LocalizeStringKey
				// template with the same "xx" and hands the finished text directly to
				// BannerManager.ShowNormalBannerText.
				Singleton<BannerManager>.Instance.ShowNormalBannerText(string.Format(LocalizeString.LocalizeStringKey("addfriend_success"), "xx"));
				break;
			case 12:
				index_1++;
                ShowBanner(LocalizeString.EnglishStringKey("addfriend_request_already_send"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// The last case of ShowTip1. After it, index_1 is 13, which only the default
				// branch matches.
				ShowBanner(@"addfriend_request_already_send", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				
				break;

			// Reached only when the counter is past the last case, which happens every fourteenth
			// call here. It also catches a negative value, although nothing shown writes one.
			default:
				index_1 = 0;
				break;
        }
	}

	/// <summary>
	/// Counter for ShowTip2. Its valid cases are 0 to 11, and 12 lands in the default branch.
	/// </summary>
	int index_2 = 0;
	/// <summary>
	/// Twelve cases, so a full cycle of ShowTip2 is thirteen calls, the last of which only resets
	/// index_2.
	/// </summary>
	public void ShowTip2()
	{
		switch (index_2)
        {

			case 0:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("personinfo_facebook"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// This key gets "XX" as its second argument. The English call above passes the
				// text unformatted.
				ShowBanner(@"personinfo_facebook", "XX", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 1:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("personinfo_tourist"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"personinfo_tourist", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 2:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("sitdown_seat_has_person"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"sitdown_seat_has_person", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
			case 3:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("status_wait_next"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"status_wait_next", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 4:
				index_2++;
                ShowBanner(LocalizeString.EnglishStringKey("has_not_expressions"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"has_not_expressions", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
			case 5:
				index_2++;
                // ValueToStringAddCommaMoney(1000, true) is computed separately for each of the
                // two calls. Because the inputs are the same, the English and raw-key forms get
                // the same formatted amount.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("online_reward"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"online_reward", NumberFormatter.ValueToStringAddCommaMoney(1000, true), string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 6:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("all_happy_failed"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"all_happy_failed", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 7:
				index_2++;
                // Case 7 shows no banner. It only calls the static LoginAwardManager.Test, and
                // whatever appears comes from that method.
                LoginAwardManager.Test();
				break;
			case 8:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("sitdown_can_use_expression"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"sitdown_can_use_expression", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 9:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("friend_req_all"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"friend_req_all", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 10:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("buy_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"buy_success", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 11:
				index_2++;
				ShowBanner(LocalizeString.EnglishStringKey("sitdown_can_use_interaction_exp"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"sitdown_can_use_interaction_exp", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			default:
				index_2 = 0;
				break;
		}
	}

	/// <summary>
	/// Counter for ShowTip3. Its valid cases are 0 to 11, and 12 resets it.
	/// </summary>
	int index_3 = 0;
	/// <summary>
	/// Twelve cases, so thirteen calls per cycle. Several cases pair the English text with a direct
	/// call into a manager singleton instead of a second ShowBanner call.
	/// </summary>
	public void ShowTip3()
	{
		switch (index_3)
		{
			case 0:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("Level_UP"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// Case 0 shows the Level_UP English text and then calls LevelManager.Test on the
				// singleton. No raw-key banner is sent.
				Singleton<LevelManager>.Instance.Test();
				break;
			case 1:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("chat_disabled_word"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The bool that IsBannedChat returns is discarded, so only what the call itself
                // does counts. Cases 2 and 3 make the same call with 3 and 7.
                Singleton<BannedChatManager>.Instance.IsBannedChat(1);
				break;
			case 2:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("chat_disabled_emoj"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Singleton<BannedChatManager>.Instance.IsBannedChat(3);
				break;
			case 3:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("chat_disabled_interation"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Singleton<BannedChatManager>.Instance.IsBannedChat(7);
				break;
			case 4:
				index_3++;
                // The template gets two arguments, "xx" and the int 2. The next line passes the
                // same values as the strings "xx" and "2".
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("user_upgrade"), "xx", 2), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"user_upgrade", "xx", @"2", string.Empty, string.Empty, string.Empty);
				break;
			case 5:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("championship_boroadcast_enter_room_wait_enter"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"championship_boroadcast_enter_room_wait_enter", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            
				break;
			case 6:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("gift_not_enough_chips"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"gift_not_enough_chips", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 7:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("championship_no_enough_money_title"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"championship_no_enough_money_title", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 8:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("money_less_chips_than_buy"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"money_less_chips_than_buy", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 9:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("money_less_coins_than_buy"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"money_less_coins_than_buy", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 10:
				index_3++;
				ShowBanner(LocalizeString.EnglishStringKey("slot_toast_noenough_money"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"slot_toast_noenough_money", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 11:
				index_3++;
				// This single ShowBanner call passes the English text together with "XX" and "1"
				// as extra arguments. NormalTipMessage then shows the LocalizeStringKey text for
				// the same key.
				ShowBanner(LocalizeString.EnglishStringKey("shop_gold_noenough"), @"XX", "1", string.Empty, string.Empty, string.Empty);
                NormalTipMessage.ShowNormalTipMessage(LocalizeString.LocalizeStringKey("shop_gold_noenough"));
				break;

			default:
				index_3 = 0;
				break;
		}
	}

	/// <summary>
	/// Counter for ShowTip4. Its cases are 0 to 8, and 9 resets it.
	/// </summary>
	int index_4 = 0;
	/// <summary>
	/// Nine cases, so ten calls per cycle. The arguments given to the raw-key banner change from
	/// case to case, between "XX", "xx", "1000" and "1".
	/// </summary>
	public void ShowTip4()
	{
		switch (index_4)
		{
			case 0:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("recharage_loading_msg"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"recharage_loading_msg", "XX", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 1:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("report_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"report_success", @"1000", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 2:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("report_fail"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"report_fail", "xx", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			case 3:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("report_already"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"report_already", "XX", "1", string.Empty, string.Empty, string.Empty);
				break;
			case 4:
				index_4++;
                // Two formatted amounts fill the English template, in {0} and {1} order. Both are
                // from 1000, so they are the same string.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("give_chips_error"), NumberFormatter.ValueToStringAddCommaMoney(1000, true), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The LocalizeStringKey template is formatted with the same two amounts, so the
                // English banner and the BannerManager text carry matching figures.
                string message = LocalizeString.LocalizeStringKey("give_chips_error");
                string str = string.Format(message, NumberFormatter.ValueToStringAddCommaMoney(1000, true), NumberFormatter.ValueToStringAddCommaMoney(1000, true));
                Singleton<BannerManager>.Instance.ShowNormalBannerText(str);
				break;
			case 5:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("send_chips_championship"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"send_chips_championship", @"XX", "1", string.Empty, string.Empty, string.Empty);
				break;
			 case 6:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("give_chips_limit_sender"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The localized text goes to BannerManager unformatted, because this key gets no
                // arguments here.
                Singleton<BannerManager>.Instance.ShowNormalBannerText(LocalizeString.LocalizeStringKey("give_chips_limit_sender"));
				break;
			 case 7:
				index_4++;
				ShowBanner(LocalizeString.EnglishStringKey("givemoney_err_player_cannot_accept"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"givemoney_err_player_cannot_accept", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				
				break;
			 case 8:
				index_4++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("fb_first_login_award"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// The login result's fb_login_award field is written before ShowFbLoginAward(null)
				// runs. The field keeps "1000" afterwards, because nothing here restores the
				// earlier value.
				MonoBehaviorSingleton<LoginManager>.Instance.loginResult.fb_login_award = "1000";
				Singleton<PushManager>.Instance.ShowFbLoginAward(null);
				break;
			 
			default:
				index_4 = 0;
				break;
        }
	}

    /// <summary>
    /// Counter for ShowTip5. Its cases are 0 to 11, and 12 resets it.
    /// </summary>
    int index_5 = 0;
	/// <summary>
	/// Twelve cases, so thirteen calls per cycle. The early cases change fields on shared
	/// singletons before adding popups, and those changes stay after the popups close.
	/// </summary>
	public void ShowTip5()
	{
		switch (index_5)
		{
			case 0:
				index_5++;
				// userType is set to 0 before the popup info is created. Case 1 does the same with
				// 1. In both cases the value stays on the Player singleton after the popup.
				Singleton<Player>.Instance.playerInfo.userType = 0;
                // ChangePhotoFbPopupInfo is built with null for its only argument, then handed to
                // PopupsManager.Add.
                ChangePhotoFbPopupInfo info = new ChangePhotoFbPopupInfo(null);
                Singleton<PopupsManager>.Instance.Add(info);
				break;
			case 1:
				index_5++;
				Singleton<Player>.Instance.playerInfo.userType = 1;
                ChangePhotoFbPopupInfo info1 = new ChangePhotoFbPopupInfo(null);
                Singleton<PopupsManager>.Instance.Add(info1);
                break;
			case 2:
				// Case 2 only advances the counter and shows nothing.
				index_5++;


				break;
			case 3:
				index_5++;
				// Both name-change fields are set before the popup info is built. This case uses
				// type 2 with isChangeName false; case 4 uses type 1 with true. Whichever ran last
				// stays in PersonInfoChangeManager.
				Singleton<PersonInfoChangeManager>.Instance.NameChangeType = 2;
				Singleton<PersonInfoChangeManager>.Instance.isChangeName = false;
                // All three constructor arguments are null.
                SureChangeNamePopupInfo info2 = new SureChangeNamePopupInfo(null, null, null);
                Singleton<PopupsManager>.Instance.Add(info2);
				break;
			case 4:
				index_5++;

				Singleton<PersonInfoChangeManager>.Instance.NameChangeType = 1;
				Singleton<PersonInfoChangeManager>.Instance.isChangeName = true;
                SureChangeNamePopupInfo info3 = new SureChangeNamePopupInfo(null, null, null);
                Singleton<PopupsManager>.Instance.Add(info3);

				break;
			case 5:
				index_5++;

                // A plain PopupInfo carries only its type. isQueue is set to false before Add is
                // called.
                PopupInfo info4 = new PopupInfo();
                info4.isQueue = false;
                info4.type = PopupType.CantChangeNickNameTip;
                Singleton<PopupsManager>.Instance.Add(info4);

				break;
			 case 6:
				index_5++;
				// FacebookName is overwritten with "xx" on the Player singleton and stays that
				// way. Then a SelectNameTipPopupInfo built from two nulls is added.
				Singleton<Player>.Instance.FacebookName = "xx";
                SelectNameTipPopupInfo info5 = new SelectNameTipPopupInfo(null,null);
                Singleton<PopupsManager>.Instance.Add(info5);
				
				break;
			 case 7:
				index_5++;
				ShowBanner(LocalizeString.EnglishStringKey("bankrupt_gethelp_no_chance"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// BankuptManager.Test receives 0 here and 1000 in case 8, each shown after a
				// different English banner.
				BankuptManager.Test(0);
				break;
			 case 8:
				index_5++;
                ShowBanner(LocalizeString.EnglishStringKey("bankrupt_gethelp_money"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				BankuptManager.Test(1000);
				break;
			 case 9:
				index_5++;
				ShowBanner(LocalizeString.EnglishStringKey("buy_chip_error"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"buy_chip_error", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 10:
				index_5++;
				ShowBanner(LocalizeString.EnglishStringKey("shop_toast_buy_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"shop_toast_buy_success", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 11:
				index_5++;
				ShowBanner(LocalizeString.EnglishStringKey("buy_prop_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"buy_prop_success", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;

			default:
				index_5 = 0;
				break;
        }
	}

	/// <summary>
	/// Counter for ShowTip6. Its cases are 0 to 11, and 12 resets it.
	/// </summary>
	int index_6 = 0;
	/// <summary>
	/// Twelve cases in four groups: cases 0 to 3 call ShowCompetitionWillBegin, 4 to 7 call
	/// ShowWinCompetitionPrize, and 8 to 11 call ShowCompetitionCountdown. Each group starts from
	/// an English banner built from a matching template.
	/// </summary>
	public void ShowTip6()
	{
		switch (index_6)
		{
			

			case 0:
				index_6++;
                // The English template is filled with the English text of another key, so the
                // inner EnglishStringKey call runs first and its result becomes argument {0}.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start1"),LocalizeString.EnglishStringKey("championship_btn_list2")), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// Case 0 uses the broadcast_championship_start1 template with kWeekly10M. Cases 1
				// to 3 use broadcast_championship_start with kDaily500K, KDaily1M and KDaily2M.
				Singleton<BannerManager>.Instance.ShowCompetitionWillBegin(Config.ChampionshipType.kWeekly10M);
				break;
			case 1:
				index_6++;
				ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start"), LocalizeString.EnglishStringKey("championship_name_50w")), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				Singleton<BannerManager>.Instance.ShowCompetitionWillBegin(Config.ChampionshipType.kDaily500K);
				break;
			case 2:
				index_6++;
				ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start"), LocalizeString.EnglishStringKey("championship_name_100w")), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				Singleton<BannerManager>.Instance.ShowCompetitionWillBegin(Config.ChampionshipType.KDaily1M);
				break;
			case 3:
				index_6++;
				ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start"), LocalizeString.EnglishStringKey("championship_name_200w")), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				Singleton<BannerManager>.Instance.ShowCompetitionWillBegin(Config.ChampionshipType.KDaily2M);
				break;
			case 4:
				index_6++;
                // The winner template gets three arguments in order: the name "xx", the English
                // competition name, and the formatted amount.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_winner"), "xx", LocalizeString.EnglishStringKey("championship_btn_list2"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

                // A fresh CompetitionResultBroadcastInfo is filled with "xx", 1000 and
                // competitionType 11. Cases 5, 6 and 7 use types 0, 1 and 2, next to the 50w, 100w
                // and 200w name keys.
                Model.CompetitionResultBroadcastInfo info = new Model.CompetitionResultBroadcastInfo();
                info.nickName = "xx";
                info.bonus = 1000;
                info.competitionType = 11;
				// The filled object goes to BannerManager. Each case builds its own instance, so
				// no two calls share one object.
				Singleton<BannerManager>.Instance.ShowWinCompetitionPrize(info);

				break;
			case 5:
				index_6++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_winner"), "xx", LocalizeString.EnglishStringKey("championship_name_50w"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.CompetitionResultBroadcastInfo info1 = new Model.CompetitionResultBroadcastInfo();
                info1.nickName = "xx";
                info1.bonus = 1000;
                info1.competitionType = 0;
                Singleton<BannerManager>.Instance.ShowWinCompetitionPrize(info1);
            
				break;
			case 6:
				index_6++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_winner"), "xx", LocalizeString.EnglishStringKey("championship_name_100w"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.CompetitionResultBroadcastInfo info2 = new Model.CompetitionResultBroadcastInfo();
                info2.nickName = "xx";
                info2.bonus = 1000;
                info2.competitionType = 1;
                Singleton<BannerManager>.Instance.ShowWinCompetitionPrize(info2);
				break;
			 case 7:
				index_6++;
				ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_winner"), "xx", LocalizeString.EnglishStringKey("championship_name_200w"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.CompetitionResultBroadcastInfo info3 = new Model.CompetitionResultBroadcastInfo();
                info3.nickName = "xx";
                info3.bonus = 1000;
                info3.competitionType = 2;
                Singleton<BannerManager>.Instance.ShowWinCompetitionPrize(info3);
				break;
			 case 8:
				index_6++;
                // The last template argument, "1", matches left_minute on the object built below.
                // Cases 9 and 10 pair field_type 1 with 2 minutes and field_type 2 with 5 minutes.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start_enter1"), LocalizeString.EnglishStringKey("championship_name_50w"), "1"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // Only field_type and left_minute are set before the object is handed to
                // ShowCompetitionCountdown.
                Model.ChampionshipBroadcastInfo info4 = new Model.ChampionshipBroadcastInfo();
                info4.field_type = 0;
                info4.left_minute = 1;
				Singleton<BannerManager>.Instance.ShowCompetitionCountdown(info4);
				break;
			 case 9:
				index_6++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start_enter1"), LocalizeString.EnglishStringKey("championship_name_100w"), "2"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.ChampionshipBroadcastInfo info5 = new Model.ChampionshipBroadcastInfo();
                info5.field_type = 1;
                info5.left_minute = 2;
				Singleton<BannerManager>.Instance.ShowCompetitionCountdown(info5);
				break;
			 case 10:
				index_6++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start_enter1"), LocalizeString.EnglishStringKey("championship_name_200w"), "5"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.ChampionshipBroadcastInfo info6 = new Model.ChampionshipBroadcastInfo();
                info6.field_type = 2;
                info6.left_minute = 5;
				Singleton<BannerManager>.Instance.ShowCompetitionCountdown(info6);
				break;

			 case 11:
				index_6++;
                // Case 11 uses a different template key, ending in 11, and the English name of
                // championship_btn_list2. It sets field_type 11 with 5 minutes.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_championship_start_enter11"), LocalizeString.EnglishStringKey("championship_btn_list2"), "5"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.ChampionshipBroadcastInfo info7 = new Model.ChampionshipBroadcastInfo();
                info7.field_type = 11;
                info7.left_minute = 5;
                Singleton<BannerManager>.Instance.ShowCompetitionCountdown(info7);

                break;
			default:
				index_6 = 0;
				break;
        }
	}

	/// <summary>
	/// Counter for ShowTip7. Its cases are 0 to 7, and 8 resets it.
	/// </summary>
	int index_7 = 0;
	/// <summary>
	/// Eight cases, so nine calls per cycle. Cases 0 to 4 fill a prize or win object and pass it to
	/// BannerManager; cases 5 to 7 use the usual two-call banner pattern.
	/// </summary>
	public void ShowTip7()
	{
		switch (index_7)
		{

			case 0:
				index_7++;
                // The English jackpot text gets the formatted amount and the name
                // Utility.CardTypeName1 returns for the royal flush poker type.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_jackpot_my"), NumberFormatter.ValueToStringAddCommaMoney(1000, true), Utility.CardTypeName1(Config.PokerType.kPokerTypeRoyalFlush)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				Model.JackPotPrizeInfo info = new Model.JackPotPrizeInfo();
                // Case 0 sets uid to the current player's UserId. Case 1 sets nickName "xx"
                // instead. Both use prize 1000 and winType 1.
                info.uid = Singleton<Player>.Instance.UserId;
                info.prize = 1000;
                info.winType = 1;
                Singleton<BannerManager>.Instance.ShowWinJackpotPrize(info);
				break;
			case 1:
				index_7++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_jackpot_others"), "xx", NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.JackPotPrizeInfo info1 = new Model.JackPotPrizeInfo();
                info1.nickName = "xx";
                info1.prize = 1000;
                info1.winType = 1;
                Singleton<BannerManager>.Instance.ShowWinJackpotPrize(info1);
				break;
			case 2:
				index_7++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_slot_my"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.SlotWinMssageInfo info2 = new Model.SlotWinMssageInfo();
                // The slot-win object works the same way: case 2 gets the player's UserId, case 3
                // the nickName "xx", and both get winMoney 1000.
                info2.uid = Singleton<Player>.Instance.UserId;
                info2.winMoney = 1000;
                Singleton<BannerManager>.Instance.ShowWinSlotPrize(info2);
				break;
			case 3:
				index_7++;
                // string.Empty is passed as the template's first argument, while the object below
                // carries "xx" as its nickName.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("broadcast_slot"), string.Empty, NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.SlotWinMssageInfo info3 = new Model.SlotWinMssageInfo();
                info3.nickName = "xx";
                info3.winMoney = 1000;
                Singleton<BannerManager>.Instance.ShowWinSlotPrize(info3);
				break;
			 case 4:
				index_7++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("hall_slot_machine_win_chip02"), "xx", NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // Only nickName and gameMoney are set before ShowWinBigSlotPrize is called.
                Model.BigSlotRankBroadcastInfo info4 = new Model.BigSlotRankBroadcastInfo();
                info4.nickName = "xx";
                info4.gameMoney = 1000;
				Singleton<BannerManager>.Instance.ShowWinBigSlotPrize(info4);
				break;
			 case 5:
				index_7++;
				ShowBanner(LocalizeString.EnglishStringKey("slot_toast"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"slot_toast", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 6:
				index_7++;
				ShowBanner(LocalizeString.EnglishStringKey("slot_toast_sitdown"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"slot_toast_sitdown", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 7:
				index_7++;
				ShowBanner(LocalizeString.EnglishStringKey("gift_toast"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"gift_toast", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;


			default:
				index_7 = 0;
				break;
        }
	}

	/// <summary>
	/// Counter for ShowTip8. Its cases are 0 to 12, and 13 resets it.
	/// </summary>
	int index_8 = 0;
	/// <summary>
	/// Thirteen cases, so fourteen calls per cycle. The middle cases put ranking or timeout data
	/// into ChampionshipManager before asking it or PopupsManager to show something.
	/// </summary>
	public void ShowTip8()
	{
		switch (index_8)
		{
			 case 0:
				index_8++;
				ShowBanner(LocalizeString.EnglishStringKey("championship_table_toast_game_start"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"championship_table_toast_game_start", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				
				break;
			 case 1:
				index_8++;
				ShowBanner(LocalizeString.EnglishStringKey("championship_table_toast_change_room"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"championship_table_toast_change_room", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				
				break;
			 case 2:
				index_8++;
				// The "1/10" in the English text matches current_num 1 and total_num 10 on the
				// object built below.
				ShowBanner(string.Format(LocalizeString.EnglishStringKey("timeout_trust"), "1/10"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.TimeoutActionInfo timeoutActionInfo = new Model.TimeoutActionInfo();
                timeoutActionInfo.current_num = 1;
                timeoutActionInfo.total_num = 10;
                // The timeout info is stored on ChampionshipManager before the popup is added, so
                // the manager already holds it when PopupsManager.Add runs.
                Singleton<ChampionshipManager>.Instance.timeoutActionInfo = timeoutActionInfo;
                PopupInfo info = new PopupInfo();
                // isQueue is false here, as in every PopupInfo this file builds by hand except the
                // one added in ShowTip14, which leaves the default.
                info.isQueue = false;
                info.type = PopupType.CompetitionTimeOutView;
                Singleton<PopupsManager>.Instance.Add(info);

				break;
			 case 3:
				index_8++;
                // With no arguments, string.Format still parses the template. A template that
                // contains a placeholder such as {0} would throw FormatException here.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("timeout_leave_game")), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                Model.TimeoutActionInfo timeoutActionInfo1 = new Model.TimeoutActionInfo();
                // Same popup as case 2, but current_num is 255 against total_num 10. It is paired
                // with the timeout_leave_game text rather than a count.
                timeoutActionInfo1.current_num = 255;
                timeoutActionInfo1.total_num = 10;
                Singleton<ChampionshipManager>.Instance.timeoutActionInfo = timeoutActionInfo1;
                PopupInfo info1 = new PopupInfo();
                info1.isQueue = false;
                info1.type = PopupType.CompetitionTimeOutView;
                Singleton<PopupsManager>.Instance.Add(info1);
				break;
			 case 4:
				index_8++;
                // The amounts 20 and 40 are formatted separately and joined with "/". That text
                // fills the single {0} slot of the English template.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("eliminiation_blind_change"), NumberFormatter.ValueToStringAddCommaMoney(20, true) + "/" + NumberFormatter.ValueToStringAddCommaMoney(40, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The raw-key call builds the same "amount/amount" text with
                // string.Format("{0}/{1}"), so both forms carry identical values.
                ShowBanner(@"eliminiation_blind_change", string.Format("{0}/{1}", NumberFormatter.ValueToStringAddCommaMoney(20, true), NumberFormatter.ValueToStringAddCommaMoney(40, true)), string.Empty, string.Empty, string.Empty, string.Empty);

				break;
			 case 5:
				index_8++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("blind_change"), NumberFormatter.ValueToStringAddCommaMoney(20, true) + "/" + NumberFormatter.ValueToStringAddCommaMoney(40, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"blind_change", string.Format("{0}/{1}", NumberFormatter.ValueToStringAddCommaMoney(20, true), NumberFormatter.ValueToStringAddCommaMoney(40, true)), string.Empty, string.Empty, string.Empty, string.Empty);
            
				break;
			 case 6:
				index_8++;
				ShowBanner(LocalizeString.EnglishStringKey("championship_giveup_dialog_title"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// "XX" and "1" are passed with this key, while the English call above sends the
				// text unformatted.
				ShowBanner(@"championship_giveup_dialog_title", @"XX", @"1", string.Empty, string.Empty, string.Empty);
            
				break;
			 case 7:
				index_8++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("eliminiation_restitution"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				ShowBanner(@"eliminiation_restitution", @"1000", string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 8:
				index_8++;
                // The English template's first argument is itself an English string from the
                // eliminiation_third key; the second is the formatted amount.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("eliminiation_third_award"), LocalizeString.EnglishStringKey("eliminiation_third"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // rank 3 and money 1000 are stored on ChampionshipManager before SitAndGoRanking
                // is called, so the data is already in place when that call runs.
                Model.SitAndGoRankingInfo sitAndGoInfo = new Model.SitAndGoRankingInfo();
                sitAndGoInfo.rank = 3;
                sitAndGoInfo.money = 1000;
                Singleton<ChampionshipManager>.Instance.sitAndGoRankingInfo = sitAndGoInfo;
                Singleton<ChampionshipManager>.Instance.SitAndGoRanking();
				break;
			 case 9:
				index_8++;
                // Cases 9, 10 and 11 each store a ranking before ChampionshipRank is called. Case
                // 9 uses ranking 1 with 1000, case 10 ranking 1 with 0, and case 11 ranking 4 with
                // 1000.
                Model.ChampionshipRankingInfo info2 = new Model.ChampionshipRankingInfo();
                info2.ranking = 1;
                info2.award_money = 1000;
                Singleton<ChampionshipManager>.Instance.championshipRankingInfo = info2;
                Singleton<ChampionshipManager>.Instance.ChampionshipRank();
                // Here the banner comes after the manager call; in the other cases of this method
                // it comes first.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("championship_gameover_title2"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				break;
			 case 10:
				index_8++;
                Model.ChampionshipRankingInfo rankInfo = new Model.ChampionshipRankingInfo();
                rankInfo.ranking = 1;
                rankInfo.award_money = 0;
                Singleton<ChampionshipManager>.Instance.championshipRankingInfo = rankInfo;
                Singleton<ChampionshipManager>.Instance.ChampionshipRank();
                // Case 10 has no award, so it uses the no-award key with no formatting.
                ShowBanner(LocalizeString.EnglishStringKey("championship_rank_no_award_money"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
			 case 11:
				index_8++;
                Model.ChampionshipRankingInfo fourthRankInfo = new Model.ChampionshipRankingInfo();
                fourthRankInfo.ranking = 4;
                fourthRankInfo.award_money = 1000;
                Singleton<ChampionshipManager>.Instance.championshipRankingInfo = fourthRankInfo;
                Singleton<ChampionshipManager>.Instance.ChampionshipRank();
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("championship_gameover_title2"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
			 case 12:
				index_8++;
                // The English invite text gets the app name and the LocalizeStringKey text of
                // tutorial_moreDedailWWW joined to PokerNameInTutorial.
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("invite_for_sms_msg"), Singleton<Setting>.Instance.AppName(), LocalizeString.LocalizeStringKey("tutorial_moreDedailWWW") + Singleton<Setting>.Instance.PokerNameInTutorial()), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
				// The raw-key call passes the same parts as two separate arguments, and the second
				// starts with "\n". That is a real newline, because the literal is not verbatim.
				ShowBanner(@"invite_for_sms_msg", Singleton<Setting>.Instance.AppName(), "\n" + LocalizeString.LocalizeStringKey("tutorial_moreDedailWWW") + Singleton<Setting>.Instance.PokerNameInTutorial(), string.Empty, string.Empty, string.Empty);
				break;

			default:
				index_8 = 0;
				break;
        }
    }

    /// <summary>
    /// Counter for ShowTip9. Its cases are 0 to 9, and 10 resets it.
    /// </summary>
    int index_9 = 0;
    /// <summary>
    /// Ten cases, so eleven calls per cycle. Cases 6 to 9 load an asset bundle and act in its
    /// callback, which may run after this method has returned. The parameter is where case 6 and
    /// case 7 attach the objects they create.
    /// </summary>
    public void ShowTip9(GameObject gameObject)
    {
        switch (index_9)
        {
            case 0:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("feedback_send_fail"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"feedback_send_fail", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 1:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("feedback_nocontext"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"feedback_nocontext", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 2:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("devolve_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"devolve_success", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 3:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("devolved"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"devolved", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 4:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("devolve_no_account"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"devolve_no_account", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 5:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("devolve_error"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"devolve_error", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 6:
                index_9++;
                ShowBanner(string.Format(LocalizeString.EnglishStringKey("hall_slot_machine_win_chip01"), NumberFormatter.ValueToStringAddCommaMoney(1000, true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The bundle name "FreeSummary" lower-cases to "freesummary"; the asset inside is
                // fetched under its original casing. Nothing happens if the requester or the
                // fetched object is null.
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("FreeSummary", "FreeSummary".ToLower(), requester =>
                {
                    if (requester != null)
                    {
                        var obj = requester.GetObject("FreeSummary");
                        if (obj != null)
                        {
                            // Instantiate copies the loaded prefab. The as cast yields null when
                            // the object is not a GameObject, and the next line would then throw.
                            GameObject freeGo = UnityEngine.Object.Instantiate(obj) as GameObject;
                            // GetComponent returns the first BigSlotSummary on the object. That is
                            // the one just added, unless the prefab already carried one.
                            freeGo.AddComponent<BigSlotSummary>();
                            // Case 6 passes "10" and 1000 to SetValue; case 7 passes "10" and 0,
                            // next to the unWin English text.
                            freeGo.GetComponent<BigSlotSummary>().SetValue("10",1000,null);
                            // Here gameObject is the method parameter captured by the lambda,
                            // because a parameter name takes precedence over any inherited member
                            // of the same name. false keeps the prefab's local transform values
                            // relative to the new parent.
                            freeGo.transform.SetParent(gameObject.transform,false);
                        }
                    }
                });
                break;
            case 7:
                index_9++;
                ShowBanner(LocalizeString.EnglishStringKey("hall_slot_machine_unWin"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("FreeSummary", "FreeSummary".ToLower(), requester =>
                {
                    if (requester != null)
                    {
                        var obj = requester.GetObject("FreeSummary");
                        if (obj != null)
                        {
                            GameObject freeGo = UnityEngine.Object.Instantiate(obj) as GameObject;
                            freeGo.AddComponent<BigSlotSummary>();
                            freeGo.GetComponent<BigSlotSummary>().SetValue("10", 0, null);
                            freeGo.transform.SetParent(gameObject.transform, false);
                        }
                    }
                });
                break;
            case 8:
                index_9++;
                // The asset is "Effect_bigslot_megawin" in the bundle "effect_bigslot". ToLower
                // leaves that bundle name unchanged. Case 9 loads "Effect_bigslot_bigwin" from the
                // same bundle.
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("Effect_bigslot_megawin", "effect_bigslot".ToLower(), requester =>
                {
                    if (requester != null)
                    {
                        var obj = requester.GetObject("Effect_bigslot_megawin");
                        if (obj != null)
                        {
                            GameObject effectObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                            // GameObject.Find returns the first active object named "Canvas", or
                            // null if there is none, in which case the next line throws. The
                            // effect is parented there, not to the gameObject parameter.
                            GameObject canvas = GameObject.Find("Canvas");
                            effectObj.transform.SetParent(canvas.transform, false);
                            // GetComponentInChildren returns the first Text on the effect or its
                            // children. It gets the formatted 10000000 here and 100000 in case 9.
                            effectObj.GetComponentInChildren<Text>().text = NumberFormatter.ValueToStringAddCommaMoney(10000000,true);

                            // A Button is added at runtime so a click can hide the effect.
                            // SetActive(false) only deactivates it, so each run of this case
                            // leaves one more hidden instance under the canvas.
                            effectObj.AddComponent<Button>();
                            effectObj.GetComponent<Button>().onClick.AddListener(() => 
                            { 
                                effectObj.SetActive(false); 
                            });
                        }
                    }
                });
                break;
            case 9:
                index_9++;
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("Effect_bigslot_bigwin", "effect_bigslot".ToLower(), requester =>
                {
                    if (requester != null)
                    {
                        var obj = requester.GetObject("Effect_bigslot_bigwin");
                        if (obj != null)
                        {
                            GameObject effectObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                            GameObject canvas = GameObject.Find("Canvas");
                            effectObj.transform.SetParent(canvas.transform, false);
                            effectObj.GetComponentInChildren<Text>().text = NumberFormatter.ValueToStringAddCommaMoney(100000, true);

                            effectObj.AddComponent<Button>();
                            effectObj.GetComponent<Button>().onClick.AddListener(() => 
                            { 
                                effectObj.SetActive(false); 
                            });
                        }
                    }
                });
                break;
            default:
                index_9 = 0;
                break;
        }
    }

    /// <summary>
    /// Counter for ShowTip10. Its cases are 0 to 10, and 11 resets it.
    /// </summary>
    int index_10 = 0;
    /// <summary>
    /// Eleven cases, so twelve calls per cycle. All of them use the two-call banner pattern; only
    /// the extra arguments ("XX", "xx", "2", "1") change.
    /// </summary>
    public void ShowTip10(GameObject gameObject)
    {
        switch (index_10)
        {
            case 0:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("no_gift"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"no_gift", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 1:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("msg_no_message"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"msg_no_message", "XX", string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 2:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("friend_onfriend"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"friend_onfriend", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 3:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("no_prop"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"no_prop", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 4:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("havnt_onlinefriend"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // This key gets "xx" and "2" in the raw-key form, while the English call sends the
                // text unformatted.
                ShowBanner(@"havnt_onlinefriend", "xx", @"2", string.Empty, string.Empty, string.Empty);
                break;
            case 5:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("friend_nofriendreq"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"friend_nofriendreq", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 6:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("friend_is"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"friend_is", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            
            case 7:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("friend_dele_tip"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"friend_dele_tip", "XX", string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 8:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("facebook_invite_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"facebook_invite_success", "XX", @"1", string.Empty, string.Empty, string.Empty);
                
                break;
            case 9:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("activity_get_requst_reward"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"activity_get_requst_reward", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 10:
                index_10++;
                ShowBanner(LocalizeString.EnglishStringKey("fb_can_invite"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"fb_can_invite", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;

            default:
                index_10 = 0;
                break;
        }
    }

    /// <summary>
    /// Counter for ShowTip11. It only ever holds 0 or 1.
    /// </summary>
    int index_11 = 0;
    /// <summary>
    /// With one real case, calls alternate: the first fills the message cache and opens the message
    /// view, and the second only resets the counter.
    /// </summary>
    public void ShowTip11(GameObject gameObject)
    {
        switch (index_11)
        {
            case 0:
                index_11++;
                // The sample messages are added before ShowMessageView runs, so they are already
                // in the cache when the view opens. ShowTestMessages appends without clearing, so
                // every cycle adds seven more entries.
                ShowTestMessages();
                Singleton<MessageManager>.Instance.ShowMessageView();
                break;
            default:
                index_11 = 0;
                break;
        }
    }
    /// <summary>
    /// Counter for ShowTip12. Its cases are 0 to 8, and 9 resets it.
    /// </summary>
    int index_12 = 0;
    /// <summary>
    /// Nine cases, so ten calls per cycle. None of them use the two-call banner pattern. Each sets
    /// fields on an activity or recharge manager singleton, then calls that manager's show method
    /// or adds a popup.
    /// </summary>
    public void ShowTip12()
    {
        switch (index_12)
        {
            case 0:
                index_12++;
                // A one-entry award list, objectType 1, tId 4000, amount 2, replaces the manager's
                // awardList before the FirstRechargeAward popup is added unqueued.
                List<XMLConfig.ChestTreasure> awardList = new List<XMLConfig.ChestTreasure>();
                XMLConfig.ChestTreasure recharge1 = new XMLConfig.ChestTreasure();
                recharge1.objectType = 1;
                recharge1.tId = 4000;
                recharge1.amount = 2;
                awardList.Add(recharge1);
                Singleton<FirstRechargeChestMananger>.Instance.awardList = awardList;
                PopupInfo info = new PopupInfo();
                info.isQueue = false;
                info.type = PopupType.FirstRechargeAward;
                Singleton<PopupsManager>.Instance.Add(info);
                break;

            case 1:
                index_12++;
                ShowBanner(LocalizeString.EnglishStringKey("havnt_activity"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // Case 1 shows the English text and then calls havntActivity on ActivityManager.
                Singleton<ActivityManager>.Instance.havntActivity();
                break;

            case 2:
                index_12++;
                // myRank and myAward are written before ShowBigSlotRankingAwardView, so the view's
                // show call runs after both values are set.
                Singleton<BigSlotRankActivityManager>.Instance.myRank = 1;
                Singleton<BigSlotRankActivityManager>.Instance.myAward = 1000;
                Singleton<BigSlotRankActivityManager>.Instance.ShowBigSlotRankingAwardView();
                break;
            case 3:
                index_12++;
                // The order matters: the award info is stored on the manager, then ParseBigAward
                // runs, then the view is shown. Case 4 does the same with smallGiftID 152, isSmall
                // and ParseSmallAward.
                ChristmasActivityAwardInfo awardInfo = new ChristmasActivityAwardInfo();
                awardInfo.bigGiftID = 154;
                awardInfo.isBig = true;
                awardInfo.type = 2;
                Singleton<ChristmasActivityManager>.Instance.awardInfo = awardInfo;
                Singleton<ChristmasActivityManager>.Instance.ParseBigAward();
                Singleton<ChristmasActivityManager>.Instance.ShowChristmasActivityBigAwardView();
                break;
            case 4:
                index_12++;
                ChristmasActivityAwardInfo smallInfo = new ChristmasActivityAwardInfo();
                smallInfo.smallGiftID = 152;
                smallInfo.isSmall = true;
                smallInfo.type = 1;
                Singleton<ChristmasActivityManager>.Instance.awardInfo = smallInfo;
                Singleton<ChristmasActivityManager>.Instance.ParseSmallAward();
                Singleton<ChristmasActivityManager>.Instance.ShowChristmasActivitySmallAwardView();
                break;
            case 5:
                index_12++;
                // Cases 5 to 8 write the same recharge fields before each show call. They differ
                // in isRecharged (0, then 1) and orderOneFreeActiveTimes (1, 1, 2, 3).
                Singleton<ChristmasRechargeManager>.Instance.isRecharged = 0;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActive = 1;
                Singleton<ChristmasRechargeManager>.Instance.rechargeTimes = 3;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes = 1;
                Singleton<ChristmasRechargeManager>.Instance.rechargeChips = 4600000;
                Singleton<ChristmasRechargeManager>.Instance.ShowChristmasRechargeAwardView();
                break;
            case 6:
                index_12++;
                Singleton<ChristmasRechargeManager>.Instance.isRecharged = 1;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActive = 1;
                Singleton<ChristmasRechargeManager>.Instance.rechargeTimes = 3;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes = 1;
                Singleton<ChristmasRechargeManager>.Instance.rechargeChips = 4600000;
                Singleton<ChristmasRechargeManager>.Instance.ShowChristmasRechargeAwardView();
                break;
            case 7:
                index_12++;
                Singleton<ChristmasRechargeManager>.Instance.isRecharged = 1;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActive = 1;
                Singleton<ChristmasRechargeManager>.Instance.rechargeTimes = 3;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes = 2;
                Singleton<ChristmasRechargeManager>.Instance.rechargeChips = 4600000;
                Singleton<ChristmasRechargeManager>.Instance.ShowChristmasRechargeAwardView();
                break;
            case 8:
                index_12++;
                Singleton<ChristmasRechargeManager>.Instance.isRecharged = 1;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActive = 1;
                Singleton<ChristmasRechargeManager>.Instance.rechargeTimes = 3;
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveTimes = 3;
                // Case 8 sets orderOneFreeActiveAward instead of rechargeChips. rechargeChips
                // keeps whatever an earlier call left, which is 4600000 if cases 5 to 7 have run.
                Singleton<ChristmasRechargeManager>.Instance.orderOneFreeActiveAward = 4600000;
                Singleton<ChristmasRechargeManager>.Instance.ShowChristmasRechargeAwardView();
                break;
            default:
                index_12 = 0;
                break;
        }
    }
    /// <summary>
    /// Counter for ShowTip13. Its cases are 0 to 4, and 5 resets it.
    /// </summary>
    int index_13 = 0;
    /// <summary>
    /// Five cases, so six calls per cycle. Case 0 builds a login-error report and opens a
    /// two-button box; the others call feedback helpers directly.
    /// </summary>
    public void ShowTip13()
    {
        switch (index_13)
        {
            case 0:
                index_13++;
                ShowBanner(LocalizeString.EnglishStringKey("login_error_feedback"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                string title = LocalizeString.LocalizeStringKey("login_error_feedback");
                // String.Concat on an object array joins each element's string form with no
                // separators. The result has the form 1|ukraine|<checkUUID>|<GetAndroidId()> on
                // one line and GetUUID() on the next.
                string loginFail = String.Concat(new object[] { 1, "|ukraine|", Singleton<AndroidUUID>.Instance.checkUUID, "|", Singleton<AndroidUUID>.Instance.GetAndroidId(), "\n", Singleton<AndroidUUID>.Instance.GetUUID() });
                // The box text is the title, an "E-mail:" line with the service address, and then
                // the report built above.
                string sendContext = title + "\nE-mail:" + AppVersionManager.GetServiceEmail() + "\n" + loginFail;
                string leftTitle = LocalizeString.LocalizeStringKey("login_error_btn_email");
                string rightTitle = LocalizeString.LocalizeStringKey("hall_left_ci_feedback");
                // SendFeedback runs right away with the title and the report, before the box
                // appears and whichever button is pressed.
                Singleton<FeedbackManage>.Instance.SendFeedback(title, loginFail, null);
                // Two callbacks are given. Each checks the button index itself, so the first
                // reacts only to Left, which sends an email, and the second only to Right, which
                // opens the feedback view.
                Singleton<BoxMangager>.Instance.CreateConfirmBox(sendContext, null, leftTitle, rightTitle, false, PopupType.ChangeUUIDError,
                    (string tag, ButtonIndex index) =>
                    {
                        if (index == ButtonIndex.Left)
                        {
                            AppVersionManager.SendEmail();
                        }
                    }, delegate(string tag, ButtonIndex index)
                    {
                        if (index == ButtonIndex.Right)
                        {
                            Singleton<FeedbackManage>.Instance.ShowFeedbackView();
                        }
                    });


                break;

            case 1:
                index_13++;
                PurchaseFeedback.ShowPurchaseFeedback();
                break;
            case 2:
                index_13++;
                // The stored msg is cleared before the normal feedback view is shown, so the view
                // does not start with text from an earlier run.
                Singleton<UploadFeedbackManager>.Instance.msg=string.Empty;
                NormalFeedback.ShowNormalFeedback();
                break;
            case 3:
                index_13++;
                ShowBanner(LocalizeString.EnglishStringKey("account_feedback_success"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The English banner is shown first, then the upload-success view with true.
                Singleton<UploadFeedbackManager>.Instance.ShowUploadSuccess(true);
                break;
            case 4:
                index_13++;
                ShowBanner(LocalizeString.EnglishStringKey("system_error_same_ip"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"system_error_same_ip", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;

            default:
                index_13 = 0;
                break;
        }
    }

    /// <summary>
    /// Counter for ShowTip14. Its cases are 0 to 8, and 9 resets it.
    /// </summary>
    int index_14 = 0;
    /// <summary>
    /// Nine cases, so ten calls per cycle. Cases 3 and 4 build a challenge popup in an asset-bundle
    /// callback, and cases 7 and 8 go through PrizesInfo.
    /// </summary>
    public void ShowTip14()
    {
        switch (index_14)
        {
            case 0:
                index_14++;
                ShowBanner(LocalizeString.EnglishStringKey("tourist_account_reminde"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"tourist_account_reminde", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 1:
                index_14++;
                ShowBanner(LocalizeString.EnglishStringKey("quick_start_error"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"quick_start_error", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 2:
                index_14++;
                ShowBanner(LocalizeString.EnglishStringKey("system_error_same_ip_enter_sitandgo_room"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"system_error_same_ip_enter_sitandgo_room", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 3:
                index_14++;
                // Loads the "ChallengeFourKing" asset from the "challenge" bundle. Everything else
                // happens in the callback, and only if both the requester and the asset are
                // non-null.
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChallengeFourKing", "challenge", requester =>
                {
                    if (requester != null)
                    {
                        var prefab = requester.GetObject("ChallengeFourKing");
                        if (prefab != null)
                        {
                            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
                            // GetComponent returns null if the prefab has no ChallengeFourKing,
                            // and then assigning challenge.info throws.
                            ChallengeFourKing challenge = go.GetComponent<ChallengeFourKing>();
                            // Writing values[0] through values[3] requires the constructor to have
                            // created values with at least four slots. Otherwise these lines
                            // throw.
                            Model.ChallengeData.ChallengeInfo info = new Model.ChallengeData.ChallengeInfo();
                            info.id = 1;
                            info.values[0] = 10;
                            info.values[1] = 3;
                            info.values[2] = 1;
                            info.values[3] = 0;
                            // endTime 10000 goes on the challenge info, while sysTime 1000 goes on
                            // a new ChallengeData. That ChallengeData replaces whatever
                            // ChallengeManager held before.
                            info.endTime = 10000;
                            challenge.info = info;
                            challenge.index=1;

                            Model.ChallengeData challengeData = new Model.ChallengeData();
                            challengeData.sysTime = 1000;
                            Singleton<ChallengeManager>.Instance.challengeData = challengeData;

                            PopupInfo info1 = new PopupInfo();
                            info1.type = PopupType.FirstRecharge;
                            // The instantiated object is passed to PopupsManager.Add together with
                            // a PopupInfo whose only field set is FirstRecharge. isQueue keeps its
                            // default.
                            Singleton<PopupsManager>.Instance.Add(go, info1);
                        }
                    }
                });
                break;
            case 4:
                index_14++;
                MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("ChallengeFourKing", "challenge", requester =>
                {
                    if (requester != null)
                    {
                        var prefab = requester.GetObject("ChallengeFourKing");
                        if (prefab != null)
                        {
                            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
                            ChallengeFourKing challenge = go.GetComponent<ChallengeFourKing>();
                            Model.ChallengeData.ChallengeInfo info = new Model.ChallengeData.ChallengeInfo();
                            info.id = 1;
                            info.values[0] = 10;
                            info.values[1] = 3;
                            // Case 4 repeats case 3 except for values[2] = 2 and values[3] = 1000,
                            // where case 3 has 1 and 0.
                            info.values[2] = 2;
                            info.values[3] = 1000;
                            info.endTime = 10000;
                            challenge.info = info;
                            challenge.index=1;

                            Model.ChallengeData challengeData = new Model.ChallengeData();
                            challengeData.sysTime = 1000;
                            Singleton<ChallengeManager>.Instance.challengeData = challengeData;

                            PopupInfo info1 = new PopupInfo();
                            info1.type = PopupType.FirstRecharge;
                            Singleton<PopupsManager>.Instance.Add(go, info1);
                        }
                    }
                });
                break;
            case 5:
                index_14++;

                ShowBanner(LocalizeString.EnglishStringKey("challenge_banner_time"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"challenge_banner_time", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 6:
                index_14++;

                ShowBanner(LocalizeString.EnglishStringKey("challenge_banner_finish"), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                ShowBanner(@"challenge_banner_finish", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 7:
                index_14++;

                string title1 = LocalizeString.LocalizeStringKey("challenge_prizes");
                // The chip amount is typed uint. The PrizesInfo gets the localized
                // challenge_prizes title and empty strings before ShowPrizesView runs.
                uint nChips1 = 10000;
                PrizesInfo prizes = new PrizesInfo(title1, nChips1, 0, string.Empty, string.Empty, string.Empty, null);
                Singleton<PrizesManager>.Instance.ShowPrizesView(prizes);
                break;
            case 8:
                index_14++;

                string title2 = LocalizeString.LocalizeStringKey("challenge_prizes");
                // This PrizesInfo is never shown as a view. It only feeds messagePrizes below, and
                // its fourth argument is null where case 7 passes string.Empty.
                PrizesInfo prizes1 = new PrizesInfo(title2, 1000, 0, null, string.Empty, string.Empty, null);
                // The English line is assembled by hand as title, ":", then the prizes_msg
                // template filled with the formatted 1000.
                ShowBanner(LocalizeString.EnglishStringKey("challenge_prizes")+":"+string.Format(LocalizeString.EnglishStringKey("prizes_msg"),NumberFormatter.ValueToStringAddCommaMoney(1000,true)), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The second banner shows whatever string PrizesManager.messagePrizes builds from
                // prizes1.
                ShowBanner(Singleton<PrizesManager>.Instance.messagePrizes(prizes1), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            default:
                index_14 = 0;
                break;
        }
    }

    /// <summary>
    /// Builds seven SystemMsgInfo objects in a fixed order. Each is passed to ResoulveMsg and then
    /// appended to the cache's systemMessages list. The list is never cleared here, so repeated
    /// calls keep adding entries.
    /// </summary>
    public void ShowTestMessages()
    {
        // Every entry uses id "1" and time "0", so the list ends up holding several items with the
        // same id.
        SystemMsgInfo msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = "7";
        msgInfo.value = string.Empty;
        // The escaped quotes make the msg a JSON object with string fields gamemoney "9999" and
        // gamegold "0". The second entry swaps these to "0" and "1000". Both use type "7".
        msgInfo.msg = "{\"gamemoney\":\"9999\",\"gamegold\":\"0\"}";
        // ResoulveMsg runs before the entry is added, so anything it sets on msgInfo is already
        // there when the item joins the list.
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);

        // A new instance is needed for each entry. Reassigning fields on the old object would
        // change the entry already in the list, because the list holds references.
        msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = "7";
        msgInfo.value = string.Empty;
        msgInfo.msg = "{\"gamemoney\":\"0\",\"gamegold\":\"1000\"}";
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);

        msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = string.Empty;
        // The remaining five entries leave type empty and set value to "REQ", "M", "P", "R" or
        // "A", each with f_nickname "xx".
        msgInfo.value = "REQ";
        msgInfo.f_nickname = "xx";
        // The first two of these entries use msg "0,0,1000" and the last three "0,0,1". The string
        // is stored as given and handed to ResoulveMsg.
        msgInfo.msg = "0,0,1000";
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);

        msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = string.Empty;
        msgInfo.value = "M";
        msgInfo.f_nickname = "xx";
        msgInfo.msg = "0,0,1000";
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);

        msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = string.Empty;
        msgInfo.value = "P";
        msgInfo.f_nickname = "xx";
        msgInfo.msg = "0,0,1";
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);

        msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = string.Empty;
        msgInfo.value = "R";
        msgInfo.f_nickname = "xx";
        msgInfo.msg = "0,0,1";
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);

        msgInfo = new SystemMsgInfo();
        msgInfo.id = "1";
        msgInfo.time = "0";
        msgInfo.type = string.Empty;
        msgInfo.value = "A";
        msgInfo.f_nickname = "xx";
        msgInfo.msg = "0,0,1";
        Singleton<AMFDataCache>.Instance.ResoulveMsg(msgInfo);
        Singleton<AMFDataCache>.Instance.systemMessages.Add(msgInfo);
    }
}
