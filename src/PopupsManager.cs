using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the popups. A queued PopupInfo waits until the queued popup before it is closed; one that
/// is not queued opens at once. Either waits while the current scene is not one it applies to, and
/// is dropped when a scene it does not apply to is loaded. Each type opens through its builder,
/// which makes the view and hands it back with Add(view, info).
/// </summary>
public class PopupsManager : Singleton<PopupsManager>
{
    readonly List<PopupInfo> waiting = new List<PopupInfo>();

    readonly List<Popup> popups = new List<Popup>();

    PopupInfo current;

    string currentScene;

    public void Add(PopupInfo info)
    {
        waiting.Add(info);
        OpenNext();
    }

    public void Add(GameObject member, PopupInfo info)
    {
        if (member == null)
        {
            return;
        }
        if (!info.IsApplyScene(currentScene))
        {
            Object.Destroy(member);
            if (info == current)
            {
                current = null;
                OpenNext();
            }
            return;
        }
        if (info.isQueue && current == null)
        {
            current = info;
        }
        Popup popup = member.GetComponent<Popup>();
        if (popup == null)
        {
            popup = member.AddComponent<Popup>();
        }
        popup.info = info;
        popups.Add(popup);
        PopupCanvas canvas = Object.FindObjectOfType<PopupCanvas>();
        if (canvas != null)
        {
            member.transform.SetParent(canvas.transform, false);
            canvas.ShowMask(true);
        }
    }

    public void Remove(GameObject gameObject)
    {
        if (gameObject == null)
        {
            return;
        }
        Popup popup = gameObject.GetComponent<Popup>();
        if (popup != null)
        {
            Closed(popup);
        }
        Object.Destroy(gameObject);
    }

    public void Remove(string name)
    {
        Popup popup = popups.Find(p => p.gameObject.name == name);
        if (popup != null)
        {
            Remove(popup.gameObject);
        }
    }

    public void ChangeSceneClear(string loadScene)
    {
        currentScene = loadScene;
        waiting.RemoveAll(info => !info.IsApplyScene(loadScene));
        if (current != null && !current.IsApplyScene(loadScene))
        {
            current = null;
        }
        foreach (Popup popup in popups.ToArray())
        {
            if (!popup.info.IsApplyScene(loadScene))
            {
                Remove(popup.gameObject);
            }
        }
        OpenNext();
    }

    /// <summary>A popup is gone, by Remove or destroyed with its view: the next one may open.</summary>
    internal void Closed(Popup popup)
    {
        if (!popups.Remove(popup))
        {
            return;
        }
        if (popups.Count == 0)
        {
            PopupCanvas canvas = Object.FindObjectOfType<PopupCanvas>();
            if (canvas != null)
            {
                canvas.ShowMask(false);
            }
        }
        if (popup.info == current)
        {
            current = null;
            OpenNext();
        }
    }

    internal void TouchOutside()
    {
        if (popups.Count > 0)
        {
            Popup top = popups[popups.Count - 1];
            if (top.info.dimissType != PopupInfo.DimissType.kDimissTypeButton)
            {
                Remove(top.gameObject);
            }
        }
    }

    void OpenNext()
    {
        foreach (PopupInfo info in waiting.ToArray())
        {
            if (!info.IsApplyScene(currentScene))
            {
                continue;
            }
            if (info.isQueue)
            {
                if (current != null)
                {
                    continue;
                }
                current = info;
            }
            waiting.Remove(info);
            if (!Open(info) && info == current)
            {
                current = null;
            }
        }
    }

    /// <summary>Starts the builder of the type; false if the type has none.</summary>
    bool Open(PopupInfo info)
    {
        switch (info.type)
        {
            default:
                Log.PrintLogWarring("no popup builder for " + info.type);
                return false;
        }
    }
}
