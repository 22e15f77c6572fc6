/*
 * Writes the time left in a challenge into three Text labels. Time left is the info's end time
 * minus the manager's server time, minus the device seconds elapsed since deviceTime.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Model;


public class BannerTimerChallenge : MonoBehaviour{

    public Text[] timeText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void OnDestroy()
    {
     
    }

    public void RefreshTime(Model.ChallengeData.ChallengeInfo info)
    {
        Model.ChallengeData challengeData = Singleton<ChallengeManager>.Instance.challengeData;
        if(challengeData==null)
        {
            return;
        }

        // Example: endTime 5000, sysTime 4000 and 100 s elapsed leave 900 seconds. Negative
        // results are clamped to zero.
        float time = (float)(info.endTime - challengeData.sysTime);
        
        long nowTick = (System.DateTime.Now.Ticks - Singleton<ChallengeManager>.Instance.deviceTime) / TimeSpan.TicksPerSecond;
        time = time - nowTick;

        if (time < 0f)
        {
            time = 0f;
        }

        string[] strs =  Timer.GetCountDownTime3String(time);
        // Labels change only when exactly three strings come back, and timeText must hold at least
        // three entries.
        if(3==strs.Length)
        {
            for(int i=0; i<strs.Length; ++i)
            {
                timeText[i].text = strs[i];
            }
        }
    }

}
