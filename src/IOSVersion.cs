/*
 * GetBuildNumber returns null on every call, so callers must handle a null build number.
 */
using UnityEngine;

public static class IOSVersion
{
    public static string GetBuildNumber()
    {
        return null;
    }
}
