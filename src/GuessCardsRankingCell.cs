/*
 * Fills one reusable ranking row from a GuessCardsRankingItem: name, bonus, rank badge and photo.
 * A repeat call with the same item instance returns at once, so scrolling over an unchanged row
 * does no work.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuessCardsRankingCell : ReusingScrollViewCell 
{
	public Text		playerNameTxt;
	public Text		playerPrizeTxt;
	public Image	playerRankingImg;
	public Image	playerPhotoImg;

	public Sprite[]	rankingSprite;

	private LoadPhoto loadPhoto;
	private GuessCardsRankingItem rankingItem;
	public Sprite playerIconSprite;

	public void RefreshCell(GuessCardsRankingItem item)
	{
		if(rankingItem == item)
		{
			return;
		}

		// The default icon is put back first so a recycled cell never shows the previous player's
		// photo while the new one loads.
		if(playerIconSprite != null)
		{
			playerPhotoImg.GetComponent<Image>().sprite = playerIconSprite;
		}

		rankingItem = item;
		if(playerNameTxt != null)
		{
			playerNameTxt.text = item.name;
			GameObjectUtility.ThaiTextFont(playerNameTxt, null);
		    GameObjectUtility.TextReplacePoint(playerNameTxt, 130.0f);
		}

		if(playerPrizeTxt != null)
		{
			playerPrizeTxt.text = NumberFormatter.ValueToStringAddCommaMoney((ulong)item.bonus, true);
		}

		// The badge logic runs only when exactly three sprites are assigned; otherwise the rank
		// image is left untouched.
		if(playerRankingImg != null && rankingSprite.Length == 3)
		{

			// Ranking 0, 1 or 2 shows the matching sprite; any other ranking, or a missing sprite,
			// hides the image, so rank 5 shows no badge.
			if(item.ranking == 0 && rankingSprite[0] != null)
			{
				playerRankingImg.enabled = true;
				playerRankingImg.sprite = rankingSprite[0];
			}
			else if(item.ranking == 1 && rankingSprite[1] != null)
			{
				playerRankingImg.enabled = true;
				playerRankingImg.sprite = rankingSprite[1];
			}
			else if(item.ranking == 2 && rankingSprite[2] != null)
			{
				playerRankingImg.enabled = true;
				playerRankingImg.sprite = rankingSprite[2];
			}
			else
			{
				playerRankingImg.enabled = false;
			}
		}

		loadPhoto = playerPhotoImg.GetComponent<LoadPhoto>();
		if(loadPhoto != null)
		{
			// The local player's photo is refreshed with their sex; anyone else's icon is fetched
			// from the web by type, uid and fid.
			if(item.uid == Singleton<Player>.Instance.UserId)
			{
				loadPhoto.RefreshPlayerPhoto((byte)item.type, (uint)item.uid, item.fid, Singleton<Player>.Instance.playerInfo.sex);
			}
			else
			{
				loadPhoto.GetIconFromWWW((byte)item.type, (uint)item.uid, item.fid);
			}
		}
	}

}
