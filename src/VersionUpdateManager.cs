/*
 * Checks the server for a newer app version and offers to download it. RequestVersionUpdateXml
 * fetches an XML file, ParseXml stores its LastVersion fields in result, and if result's
 * VersionCode is above the installed code a confirm box is shown. Choosing the right button
 * resolves the download URL and file name and hands them to VersionUpdatePlugin.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;



public class VersionUpdateManager : Singleton<VersionUpdateManager>
{
    public const string versionUpdatePrefsKey = "VersionUpdateTime";
    public VersionUpdateResult result = new VersionUpdateResult();

    public string fileName;

    public void RequestVersionUpdateXml()
    {
        string url = "https://" + VersionUpdateUrl.host + "/" + PathDefault.loginPath + "/" + VersionUpdateUrl.countryPath + "/" + VersionUpdateUrl.fileName;
        HttpRequests.StartHttpRequest(url, VersionUpdateUrl.fileName, (WWW www, string tag) =>
        {
            // A failed request is dropped without any message or retry.
            if (string.IsNullOrEmpty(www.error))
            {
                ParseXml(www.text);
                if (result.VersionCode > Singleton<VersionUpdatePlugin>.Instance.GetVersionCode())
                {
                    ShowUpdateVersionDlg();
                }
            }
        });
    }

    public void ShowUpdateVersionDlg()
    {
        string updateMsg = string.Format(LocalizeString.LocalizeStringKey("update_msg"),Application.productName);

        Singleton<BoxMangager>.Instance.CreateConfirmBox(
            updateMsg, null, false, PopupType.VersionDownload, (string tag, ButtonIndex index) =>
            {
                if(index == ButtonIndex.Right)
                {
                    // GetDownloadUrl must run before StartDownload because it sets fileName as a
                    // side effect.
                    string url = GetDownloadUrl();
                    string downloadingMsg = LocalizeString.LocalizeStringKey("update_downloading");
                    string downloadedMsg = LocalizeString.LocalizeStringKey("update_downloaded2");
                    Singleton<VersionUpdatePlugin>.Instance.StartDownload(url, fileName, downloadingMsg, downloadedMsg);
                }
            });
    }

    public string GetDownloadUrl()
    {
        string downloadPath = result.Url;
        // With no Url the result is empty and fileName keeps its previous value.
        if (string.IsNullOrEmpty(downloadPath))
        {
            return string.Empty;
        }
        if (downloadPath.StartsWith("http"))
        {
            fileName = downloadPath.Substring(downloadPath.LastIndexOf("/")+1);
            return downloadPath;
        }
        else if (downloadPath.StartsWith("/"))
        {
            fileName = downloadPath.Substring(downloadPath.LastIndexOf("/")+1);
            return "https://" + VersionUpdateUrl.host + downloadPath;
        }
        else
        {
            // Any other value is a bare file name placed under the same login and country path as
            // the version file.
            fileName = downloadPath;
            return "https://" + VersionUpdateUrl.host + "/" + PathDefault.loginPath +
                "/" + VersionUpdateUrl.countryPath + "/" + downloadPath;
        }
    }

    private void ParseXml( string resultXml )
    {
        // Empty text keeps the previous result.
        if( resultXml.Equals( string.Empty ) )
        {
            return;
        }
        // Otherwise result is replaced, so fields absent from the new XML don't carry over from an
        // earlier parse.
        result = new VersionUpdateResult();

        XElement xml = XElement.Parse(resultXml);
        IEnumerable<XElement> subElements = xml.Elements().Select( el => el );
        foreach( XElement subElement in subElements )
        {
            // Only children of LastVersion are read, and int.Parse throws if VersionCode is not a
            // number.
            if( subElement.Name == "LastVersion" )
            {
                IEnumerable<XElement> versionElements = subElement.Elements().Select( el => el );
                foreach( XElement versionElement in versionElements )
                {
                    switch( versionElement.Name.ToString() )
                    {
                        case "VersionCode":
                            result.VersionCode = int.Parse( versionElement.Value );
                            break;
                        case "VersionName":
                            result.VersionName = versionElement.Value;
                            break;
                        case "Url":
                            result.Url = versionElement.Value;
                            break;
                        case "Desc":
                            result.Desc = versionElement.Value;
                            break;
                        default:
                            break;
                    }

                }
            }
        }
    }
}
