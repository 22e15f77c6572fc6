/*
 * Mutable static host, file name and country path for the version-download file.
 */
using UnityEngine;

public class VersionUpdateUrl
{

    public static string host = "download-pokergame.example";
    public static string fileName = "version_dl.xml";

    public static string countryPath = "brasil" ;
}
