/*
 * One interaction icon. Refresh loads the named sprite from the interactionimage bundle and puts
 * it on this object's Image, tinting it gray when the player's GameEmticons count is zero or
 * below. The this != null check skips cells that were destroyed before the asset arrived.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家互动画面
/// </summary>
public class InteractionCell : MonoBehaviour {

    private string spritePath;

	void Start () 
    {

	}

    public void Refresh(string path)
    {
        spritePath = path;

        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(spritePath, "interactionimage", (requester) => 
        {
            if (requester != null && this!=null)
            {
                Sprite sprite = requester.GetSprite(spritePath);

                if (sprite != null)
                {
                    gameObject.GetComponent<Image>().sprite = sprite;

                    if (Singleton<Player>.Instance.GameEmticons <= 0)
                    {
                        gameObject.GetComponent<Image>().color = Color.gray;
                    }
                    
                }
                else
                {
                    Log.PrintLog("aaaaaaaaaaaaaaaaaaaaaaa" +spritePath);
                }
            }
          
        });
    }
    	
	// Update is called once per frame
	void Update () {
	
	}

   
}
