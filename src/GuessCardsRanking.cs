/*
 * Drives the guess-cards daily ranking panel. Start fills the static localized labels once.
 * Refresh pulls the ranking list and the player's max bonus from GuessCardsManager, and the
 * player's nickname and icon from Player. Only a non-empty list hides the description and shows
 * the scroll view. The list is then walked only to show the player's own bonus if they appear in
 * it. Closing goes through a delegate on GuessCardsManager, and destruction unloads the
 * ranking-item asset bundle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class GuessCardsRanking : MonoBehaviour {

	public Text rankingTxt;

	public Text prizeTxt;

	public Text desTxt;

	public Text myNameTxt;

	public Text myPrizeTxt;

	public Image myPhotoImg;

	private ArrayList rankingCellList = new ArrayList();

	/// <summary>
	/// Refresh assigns the manager's list to this field rather than copying it.
	/// </summary>
	private List<GuessCardsRankingItem> rankingList;

	private UnityEngine.Object rankingCellObj;

	public GameObject scrollView;

	public GameObject rankingContentObj;

	private PlayerIcon playerIcon;

	void Start()
	{
		if(rankingTxt != null)
		{
			rankingTxt.text = LocalizeString.LocalizeStringKey("guess_cards_activity_daily_ranking");
			GameObjectUtility.ThaiTextFont(rankingTxt, null);
		}

		if(prizeTxt != null)
		{
			prizeTxt.text = LocalizeString.LocalizeStringKey("guess_cards_single_prize");
			GameObjectUtility.ThaiTextFont(prizeTxt, null);
		}

		if(desTxt != null)
		{
			desTxt.text = LocalizeString.LocalizeStringKey("guess_cards_activity_des");
			GameObjectUtility.ThaiTextFont(desTxt, null);
		}
	}

	public void Refresh()
	{
		rankingList = Singleton<GuessCardsManager>.Instance.playerRankingList;

		if(myPrizeTxt != null)
		{
			// A max bonus of 0 shows a dash, for example 0 gives "-"; any other value is formatted
			// as money with commas.
			if(Singleton<GuessCardsManager>.Instance.playerMaxBonus == 0)
			{
				myPrizeTxt.text = "-";
			}
			else
			{
				myPrizeTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)Singleton<GuessCardsManager>.Instance.playerMaxBonus, true);
			}
		}

		if(myNameTxt != null)
		{
			myNameTxt.text = Singleton<Player>.Instance.playerInfo.nickName;
			GameObjectUtility.ThaiTextFont(myNameTxt, null);
	        GameObjectUtility.TextReplacePoint(myNameTxt, 130.0f);
		}

		if(myPhotoImg != null)
		{
			playerIcon = myPhotoImg.GetComponent<PlayerIcon>();
			if(playerIcon != null)
			{
				playerIcon.RefreshPlayerIcon(Singleton<Player>.Instance.playerInfo.sex,
											Singleton<Player>.Instance.playerInfo.userId,
											Singleton<Player>.Instance.playerInfo.userType,
											Singleton<Player>.Instance.FacebookId);
			}
		}

		// With a null or empty list the description stays enabled and the scroll view is left as
		// it was.
		if(rankingList != null && rankingList.Count > 0)
		{
			if(desTxt != null)
			{
				desTxt.enabled = false;
			}

			if(scrollView != null)
			{
				scrollView.SetActive(true);
			}

			LoadRanking();
		}
	}

	void LoadRanking()
	{
		if(rankingList == null)
		{
			Log.PrintLog("list null");
			return;
		}

		int rankingCount = rankingList.Count;


		for(int i = 0; i < rankingCount; i++)
		{
			RefreshItem(rankingList[i],i);
		}

		return;
	}
	
	/// <summary>
	/// The ranking index argument has no effect on the result; only the uid match matters.
	/// </summary>
	private void RefreshItem(GuessCardsRankingItem item, int ranking)
	{
		// When the player's own uid is in the list, that entry's bonus overwrites the max-bonus
		// text set earlier in Refresh, so the ranking value wins over playerMaxBonus.
		if(Convert.ToUInt32(item.uid) == Singleton<Player>.Instance.playerInfo.userId)
		{
			if(myPrizeTxt != null)
			{
				myPrizeTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)item.bonus, true);
			}
		}
	}

	void RemoveRankingCells()
	{
		while(rankingCellList != null && rankingCellList.Count > 0)
		{
			GameObject cell = rankingCellList[0] as GameObject;
			
			if(cell == null) break;
			GameObject.Destroy(cell);
			
			rankingCellList.Remove(cell);
		}
	}

	public void CloseBtnClick()
	{
		// The close delegate is optional; with none registered, the click does nothing.
		if(Singleton<GuessCardsManager>.Instance.guessCardsRankingViewClose != null)
		{
			Singleton<GuessCardsManager>.Instance.guessCardsRankingViewClose();
		}
	}

	void OnDestroy()
	{
		// This is the same bundle the ranking scroll view loads its cell prefab from.
		if (MonoBehaviorSingleton<AssetManager>.Instance != null)
		{
			MonoBehaviorSingleton<AssetManager>.Instance.Unload("guesscardsrankingitem");
		}
	}
}
