/*
 * Fills a rules panel once on Start: a title and six rule texts come from localized keys, and each
 * receives the Thai font helper. Any text field left unassigned is skipped. The sixth rule also
 * inserts GuessCardsManager's buy-in limit. The close button forwards to an optional delegate on
 * the manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuessCardsRules : MonoBehaviour
{
	public Text RuleTitleTxt;
	public Text Rule1Txt;
	public Text Rule2Txt;
	public Text Rule3Txt;
	public Text Rule4Txt;
	public Text Rule5Txt;
	public Text Rule6Txt;

	void Start()
	{
		if(RuleTitleTxt != null)
		{
			RuleTitleTxt.text = LocalizeString.LocalizeStringKey("guess_cards_rules");
			GameObjectUtility.ThaiTextFont(RuleTitleTxt, null);
		}

		if(Rule1Txt != null)
		{
			Rule1Txt.text = LocalizeString.LocalizeStringKey("guess_cards_activity_rules1");
			GameObjectUtility.ThaiTextFont(Rule1Txt, null);
		}

		if(Rule2Txt != null)
		{
			Rule2Txt.text = LocalizeString.LocalizeStringKey("guess_cards_activity_rules2");
			GameObjectUtility.ThaiTextFont(Rule2Txt, null);
		}

		if(Rule3Txt != null)
		{
			Rule3Txt.text = LocalizeString.LocalizeStringKey("guess_cards_activity_rules3");
			GameObjectUtility.ThaiTextFont(Rule3Txt, null);
		}

		if(Rule4Txt != null)
		{
			Rule4Txt.text = LocalizeString.LocalizeStringKey("guess_cards_activity_rules4");
			GameObjectUtility.ThaiTextFont(Rule4Txt, null);
		}

		if(Rule5Txt != null)
		{
			Rule5Txt.text =  LocalizeString.LocalizeStringKey("guess_cards_activity_rules5");
			GameObjectUtility.ThaiTextFont(Rule5Txt, null);
		}

		if(Rule6Txt != null)
		{
			// The localized string is a format pattern whose {0} receives maxBuyinLimit formatted
			// as money with commas. The limit is read only at Start, so a later change is not
			// shown until the panel starts again.
			Rule6Txt.text = string.Format(LocalizeString.LocalizeStringKey("guess_cards_activity_rules6"), 
			                              NumberFormatter.ValueToStringAddCommaMoney(Singleton<GuessCardsManager>.Instance.maxBuyinLimit, true));
			GameObjectUtility.ThaiTextFont(Rule6Txt, null);
		}
	}

	public void CloseBtnClick()
	{
		if(Singleton<GuessCardsManager>.Instance.guessCardsRulesViewClose != null)
		{
			// With no delegate registered, the click does nothing.
			Singleton<GuessCardsManager>.Instance.guessCardsRulesViewClose();
		}
	}
}
