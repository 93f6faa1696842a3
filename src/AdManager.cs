/*
 * Shows an AppLovin ad with two fixed values from ShowBanner unless DebugManager has ads off;
 * Initialize does nothing.
 */
using UnityEngine;

public class AdManager : SingletonMonoBehaviour<AdManager>
{

    public void Initialize()
    {

    }

    /// <summary>
    /// バナー表示
    /// </summary>
    public void ShowBanner()
    {

        if (DebugManager.Instance.IsAdOff)
        {
            return;
        }

        AppLovin.ShowAd(-10000f, -50000f);


    }
}
