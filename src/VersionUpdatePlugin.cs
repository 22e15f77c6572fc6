/*
 * Wraps an Android Java download helper fetched through the static instance method of a Java
 * class; each method forwards to a Java method by name and does nothing, or returns 0, when no
 * object was obtained.
 */
using UnityEngine;

public class VersionUpdatePlugin : Singleton<VersionUpdatePlugin>
{
    private AndroidJavaObject _plugin;

    public VersionUpdatePlugin()
    {
        // The using block disposes the class handle once the instance object has been fetched.
        using( AndroidJavaClass jc = new AndroidJavaClass( "com.evrebex.texaspoker.download.DownloadPlugin" ) )
        {
            _plugin = jc.CallStatic<AndroidJavaObject>( "instance" );
            Log.PrintLog("+++++++++++++++++++++++++AndroidIAP");
        }
    }

    public int GetVersionCode()
    {
        if (_plugin != null)
        {
            // The Java side returns the code as a string, which is parsed to an int here.
            return int.Parse(_plugin.Call<string>("getVersionCode"));
        }
        return 0;
    }

    public void StartDownload( string url,string fileName,string downloadingMsg,string clickInstallMsg )
    {
        if( _plugin != null )
        {
            _plugin.Call("startDownload", url, fileName, downloadingMsg, clickInstallMsg);
        }
    }

    public void SetDownloadingMsg( string downloading )
    {
        if( _plugin != null )
        {
            _plugin.Call("setDownloadingMsg", downloading);
        }
    }

    public void SetClickInstallMsg( string clickInstall )
    {
        if( _plugin != null )
        {
            _plugin.Call("setClickInstallMsg", clickInstall);
        }
    }
}
