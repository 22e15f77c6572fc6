/*
 * Returns "http" only when DevelopmentManager.server is Local; every other status gets "https".
 */
using UnityEngine;

public class ProtocolDefault :Singleton<ProtocolDefault>
{

    public string http
    {
        get 
        { 
            if (DevelopmentManager.server == ServerStatus.Local)
                return "http";
            else
                return "https";
        }

    }


}
