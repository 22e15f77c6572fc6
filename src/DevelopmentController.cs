using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Model;

/// <summary>
/// Lets a hidden sequence of button presses switch the server the client talks to. Pressing
/// BeginEnd starts a sequence and an eight-second timeout, and each press of 1 to 4 appends its
/// name. A second BeginEnd closes the sequence and applies it through ResetServerStatus. The result
/// goes into DevelopmentManager's statics and PlayerPrefs, which DevelopmentManager reads back in
/// Awake.
/// </summary>
public class DevelopmentController : MonoBehaviour
{
    #region Attributes
    [SerializeField]
    private Button beginEnd;
    [SerializeField]
    private Button btn1;
    [SerializeField]
    private Button btn2;
    [SerializeField]
    private Button btn3;
    [SerializeField]
    private Button btn4;
    private bool touchBegin = false;
    public const string key = "ServerStatus";
    public const string keyError = "ErrorPopup";
    /// <summary>
    /// Accumulates pressed names joined by underscores, e.g. BeginEnd, 4, 3, 2, 1, BeginEnd builds
    /// "BeginEnd_4_3_2_1_BeginEnd".
    /// </summary>
    private string developmentString = string.Empty;
    private static Dictionary<string, int> sz;


    #endregion

    #region Function
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TouchedButton(string btnName)
    {
        switch (btnName)
        {
            case "BeginEnd":
                if (touchBegin)
                {
                    touchBegin = false;
                    developmentString = developmentString + "_" + btnName;
                    // Stopping coroutines cancels the pending timeout before the sequence is
                    // applied.
                    StopAllCoroutines();
                    ResetServerStatus();
                }
                else
                {
                    touchBegin = true;
                    developmentString = btnName;
                    StartCoroutine(TimeOut());
                }
                break;
            case "1":
            case "2":
            case "3":
            case "4":
                // Digits are appended even when no sequence was started; the next BeginEnd that
                // opens a sequence overwrites the string and discards them.
                developmentString = developmentString + "_" + btnName;
                break;
        }        
    }

    /// <summary>
    /// 重设服务器状态
    /// </summary>
    void ResetServerStatus()
    {
        // The first three sequences each choose a server; the fourth only turns error popups on
        // and keeps the current server. Any other sequence changes neither but still runs the
        // steps below.
        if (developmentString == "BeginEnd_1_2_3_4_BeginEnd")
        {
            DevelopmentManager.server = ServerStatus.Formal;

            DevelopmentManager.ErrorPopup = false;
            PlayerPrefs.SetInt(keyError, 0);
        }
        else if(developmentString == "BeginEnd_4_3_2_1_BeginEnd")
        {
            DevelopmentManager.server = ServerStatus.Local;

            DevelopmentManager.ErrorPopup = true;
        }
        else if(developmentString == "BeginEnd_4_3_1_2_BeginEnd")
        {
            DevelopmentManager.server = ServerStatus.Test;

            DevelopmentManager.ErrorPopup = true;
        }
        else if(developmentString == "BeginEnd_4_1_2_3_BeginEnd")
        {
            DevelopmentManager.ErrorPopup = true;
			int errorPopupPref = (DevelopmentManager.ErrorPopup)? 1:0;
			PlayerPrefs.SetInt(keyError, errorPopupPref);
			PlayerPrefs.Save(); 

        }

		// Every closed sequence, matching or not, clears the player token, stores the current
		// server in PlayerPrefs, and points the AMF gateway at the address for that server.
		Singleton<Player>.Instance.Token = null;

        PlayerPrefs.SetInt (key, (int)DevelopmentManager.server);
        PlayerPrefs.Save(); 
		MonoBehaviorSingleton<AMFManager>.Instance.ac.Gateway = ServerAddressManager.GetAmfUrl();
    }

    private IEnumerator TimeOut()
    {
        // If the sequence is not closed within 8 seconds it is dropped and BeginEnd starts a new
        // one.
        yield return new WaitForSeconds(8);
        touchBegin = false;
        developmentString = string.Empty;
        
    }

    #endregion
}
