/*
 * Chooses the server host from DevelopmentManager.server: Local gets a fixed local host, and every
 * other status gets the shared host.
 */
using UnityEngine;

public class DomainDefault : Singleton<DomainDefault>
{
    public string domain
    {
        get 
        { 
            if (DevelopmentManager.server == ServerStatus.Local)
            {
                return "local.pokergame.example";
            }
            else
            {
                string _domain = string.Empty;

                _domain = "ukraine-pokergame.example";

                // Test gets a prefix, giving "t-ukraine-pokergame.example"; any status other than
                // Local or Test keeps the plain host.
                if (DevelopmentManager.server == ServerStatus.Test)
                {
                    _domain = "t-" + _domain;
                }

                return _domain;
            }
        }
    }
}
