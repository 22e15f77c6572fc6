// Stand-in for the iTween tweening library: MoveTo and Hash only. A tween is a component on the
// moved object that goes from where the object is to "position" in "time" seconds of the engine's
// frames ("islocal": the local position, else the world position), eased by "easetype", and then
// calls the method "oncomplete" (private ones and those of base classes too) on the components of
// "oncompletetarget" (default: the moved object).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        linear,
    }

    Hashtable args;
    Vector3 from;
    float elapsed;
    bool running;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        target.AddComponent<iTween>().args = args;
    }

    bool IsLocal
    {
        get { return args.ContainsKey("islocal") && (bool)args["islocal"]; }
    }

    void Update()
    {
        if (!running)
        {
            running = true;
            from = IsLocal ? transform.localPosition : transform.position;
        }
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        Vector3 to = (Vector3)args["position"];
        Vector3 at = from + (to - from) * Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad, t);
        if (IsLocal)
        {
            transform.localPosition = at;
        }
        else
        {
            transform.position = at;
        }
        if (t >= 1f)
        {
            Destroy(this);
            Complete();
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad:
                return t * t;
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default:
                return t;
        }
    }

    void Complete()
    {
        string method = args["oncomplete"] as string;
        GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
        MonoBehaviour receiver = target.GetComponent<MonoBehaviour>();
        if (method != null && receiver != null)
        {
            receiver.SendMessage(method);
        }
    }
}
