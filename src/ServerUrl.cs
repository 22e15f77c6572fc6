/*
 * Serializable URL made of four parts; the copy constructor duplicates another instance's parts.
 */
using UnityEngine;

[System.Serializable]
public class ServerUrl
{
    public string protocol;
    public string domain;
    public string path;
    public string fileName;

    public ServerUrl()
    {
    }

    public ServerUrl(string protocol, string domain, string path, string fileName)
    {
        this.protocol = protocol;
        this.domain = domain;
        this.path = path;
        this.fileName = fileName;
    }

    public ServerUrl(ServerUrl server)
    {
        protocol = server.protocol;
        domain = server.domain;
        path = server.path;
        fileName = server.fileName;
    }

    public string GetServerUrl()
    {
        return protocol + "://" + domain + "/" + path + "/" + fileName;
    }
}
