// Stand-in for the AppLovin ad SDK (an ad service, not rebuilt): no ad is fetched or shown. An interstitial is
// preloaded as the SDK does at start; a rewarded ad is loaded on request. Shows are logged, and the SDK's events
// reach the listener object by SendMessage("onAppLovinEventReceived", text) on the next frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool interstitialLoaded = true, rewardedLoaded;
    static readonly List<string> events = new List<string>();

    static AppLovin()
    {
        Engine.Ticked += dt =>
        {
            var target = Engine.objects.FirstOrDefault(g => g.name == listener && g.activeInHierarchy);
            foreach (var ev in events.ToList())
            {
                events.Remove(ev);
                if (target != null) target.SendMessage("onAppLovinEventReceived", ev);
            }
        };
        Engine.Resetting += () =>
        {
            listener = null;
            interstitialLoaded = true;
            rewardedLoaded = false;
            events.Clear();
        };
    }

    public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

    public static void ShowAd(float x, float y) { Debug.Log("AppLovin: banner shown"); }

    public static void PreloadInterstitial(string zoneId) { interstitialLoaded = true; }

    public static bool HasPreloadedInterstitial(string zoneId) { return interstitialLoaded; }

    public static void ShowInterstitial()
    {
        if (!interstitialLoaded) return;
        interstitialLoaded = false;
        Debug.Log("AppLovin: interstitial shown");
        events.Add("HIDDENINTER");
    }

    public static void LoadRewardedInterstitial(string zoneId)
    {
        rewardedLoaded = true;
        events.Add("LOADEDREWARDED");
    }

    public static bool IsIncentInterstitialReady(string zoneId) { return rewardedLoaded; }

    public static void ShowRewardedInterstitial()
    {
        if (!rewardedLoaded) return;
        rewardedLoaded = false;
        Debug.Log("AppLovin: rewarded ad shown");
        events.Add("REWARDAPPROVEDINFO");
        events.Add("HIDDENREWARDED");
    }
}
