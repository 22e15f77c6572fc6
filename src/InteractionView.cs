/*
 * Grid of interactions the local player can send toward the player uid. Start loads the
 * InteractionCell prefab from playerinfoview. LoadInteractions then builds one cell per id in
 * ChatMessageLayerManager.interactionIds under content, each carrying a message in the form source
 * seat|target seat|id.
 */
using UnityEngine;

/// <summary>
/// 玩家互动画面
/// </summary>
public class InteractionView : MonoBehaviour {

    public GameObject content;

    public uint uid;
    private GameObject interactionPrefs;

	void Start () {

        if (interactionPrefs == null)
        {
            MonoBehaviorSingleton<AssetManager>.Instance.GetAssetBundle<GameObject>("InteractionCell", "playerinfoview", (requester) =>
            {
                if (requester != null && this != null)
                {
                    UnityEngine.Object obj = requester.GetObject("InteractionCell");

                    if (obj != null)
                    {
                        interactionPrefs = obj as GameObject;
                        LoadInteractions();
                    }
                }

            });
        }
	}

    void Update()
    {
    }

    private void LoadInteractions()
    {
        int[] interactionIds = ChatMessageLayerManager.interactionIds;

        for (int i = 0; i <interactionIds.Length; i++)
        {
            // Id 6 uses the interaction_img_ sprite name and every other id uses interaction_. For
            // example, id 3 loads interaction_3 and id 6 loads interaction_img_6.
            if(interactionIds[i] == 6)
            {
                LoadInteractionCell(interactionIds[i], "interaction_img_" + interactionIds[i], content);
            }
            else
            {
                LoadInteractionCell(interactionIds[i], "interaction_" + interactionIds[i], content);
            }
        }
        
    }

    private void LoadInteractionCell(int interactionId, string spritePath,GameObject parent)
    {
        if (parent != null)
        {
            // 100 stays as the seat number when a player isn't found in the room. For example, a
            // local player in seat 2 sending id 5 to a uid with no status produces 2|100|5.
            byte targetSeatNo = 100;
            byte sourceSeatNo = 100;

            Model.PlayerStatusInfo pInfo = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(uid);

            if (pInfo != null)
            {
                targetSeatNo = pInfo.seatNo;
            }

            pInfo = Singleton<RoomDataCenter>.Instance.players.GetPlayerStatusInfo(Singleton<Player>.Instance.UserId);

            if (pInfo != null)
            {
                sourceSeatNo = pInfo.seatNo;
            }

            // Each cell is cloned from the prefab loaded in Start. Its scale is copied before
            // SetParent with worldPositionStays false, so the clone keeps the parent's scale as
            // its local scale.
            GameObject cell = GameObject.Instantiate<GameObject>(interactionPrefs);

            InteractionController iController = cell.GetComponent<InteractionController>();

            iController.msg = sourceSeatNo + "|" + targetSeatNo + "|" + interactionId;
            iController.uid = uid;

            cell.GetComponent<InteractionCell>().Refresh(spritePath);

            
            cell.transform.localScale = parent.transform.localScale;

            cell.transform.SetParent(parent.transform, false);

        }
    }

}
