/*
 * Turns single-touch drags on its GameObject into page-swipe commands for a SwipeBase on the same
 * object. Touch down records the start point and sets SwipeBase.isPress. Each drag event forwards
 * the horizontal delta since the previous event to SwipeBase.MoveObj(float), so the pages follow
 * the finger. On drag end, the total displacement from the start point chooses one of three
 * outcomes: snap back through SwipeBase.Reset, turn a page through
 * SwipeBase.MoveObj(MoveDirection), or, during an animation, redirect it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SlipEvent : MonoBehaviour {

    /// <summary>
    /// Position at touch down. Drag end measures the whole swipe from this point.
    /// </summary>
    private Vector3 pos;
    /// <summary>
    /// Position at the previous drag event. It is used only for the per-event delta.
    /// </summary>
    private Vector3 lastPos;

    private float xDistance;
    private float yDistance; 

    public delegate void SlipDelegate(MoveDirection dir);
    public SlipDelegate SlipHandle;

    public delegate void MoveDelegate(float pos);
    public MoveDelegate Movehandle;

    public MoveDelegate ResetHandle;

    /// <summary>
    /// Filled in Start from a SwipeBase on the same GameObject. The touch handlers use it without a
    /// null check.
    /// </summary>
    private SwipeBase swipe;

    /// <summary>
    /// Overload resolution binds SlipHandle to MoveObj(MoveDirection) and Movehandle to
    /// MoveObj(float). ResetHandle goes to Reset.
    /// </summary>
    void Start()
    {
        swipe = GetComponent<SwipeBase>();
        SlipHandle = swipe.MoveObj;
        Movehandle = swipe.MoveObj;
        ResetHandle = swipe.Reset;
    }

    void Awake()
    {
        UUIEventListener.Get(gameObject).onDrag = MyOnDragStart;
        UUIEventListener.Get(gameObject).onDragEnd = MyOnDragEnd;
        UUIEventListener.Get(gameObject).onDown = onDown;
        UUIEventListener.Get(gameObject).onUp = onUp;
    }

    void Update()
    {
    }

    /// <summary>
    /// isPress is set even when there is no touch, so SwipeBase.Slip pauses during any press. The
    /// start positions are recorded only when a touch exists.
    /// </summary>
    void onDown(GameObject obj)
    {
        swipe.isPress = true;
        if (Input.touchCount == 0)
        {
            return;
        }
        pos = Input.touches[0].position;
        lastPos = pos;

    }

    void onUp(GameObject obj)
    {
        swipe.isPress = false;
    }

    /// <summary>
    /// Handles only single-finger drags. For example, lastPos.x 300 and touch x 280 give -20, and
    /// the pages move 20 units left.
    /// </summary>
    public void MyOnDragStart(GameObject obj)
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        xDistance = Input.touches[0].position.x - lastPos.x;
        lastPos = Input.touches[0].position;

        if (Movehandle != null)
        {
            Movehandle(xDistance);
        }

    }

    /// <summary>
    /// xDistance and yDistance here are the totals since touch down, not the last per-event delta.
    /// </summary>
    public void MyOnDragEnd(GameObject obj)
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        xDistance = Input.touches[0].position.x - pos.x;
        yDistance = Input.touches[0].position.y - pos.y;

        MoveDirection dir = MoveDirection.none;

        // An animation is running. A horizontal-dominant swipe restarts it only when the swipe
        // opposes the current slipDir. isSlip is cleared and then set again by MoveLeft or
        // MoveRight. Nothing else is done in this case.
        if (swipe.isSlip)
        {
            if (xDistance <= 0 && Mathf.Abs(xDistance) > Math.Abs(yDistance)  )
            {
                if (swipe.slipDir != MoveDirection.Left)
                {
                    swipe.isSlip = false;

                    dir = MoveDirection.Left;

                    if (SlipHandle != null)
                    {
                        SlipHandle(dir);
                    }
                }
                

            }
            else if (xDistance > 0 && Mathf.Abs(xDistance) > Math.Abs(yDistance) )
            {
                if (swipe.slipDir != MoveDirection.Right)
                {
                    swipe.isSlip = false;

                    dir = MoveDirection.Right;

                    if (SlipHandle != null)
                    {
                        SlipHandle(dir);
                    }
                }
            }
            return;
        }

        // The page-turn threshold is slipSize × distanceRate. For example, 600 × 0.2 gives 120, so
        // a 90-unit swipe snaps back to the current page.
        if (Mathf.Abs(xDistance) < swipe.slipSize * swipe.distanceRate)  
        {
            if (ResetHandle != null)
            {
                ResetHandle(xDistance);
            }
            return;
        }

        // A page turns only when the swipe passes the threshold and is more horizontal than
        // vertical. For example, x -150 and y 40 turn left, and MoveLeft advances curPage.
        if (xDistance < 0 && Mathf.Abs(xDistance) > swipe.slipSize * swipe.distanceRate && Mathf.Abs(xDistance) > Math.Abs(yDistance))
        {
            dir = MoveDirection.Left;

            if (SlipHandle != null)
            {
                SlipHandle(dir);
            }

        }
        else if (xDistance > 0 && Mathf.Abs(xDistance) > swipe.slipSize * swipe.distanceRate && Mathf.Abs(xDistance) > Math.Abs(yDistance))
        {
            dir = MoveDirection.Right;

            if (SlipHandle != null)
            {
                SlipHandle(dir);
            }
        }    
    }
}
