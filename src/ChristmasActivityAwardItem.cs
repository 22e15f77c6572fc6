/*
 * Plain holder for an award entry's type, image name, description and amount.
 */
using UnityEngine;
using Config;

/// <summary>
/// 大奖列表子节点
/// </summary>
public class ChristmasActivityAwardItem : MonoBehaviour {

	public ObjectType type
	{
		set;
		get;
	}
	
	public string imgName{set;get;}
	
	public string itemDes{set;get;}
	
	public int itemAmount {set;get;}
}
