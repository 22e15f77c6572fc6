/*
 * Flies an interactive-emoticon image from fromPosition to toPosition, then shows an animation
 * prefab at the landing point. Start loads the sprite and begins both the one-second move and the
 * prefab load. Whichever finishes first, the prefab only appears once the flight is over, which
 * isFlyOver tracks. The flying object destroys itself on landing.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 互动表情数值控制
/// </summary>
public class InteractionExpressFly : MonoBehaviour {
    public Vector2 fromPosition;
    public Vector2 toPosition;
    //人物预制物
    public string interactionId;
    //父物体
    public GameObject parent;
    //是否是左边的人
    public bool isLeft;
    //互动动画道具
    private GameObject interactionObj;
    private bool isFlyOver;
    private string prefsName = string.Empty;
    void Start() {
        float durationTime = 1f;

        string spritePath = "interaction_" + interactionId;
        // For ids 3, 6 and 7 the image is mirrored about Y when the target is not on the left.
        // toPosition is lowered by 15 before the move starts.
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<Texture2D>(spritePath, "interactionimage", (requester) => {
            if (requester != null && this != null) {
                gameObject.GetComponent<Image>().sprite = requester.GetSprite(spritePath);
                gameObject.GetComponent<Image>().enabled = true;
                if (interactionId.Equals("3") || interactionId.Equals("6") || interactionId.Equals("7")) {
                    if (!isLeft) {
                        gameObject.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 180, 0);
                    }
                }
                prefsName = "Interaction_express_" + interactionId;
                toPosition.y -= 15;
                Move move = gameObject.GetComponent<Move>();
                move.MoveTo(fromPosition, toPosition, durationTime, AnimationComplated);
                GetInteraction(prefsName);
            }
        });
    }
    /// <summary>
    /// If the prefab arrived during the flight, it was created inactive and is now placed and
    /// shown; if it has not arrived, a new request is made.
    /// </summary>
    void AnimationComplated(GameObject moveObject) {
        isFlyOver = true;
        Destroy(gameObject);       //移动结束删除掉自己
        if (interactionObj != null) {
            if (!interactionObj.activeInHierarchy) {
                interactionObj.GetComponent<RectTransform>().anchoredPosition = toPosition;
                interactionObj.SetActive(true);
            }
        } else {
            GetInteraction(prefsName);
        }
    }
    /// <summary>
    /// The bundle name is the lower-cased prefab name, registered with ChatManager and stored on
    /// the prefab's AnimUnload. The offsets add to the earlier -15: id 12 lands 40 right and 68
    /// above the original target, and other ids 2 below it. The prefab is created active only if
    /// the flight has already ended.
    /// </summary>
    private void GetInteraction(string prefsName){
        var bundleName = prefsName.ToLower();
        Singleton<ChatManager>.Instance.AddDictionary(bundleName);
        MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>(prefsName, bundleName, (requester) => {
                if(requester != null && this != null) {
                    var prefs = requester.GetObject(prefsName);
                    if(prefs != null) {
                        interactionObj = Instantiate(prefs) as GameObject;
                        interactionObj.transform.SetParent(parent.transform, false);
                        if (interactionId.Equals("12")) {
                            toPosition.x += 40;
                            toPosition.y += 70;
                        }
                        toPosition.y += 13;
                        interactionObj.GetComponent<RectTransform>().anchoredPosition = toPosition;
                        interactionObj.SetActive(isFlyOver);
                        interactionObj.GetComponent<AnimUnload>().key = bundleName;
                        if (interactionId.Equals("3") && !isLeft) {
                            interactionObj.GetComponent<RectTransform>().rotation = Quaternion.Euler(0, 180, 0);
                        }
                    }
                }
        });
        
    }
    // Update is called once per frame
    void Update() {

    }
}
