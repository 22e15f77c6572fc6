/*
 * Thin wrappers that send a message to Unity's console at info, error or warning level through
 * Debug.Log, Debug.LogError and Debug.LogWarning.
 */
using UnityEngine;

public static class Log
{
    public static void PrintLog(string msg)
    {
        Debug.Log(msg);
    }

    public static void PrintLogError(string msg)
    {
        Debug.LogError(msg);
    }

    public static void PrintLogWarring(string msg)
    {
        Debug.LogWarning(msg);
    }
}
