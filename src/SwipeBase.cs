/*
 * Shared base for paged horizontal swipe views that move every object in slipObjs together.
 * InitDisplacement caches each object's starting anchored position and adds a SlipEvent when there
 * are at least two objects. SlipEvent drives MoveObj(float) while dragging, and
 * MoveObj(MoveDirection) or Reset when the drag ends. Those calls set curPage, slipDir and
 * targetPos, then set isSlip. Slip then moves the objects toward targetPos each frame while isSlip
 * is true and isPress is false, fading them if enabled. When all objects arrive it clears isSlip
 * and invokes callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class SwipeBase : BaseView
{
    public bool isHasBoundary;
    public bool isChangeTransparency;
    /// <summary>
    /// Units per second. Slip multiplies it by Time.deltaTime.
    /// </summary>
    public float slipSpeed;//滑動速度
    /// <summary>
    /// Fraction of slipSize a released swipe must exceed to turn a page.
    /// </summary>
    public float distanceRate;//滑動間距
    [HideInInspector]
    public MoveDirection slipDir;//方向
    [HideInInspector]
    public int curPage;//当前页码
    [HideInInspector]
    public bool isSlip;//是否滑动
    [HideInInspector]
    public bool isPress;
    /// <summary>
    /// Width of one page. The target for page n is each cached position shifted by -n × slipSize.
    /// </summary>
    public float slipSize;//滑动距离
    public GameObject[] slipObjs;
    [HideInInspector]
    public Vector3[] posCaches;//缓存位置
    [HideInInspector]
    public Vector3[] targetPos;//目标位置
    public Action callback;

    /// <summary>
    /// Set when a move is requested past the first or last page while isHasBoundary is true. Slip
    /// then moves at a tenth of the normal speed back to the same page.
    /// </summary>
    private bool isCurrentBoundary;

    /// <summary>
    /// Scales by Time.deltaTime, so each call advances one frame of motion. Each object either
    /// lands on its target when the next step would reach or pass it, or takes the step.
    /// </summary>
    protected virtual void Slip()
    {
        if (isSlip && !isPress)
        {
            byte arrivedCount = 0;
            for (int i = 0; i < targetPos.Length; i++)
            {
                if (isCurrentBoundary)
                {
                    // Boundary bounce: the step is 0.1 × slipSpeed × deltaTime. The alpha is held
                    // at 0.5 until arrival.
                    Vector3 nextPos = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(0.1f * slipSpeed * Time.deltaTime, 0, 0) * ((int)slipDir);

                    // Overshoot test. Leftward motion is finished once the step would reach or
                    // pass the target x, and rightward motion likewise, so objects never go past
                    // targetPos.
                    if ((slipDir == MoveDirection.Left && targetPos[i].x >= nextPos.x) || (slipDir == MoveDirection.Right && targetPos[i].x <= nextPos.x))
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = targetPos[i];
                        if (isChangeTransparency)
                        {
                            slipObjs[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        }
                        arrivedCount++;
                    }
                    else
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = nextPos;

                        if (isChangeTransparency)
                        {
                            slipObjs[i].GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                        }
                    }
                }
                else
                {
                    Vector3 nextPos = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(slipSpeed * Time.deltaTime, 0, 0) * ((int)slipDir);

                    if ((slipDir == MoveDirection.Left && targetPos[i].x >= nextPos.x) || (slipDir == MoveDirection.Right && targetPos[i].x <= nextPos.x))
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = targetPos[i];
                        if (isChangeTransparency)
                        {
                            slipObjs[i].GetComponent<Image>().color = new Color(1, 1, 1, 1);
                        }
                        arrivedCount++;
                    }
                    else
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = nextPos;

                        float distance = Vector3.Distance(slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D, targetPos[i]);
                        // Fade by remaining distance. With slipSize 600, a distance of 300 gives
                        // alpha 0.5. A distance of 30 is not above 60, so it takes the else branch
                        // and gives (600 − 30) / 600 = 0.95.
                        if (distance > (slipSize / 10f) && distance < slipSize)
                        {
                            if (isChangeTransparency)
                            {
                                slipObjs[i].GetComponent<Image>().color = new Color(1, 1, 1, distance / (slipSize));
                            }
                        }
                        else 
                        {
                            if (isChangeTransparency)
                            {
                                slipObjs[i].GetComponent<Image>().color = new Color(1, 1, 1, (slipSize - distance) / (slipSize));
                            }
                        }
                    }
                }

                // arrivedCount can equal the array length only on the last index, once every
                // object has arrived this frame. The callback then fires once per finished
                // animation.
                if (arrivedCount == slipObjs.Length)
                {
                    isSlip = false;
                    if (isHasBoundary)
                    {
                        isCurrentBoundary = false;
                    }
                    if (callback != null)
                    {
                        callback();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Must run before any swipe handling, because SlipEvent and Slip index targetPos and
    /// posCaches. A single object gets no SlipEvent, so no swipe input is produced.
    /// </summary>
    protected virtual void InitDisplacement(int index = 0)
    {
        if (slipObjs.Length > 1)
        {
            this.gameObject.AddComponent<SlipEvent>();
        }

        targetPos = new Vector3[slipObjs.Length];
        posCaches = new Vector3[slipObjs.Length];
        for (int i = 0; i < slipObjs.Length; i++)
        {
            posCaches[i] = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D;
        }
    }

    /// <summary>
    /// A left swipe shows the next page. On the last page curPage stays the same and slipDir
    /// becomes Right, so Slip carries the dragged pages back. For example, curPage 1, slipSize 600
    /// and 3 pages give curPage 2 and targets at cached x − 1200.
    /// </summary>
    private void MoveLeft()
    {
        if (curPage == slipObjs.Length - 1)
        {
            slipDir = MoveDirection.Right;
            if (isHasBoundary)
            {
                isCurrentBoundary = true;
            }
        }
        else
        {
            curPage++;
            slipDir = MoveDirection.Left;
        }
        for (int i = 0; i < targetPos.Length; i++)
        {
            targetPos[i] = posCaches[i] + new Vector3(-curPage * slipSize, 0, 0);
        }
        isSlip = true;
    }

    /// <summary>
    /// Mirror of MoveLeft. On page 0 the pages are pulled back leftward to the page 0 targets, and
    /// otherwise curPage is decremented.
    /// </summary>
    private void MoveRight()
    {                
        if (curPage == 0)
        {
            slipDir = MoveDirection.Left;
            if (isHasBoundary)
            {
                isCurrentBoundary = true;
            }
        }
        else
        {           
            slipDir = MoveDirection.Right;
            curPage--;
        }

        for (int i = 0; i < targetPos.Length; i++)
        {
            targetPos[i] = posCaches[i] + new Vector3(-curPage * slipSize, 0, 0);
        }
        isSlip = true;
    }

    /// <summary>
    /// Drag following. On page 0 only leftward deltas move the objects; on the last page only
    /// rightward ones do. Middle pages accept any delta. A single-object list always takes the page
    /// 0 branch.
    /// </summary>
    public void MoveObj(float x)
    {
        if (curPage == 0)
        {
            if (slipObjs[0].GetComponent<RectTransform>().anchoredPosition3D.x > (slipSize * 0.55f))
            {
                if (x <= 0)
                {
                    for (int i = 0; i < slipObjs.Length; i++)
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(x, 0, 0);
                    }
                }
            }
            else
            {
                if (x < 0)
                {
                    for (int i = 0; i < slipObjs.Length; i++)
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(x, 0, 0);
                    }
                }
            }

            return;
        }

        // Last page: a leftward drag is ignored, so the view cannot be pulled past its final page.
        if (curPage == (slipObjs.Length - 1))
        {
            if (slipObjs[slipObjs.Length - 1].GetComponent<RectTransform>().anchoredPosition3D.x < (slipSize * 0.45f))
            {
                if (x >= 0)
                {
                    for (int i = 0; i < slipObjs.Length; i++)
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(x, 0, 0);
                    }
                }
            }
            else
            {
                if (x > 0)
                {
                    for (int i = 0; i < slipObjs.Length; i++)
                    {
                        slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(x, 0, 0);
                    }
                }
            }
            return;
        }


        // Middle pages shift every object by the raw delta.
        for (int i = 0; i < slipObjs.Length; i++)
        {
            slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D = slipObjs[i].GetComponent<RectTransform>().anchoredPosition3D + new Vector3(x, 0, 0);
        }
    }

    /// <summary>
    /// Snap back to the current page. The animation direction comes from whether the current page's
    /// object is left of its target (then it moves Right) or not (then Left). The argument is not
    /// read.
    /// </summary>
    public void Reset(float x)
    {
        if(slipObjs[curPage].GetComponent<RectTransform>().anchoredPosition3D.x <= posCaches[curPage].x - curPage * slipSize)
        {
            slipDir = MoveDirection.Right;
        }
        else
        {
            slipDir = MoveDirection.Left;
        }

        for (int i = 0; i < targetPos.Length; i++)
        {
            targetPos[i] = posCaches[i] + new Vector3(-curPage * slipSize, 0, 0);
        }
        isSlip = true;
    }


    /// <summary>
    /// Dispatches a completed swipe. Any value other than Left or Right is ignored.
    /// </summary>
    public void MoveObj(MoveDirection dir)
    {
        switch (dir)
        {
            case MoveDirection.Left:
                MoveLeft();
                break;
            case MoveDirection.Right:
                MoveRight();
                break;
            default:
                break;
        }
    }
}
