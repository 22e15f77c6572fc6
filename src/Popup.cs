using UnityEngine;

/// <summary>
/// Marks an open popup and keeps the PopupInfo it was opened for; tells PopupsManager when the
/// view is destroyed.
/// </summary>
public class Popup : MonoBehaviour
{
    internal PopupInfo info;

    void OnDestroy()
    {
        Singleton<PopupsManager>.Instance.Closed(this);
    }
}
