/*
 * Fills the chip store list. Start requests the StoreMoney prefab from the store bundle, and the
 * load callback builds one ChipCell per chip product id under content. The callback checks this !=
 * null, so a view destroyed during the load builds nothing.
 */
using UnityEngine;

public class ChipsView : MonoBehaviour
{
    public GameObject content;
    GameObject cellPrefs;

    public Material[] storeMaterialList_chip;
	void Start ()
    {
        if (cellPrefs == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("StoreMoney", "store", this, delegate (AssetLoadRequest requester)
            {
                if (requester != null && this!=null)
                {
                    var prefab = requester.GetObject("StoreMoney");
                    if (prefab != null)
                    {
                        cellPrefs = prefab as GameObject;
                        RefreshViews();
                    }
                }
            });
        }
    }

    void Update ()
    {
	
	}

    void RefreshViews()
    {
        string[] datas = Singleton<ProductIds>.Instance.chipProductIds();
        for (int i = 0; i < datas.Length; i++)
        {
            var go = GameObject.Instantiate(cellPrefs);
            go.transform.localScale = content.transform.localScale;
            go.transform.SetParent(content.transform, false);
            var chipCell = go.GetComponent<ChipCell>();
            chipCell.index = i;
            // Maps display slot to product index: slot 0 gets 2, slot 1 gets 0, slot 2 gets 1, and
            // from slot 3 on the index equals the slot. The first three products therefore appear
            // in the order 2, 0, 1, and the list needs at least three ids.
            if (i == 0)
            {
                chipCell.posIndex = 2;
            }
            else if (i <= 2)
            {
                chipCell.posIndex = i - 1;
            }
            else
            {
                chipCell.posIndex = i;
            }
            chipCell.productId=Singleton<ProductIds>.Instance.chipProductIds()[chipCell.posIndex];
            chipCell.isChip = true;
            // The first slot gets the seller flag and the last slot the deal flag; with one id,
            // only the seller flag is shown.
            if (i==0)
            {
                chipCell.ShowFlag(0);
            }
            else if (i == datas.Length-1)
            {
                chipCell.ShowFlag(1);
            }
            chipCell.SetSprite(storeMaterialList_chip[chipCell.posIndex]);
        }
    }
}
