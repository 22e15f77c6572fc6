/*
 * Holds the server choice and the error popup flag as statics for the whole game, and restores
 * them in Awake from the PlayerPrefs keys written by DevelopmentController.
 */
using UnityEngine;

public class DevelopmentManager : MonoBehaviorSingleton<DevelopmentManager>
{
    #region Attributes
    public static bool ErrorPopup;

	// 判斷Server狀態
    public static ServerStatus server = ServerStatus.Formal;

    #endregion

    #region Function
    void Awake()
    {
		// Server 狀態
        server = (ServerStatus)PlayerPrefs.GetInt(DevelopmentController.key);

        int errorPopupPref = PlayerPrefs.GetInt(DevelopmentController.keyError);
        if(errorPopupPref == 1)
        {
            ErrorPopup = true;
        }
        // Local and Test turn error popups on whatever the stored flag says.
        if(server == ServerStatus.Local || server == ServerStatus.Test)
        {
            ErrorPopup = true;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
