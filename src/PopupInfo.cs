using System.Collections.Generic;

/// <summary>
/// What PopupsManager is asked to open: the popup's type, whether it waits its turn in the queue,
/// how it is dismissed and the scenes it may show in (every scene unless reset).
/// </summary>
public class PopupInfo
{
    public enum DimissType
    {
        kDimissTypeTouchOutside,
        kDimissTypeButton,
    }

    static readonly string[] allScenes = { "Login", "Hall", "Roomlist", "Room", "Competition", "BigSlotScene" };

    public PopupType type;

    public bool isQueue = true;

    public DimissType dimissType;

    readonly List<string> applyScenes = new List<string>(allScenes);

    internal bool IsApplyScene(string scene)
    {
        return scene == null || applyScenes.Contains(scene);
    }

    void ResetApplyScenes(params string[] scenes)
    {
        applyScenes.Clear();
        applyScenes.AddRange(scenes);
    }

    public void ResetApplyScenes_NoInLogin()
    {
        ResetApplyScenes(allScenes);
        applyScenes.Remove("Login");
    }

    public void ResetApplyScenes_OnlyInRoom()
    {
        ResetApplyScenes("Room");
    }

    public void ResetApplyScenes_OnlyInHall()
    {
        ResetApplyScenes("Hall");
    }

    public void ResetApplyScenes_OnlyInBigSlot()
    {
        ResetApplyScenes("BigSlotScene");
    }
}
