using System;
using UnityEngine;

/// <summary>
/// The slot machines' lever: drag handling through UUIEventListener, its limits, and the callbacks when it is pulled.
/// </summary>
public abstract class TouchMoveBase : MonoBehaviour
{
    protected float minValue;
    protected float maxValue;
    protected float middleValue;
    protected float yMoveDistance;
    protected bool isItween;
    protected bool press;
    protected bool isReset;
    protected Vector2 startFingerPos;
    protected Vector3 originPos;

    public Action StartHandle;
    public Action FinishHandle;

    void Awake()
    {
        UUIEventListener.Get(gameObject).onDrag = Ondrag;
        UUIEventListener.Get(gameObject).onDragEnd = Ondragoff;
    }

    protected void InitPos()
    {
        originPos = transform.position;
        press = false;
        isItween = false;
    }

    protected virtual void Ondrag(GameObject obj)
    {
    }

    protected virtual void Ondragoff(GameObject obj)
    {
    }

    protected virtual void OnExit(GameObject obj)
    {
    }

    /// <summary>
    /// Pulls the lever down by itself, as the auto spin does, then lets it return.
    /// </summary>
    public void AutoRoker()
    {
        isItween = true;
        isReset = true;
        iTween.MoveTo(gameObject, iTween.Hash("position", originPos + new Vector3(0, minValue - maxValue, 0), "time", 0.5f, "oncomplete", "AutoRokerDown", "islocal", false));
    }

    void AutoRokerDown()
    {
        if (FinishHandle != null)
        {
            FinishHandle();
        }
        iTween.MoveTo(gameObject, iTween.Hash("position", originPos, "time", 1f, "oncomplete", "FinishReturn", "islocal", false));
    }

    void FinishReturn()
    {
        isItween = false;
    }
}
