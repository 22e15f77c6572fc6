/*
 * Shows table cards on 3D objects. pokers and pokersTexture are paired by index: the first is
 * toggled visible, and the second carries the SkinnedMeshRenderer whose texture and emission tint
 * change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Card3DController : MonoBehaviour {
    public List<GameObject> pokers;//撲克牌物件
    public List<GameObject> pokersTexture;//牌桌面上還原的idx，與pokers沒有重疊
    public Card3DController()
    {

    }

    void Awake()
    {
        // Runs in Awake so every card is hidden and untinted before any ShowPoker call.
        Reset();
    }

    void Start()
    {
    }

    public void Reset()
    {
        foreach (var p in pokers)
        {
            p.SetActive(false);
        }
        ResetPokersColor();
    }

	public void ShowPoker ( int index, Poker p )
	{
        // Only pokers is bounds-checked, so pokersTexture must be at least as long.
        if (index >= pokers.Count) { return; }
		var obj = pokers[ index ];
		var texture = pokersTexture[ index ];
        obj.SetActive(true);

		var pokerName = Poker.PokerPictureName( p );

		MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(
			pokerName, "pokers", this, delegate(AssetLoadRequest request) 
		{
			// this != null uses Unity's destroyed-object check, so a controller destroyed during
			// the load is skipped.
			if (request != null && this != null)
			{
				Sprite sprite = request.GetSprite(pokerName);
				if (sprite != null)
				{
					var renderer = texture.GetComponent<SkinnedMeshRenderer>();
					if (renderer != null)
					{
						renderer.material.mainTexture = sprite.texture;
					}
				}
			}
		});
    }

    public void ChangePokerToDark(int index)
    {
        if (pokersTexture.Count > index)
        {
            var p = pokersTexture[index];
            var renderer = p.GetComponent<SkinnedMeshRenderer>();
            // Darkens one card by setting the material's _EmisColor; ResetPokersColor sets it back
            // for all cards.
            renderer.material.SetColor("_EmisColor", new Color(0.3882353f, 0.33333334f, 0.33333334f, 1f));
        }
    }

    public void ResetPokersColor()
    {
        foreach (var p in pokersTexture)
        {
            var renderer = p.GetComponent<SkinnedMeshRenderer>();
            renderer.material.SetColor("_EmisColor", new Color(0.8352941f, 0.8352941f, 0.8352941f, 0f));
        }
    }
	
	void Update () 
	{
	
	}

}
