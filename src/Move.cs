using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the object's RectTransform in a straight line from one anchored position to another over
/// the given time (after an optional delay), then calls back with the object.
/// </summary>
public class Move : MonoBehaviour
{
    public void MoveTo(Vector2 fromPosition, Vector2 toPosition, float durationTime, Action<GameObject> animationComplated)
    {
        MoveTo(fromPosition, toPosition, durationTime, 0f, animationComplated);
    }

    public void MoveTo(Vector2 fromPosition, Vector2 toPosition, float durationTime, float delay, Action<GameObject> animationComplated)
    {
        StopAllCoroutines();
        StartCoroutine(Moving(fromPosition, toPosition, durationTime, delay, animationComplated));
    }

    IEnumerator Moving(Vector2 fromPosition, Vector2 toPosition, float durationTime, float delay, Action<GameObject> animationComplated)
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = fromPosition;
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        float start = Time.time;
        while (Time.time - start < durationTime)
        {
            float t = (Time.time - start) / durationTime;
            rect.anchoredPosition = new Vector2(Mathf.Lerp(fromPosition.x, toPosition.x, t), Mathf.Lerp(fromPosition.y, toPosition.y, t));
            yield return null;
        }
        rect.anchoredPosition = toPosition;
        if (animationComplated != null)
        {
            animationComplated(gameObject);
        }
    }
}
