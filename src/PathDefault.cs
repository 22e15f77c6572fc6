/*
 * Mutable static URL path segments for server requests.
 */
using UnityEngine;

public class PathDefault
{
    public static string amfPath = "flashapi";
    public static string loginPath = "android";
    public static string iapPath = "android";
    public static string resourceBasePath = "data/flash/assets";
    /// <summary>
    /// This value is built once at type initialization, so reassigning resourceBasePath later does
    /// not change it.
    /// </summary>
    public static string resourceConfigPath = resourceBasePath + "/config";
}
