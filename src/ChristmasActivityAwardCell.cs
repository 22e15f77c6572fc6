/*
 * List cell that shows one ChestTreasure award by passing its icon, name and amount widgets to
 * ActivityManager.ParseAwardAndSetImgTxt.
 */
using UnityEngine;
using UnityEngine.UI;
using Config;

public class ChristmasActivityAwardCell : UnityEngine.MonoBehaviour
{
	public Image itemIcon;
	public Text itemName;
	public Text itemAmount;

	string iconPath;
	string nameString;
	string amountString;

	public void RefreshCell(XMLConfig.ChestTreasure item)
	{
		ActivityManager.Instance.ParseAwardAndSetImgTxt(item,itemIcon,itemName,itemAmount);
	}
}
