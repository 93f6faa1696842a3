using UnityEngine;

public static class AndroidVersion
{
    /// <summary>
    /// Always returns 0.
    /// </summary>
    public static int GetVersionCode()
    {
        return 0;
    }
}
