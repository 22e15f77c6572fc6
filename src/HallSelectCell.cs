/*
 * Unity component for a menu cell that deactivates its assigned animation object once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HallSelectCell : MonoBehaviour
{

    public GameObject animationObj;
    public Image animationBg;
    public Text itemTv;
    public string itemTag = string.Empty;

    // Use this for initialization
    void Start()
    {
        // An unassigned animation object is skipped, so cells without one still start.
        if(animationObj != null)
        {
            animationObj.gameObject.SetActive(false);
        }
    }
}
