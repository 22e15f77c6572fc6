/*
 * Shows the current time as hours and minutes in a Text component and refreshes it at each minute
 * boundary. RefreshText reschedules itself through ScheduledDispatcher, and OnDestroy discards any
 * pending call for this object.
 */
using UnityEngine;
public class TimeText : MonoBehaviour {
    const long MINUTE_AS_SEC = 60;
    private long timeStamp;                 // 时间戳
    private UnityEngine.UI.Text timeText;
	// Use this for initialization
	void Start () {
        timeText = gameObject.GetComponent<UnityEngine.UI.Text>();
        RefreshText();
	}
	
    private void RefreshText() {
        // With no Text component nothing is scheduled, so the clock never starts.
        if (timeText != null) {
            timeStamp = ApplicationManager.GetTimeStamp();

            timeText.text = LocalizeTime.TimeFormatHM(timeStamp);

            // The delay runs to the next whole minute. A timestamp of 125 gives 60 - 125 % 60 =
            // 55, so the next refresh lands on 180.
            Singleton<ScheduledDispatcher>.Instance.Dispatch(this, MINUTE_AS_SEC - timeStamp %  MINUTE_AS_SEC, 
                new Handlers.ScheduleHandler(() =>
                {
                    RefreshText();
                    return;
                }
                ));

        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        Singleton<ScheduledDispatcher>.Instance.Discard(this);
    }
}
