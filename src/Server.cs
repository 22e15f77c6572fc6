/*
 * Asset that holds serialized lists of AMF calls and of AMF, login and resource-config URLs. Its
 * getters hand out the live lists rather than copies, so a caller's edits change the asset's own
 * data. GetAmfUrlConfig looks up an AMF URL entry by its country.
 */
using UnityEngine;
using System.Collections.Generic;
using XMLConfig;

public class Server : ScriptableObject
{
    [SerializeField]
    List<AMFCall> calls;
    [SerializeField]
    List<UrlConfig> amfUrls;
    [SerializeField]
    List<UrlConfig> loginUrls;
    [SerializeField]
    List<ResourceConfigUrl> resourceConfigUrls;

    public string touristPhotoUrl;

    public Server()
    {
        calls = new List<AMFCall>();
        amfUrls = new List<UrlConfig>();
        loginUrls = new List<UrlConfig>();
        resourceConfigUrls = new List<ResourceConfigUrl>();
    }

    public List<UrlConfig> AmfGateUrl
    {
        get{ return amfUrls;}
    }

    public List<AMFCall> AMFCalls
    {
        get { return calls; }
    }

    public List<UrlConfig> LoginUrls
    {
        get{ return loginUrls;}
    }

    public List<ResourceConfigUrl> ResourceConfigUrls
    {
        get { return resourceConfigUrls; }
    }

    /// <summary>
    /// Returns the first amfUrls entry whose country equals versionName by ordinal string
    /// comparison, or null if none matches; later entries with the same country are never reached.
    /// </summary>
    public UrlConfig GetAmfUrlConfig(string versionName)
    {
        UrlConfig uc = null;
        foreach (var item in amfUrls)
        {
            if (item.country == versionName)
            {
                uc = item;
                break;
            }
        }
        return uc;
    }
}
