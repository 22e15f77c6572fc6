/*
 * Pools scrolling text objects: recycled objects are handed out oldest first, and a new copy of
 * the template is made under parentNode only when the pool is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveTextCache : MonoBehaviour
{

    #region 变量

    [SerializeField]
    private Text textTemplate;
    [SerializeField]
    private Transform parentNode;
    public List<GameObject> cacheList = new List<GameObject>();

    #endregion

    #region 方法

    // Use this for initialization
    void Awake()
    {
        if (!textTemplate || !parentNode)
        {
            Debug.LogWarning("textTemplate -" + textTemplate + ",parentNode- " + parentNode);
        }
    }


    public void AddToCache(GameObject obj)
    {
        // Null objects are ignored, so the pool never hands back null from the list.
        if (obj != null)
        {
            cacheList.Add(obj);
        }
    }

    public GameObject GetFromCache()
    {
        if (cacheList.Count > 0)
        {
            GameObject obj = cacheList[0];
            // Taking index 0 and shifting the rest down makes the pool first in, first out.
            cacheList.Remove(obj);
            return obj;
        }
        GameObject gameObj = GameObject.Instantiate(textTemplate.gameObject);
        // Passing false keeps the template's local layout instead of its world position.
        gameObj.transform.SetParent(parentNode, false);
        return gameObj;
    }


    #endregion
}
