/*
 * Shows a CountdownBanner's remaining seconds as two digit labels, tens and ones. Assigning
 * BannerInfo subscribes to the banner's change event and draws maxTime at once; OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerTimer : MonoBehaviour {

    Text leftText, rightText;

    string leftTextPath = "Timer_3/Text";
    string rightTextPath = "Timer_4/Text";

    CountdownBanner bannerInfo;
    public CountdownBanner BannerInfo 
    {
        get
        {
            return bannerInfo;
        }
        set
        {
            bannerInfo = value;
            bannerInfo.countdownBannerChangeValueHandler += CountdownBannerChangeValue;
            Init();
        }
    }
	// Use this for initialization
	void Start () {
	
	}


    public void Init()
    {
        if (null == leftText)
        {
            leftText = this.gameObject.transform.FindChild(leftTextPath).gameObject.GetComponent<Text>();
        }
        if (null == rightText)
        {
            rightText = this.gameObject.transform.FindChild(rightTextPath).gameObject.GetComponent<Text>();
        }

        // Fractions are cut off before the split. Example: maxTime 10 shows 1 and 0, and 9.7 shows
        // 0 and 9.
        int time = (int)bannerInfo.maxTime;
        leftText.text = (time / 10).ToString();
        rightText.text = (time % 10).ToString();
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Uses the same split as Init. Runs each time the banner raises
    /// countdownBannerChangeValueHandler, so Init must have found the labels first.
    /// </summary>
    public void CountdownBannerChangeValue(float time)
    {
        int timeint = (int)time;
        leftText.text = (timeint / 10).ToString();
        rightText.text = (timeint % 10).ToString();
    }

    void OnDestroy()
    {
        // bannerInfo is null if BannerInfo was never assigned.
        if (null != bannerInfo)
        {
            bannerInfo.countdownBannerChangeValueHandler -= CountdownBannerChangeValue;
        }
    }
}
