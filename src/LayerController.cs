/*
 * Base for table layers. Every live layer is kept in a static list. When the room event system
 * fires a reload, a layer destroys its tracked objects and calls Reload, and after the player sits
 * down all layers can be laid out again at once. Subclasses override the four empty hooks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 牌桌各层的基类：层上的对象、房间重新加载和自己坐下时的重新布局
/// </summary>
public class LayerController : MonoBehaviour
{
    public static string category = "roomlayers";
    private static List<LayerController> layers = new List<LayerController>();
    protected List<GameObject> objects = new List<GameObject>();

    void Awake()
    {
        layers.Add(this);
        Singleton<RoomEventSystem>.Instance.reloadRoomHandler += ReloadLayer;
    }

    void OnDestroy()
    {
        layers.Remove(this);
        Singleton<RoomEventSystem>.Instance.reloadRoomHandler -= ReloadLayer;
        RemoveHandlers();
        Clear();
    }

    private void ReloadLayer()
    {
        ClearOtherObjects(objects);
        Reload();
    }

    /// <summary>
    /// 自己坐下后各层按新的座位重新布局
    /// </summary>
    public static void SelfSitdownLayers()
    {
        // Iterates over a copy, so layers created or destroyed during a SelfSitdown do not break
        // the loop.
        foreach (LayerController layer in layers.ToArray())
        {
            layer.SelfSitdown();
        }
    }

    protected void CreatLayoutObject(GameObject obj)
    {
        objects.Add(obj);
    }

    protected void ClearOtherObjects(List<GameObject> others)
    {
        foreach (GameObject obj in others)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }
        // Clearing the list keeps destroyed objects from being handled again.
        others.Clear();
    }

    public virtual void Reload()
    {
    }

    public virtual void SelfSitdown()
    {
    }

    public virtual void RemoveHandlers()
    {
    }

    public virtual void Clear()
    {
    }
}
