/*
 * Lines swipe pages side by side, slipSize apart, with the starting page at the origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivitySwipe : SwipeBase
{
    protected override void InitDisplacement(int index)
    {
        if (slipObjs.Length > 1)
            gameObject.AddComponent<SlipEvent>();

        targetPos = new Vector3[slipObjs.Length];
        posCaches = new Vector3[slipObjs.Length];

        for (int i = 0; i < slipObjs.Length; i++)
        {
            if (slipObjs[i] != null)
                slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3((i - index) * slipSize, 0, 0);
        }
        for (int i = 0; i < slipObjs.Length; i++)
        {
            posCaches[i] = new Vector3(i * slipSize, 0, 0);
        }
        curPage = index;
    }
}
