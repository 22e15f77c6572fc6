using UnityEngine;
using UnityEngine.UI;

public class BannerCanvas : MonoBehaviour
{

    [SerializeField]
    private GameObject bannerLayerParent;

    public bool initialized = false;

    // Use this for initialization
    void Start()
    {
        if (null == bannerLayerParent)
        {
            Debug.LogWarning("bannerLayerParent is null");
            return;
        }
        //set ref
        Singleton<BannerManager>.Instance.bannerLayerParent = this.bannerLayerParent;

        initialized = true;

    }

    // Update is called once per frame
    void Update()
    {

    }
}
