/*
 * Loads the full scene and tests its side systems: the debug menu, the privacy link, both ad
 * managers, the sky colours, the target colour groups and the automatic ball spawner. Logged
 * captures console output and Count tallies phrases in it to tell which ads were shown. Fields
 * such as the time of the last interstitial are set directly, so the test does not have to wait.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class SceneTests : SceneTest
{
    /// <summary>
    /// Counts literal occurrences; the text is escaped so that regex characters in it match as
    /// themselves.
    /// </summary>
    static int Count(string log, string what) { return Regex.Matches(log, Regex.Escape(what)).Count; }

    [Fact]
    public void TheDebugMenuOpensClearsPrefsFlipsDebugModeAndCloses()
    {
        // A value is saved before loading, so the clear button can be seen to empty it.
        PlayerPrefs.SetString("CoinNum", "70");
        Load();
        Assert.Contains("VersionText: Ver 0", Screen());
        Assert.DoesNotContain(Screen(), l => l.StartsWith("DebugModeText"));

        Click("DebugMenuButton");
        Assert.Equal(10, Screen().Count(l => l.StartsWith("Label: ")));
        Assert.Contains("Label: プレイヤーデータ初期化", Screen());
        Assert.Contains("DebugModeText: DebugMode : Off", Screen());

        Click("Button", 1);
        // The first button clears the prefs: the coin string comes back empty and skin 1's flag
        // comes back 0.
        Assert.Equal("", PlayerPrefs.GetString("CoinNum"));
        Assert.Equal(0, PlayerPrefs.GetInt("BallSkin1"));
        // The second button toggles debug mode, so pressing it twice turns it off again.
        Click("Button", 2);
        Assert.True(DebugManager.Instance.IsDebug);
        Assert.Contains("DebugModeText: DebugMode : On", Screen());
        Click("Button", 2);
        Assert.False(DebugManager.Instance.IsDebug);

        Click("DebugBackButton");
        Assert.DoesNotContain(Screen(), l => l.StartsWith("Label"));
    }

    [Fact]
    public void ThePrivacyLinkAsksForItsAddressAndTheFirstHitHidesIt()
    {
        Load();
        Click("PrivacyPolicyButton");
        Assert.Equal(new[] { "http://app-publisher.example/privacy" }, EngineHost.OpenedUrls);
        Tap();
        Tap();
        Wait(0.3f);
        // After the first shot, the button can no longer be clicked.
        Assert.False(Program.Click("PrivacyPolicyButton"));
    }

    [Fact]
    public void AdsShowByTheirRulesOnlyWhenAdsAreOn()
    {
        // A development build starts with ads off.
        EngineHost.SetDevelopmentBuild(true);
        Load();
        var appLovin = Find<AppLovinAdsManager>();
        var unityAds = Find<UnityAdsManager>();
        // Nothing is logged, so neither manager shows anything while ads are off.
        Assert.Equal("", Logged(() => { appLovin.ShowAd(); appLovin.ShowRewardedAd(); unityAds.ShowAd(); unityAds.ShowRewardedAd(); }));

        // A release build has them on. A first death finds no rewarded ad loaded: the run is over
        // after Unity Ads' interstitial.
        EngineHost.SetDevelopmentBuild(false);
        Relaunch();
        appLovin = Find<AppLovinAdsManager>();
        unityAds = Find<UnityAdsManager>();
        Tap();
        // The log covers firing, letting the ball stick, firing into it and waiting past the
        // death.
        var log = Logged(() => { Tap(); Wait(0.3f); Tap(); Wait(1.2f); });
        Assert.Equal(StateManager.State.Title, State);
        Assert.Equal(1, Count(log, "UnityAds: interstitial shown"));
        // The next death shows the rewarded ad that has loaded since, and its reward goes on.
        Tap();
        log = Logged(() => { Tap(); Wait(0.3f); Tap(); Wait(1.2f); });
        Assert.Equal(1, Count(log, "AppLovin: rewarded ad shown"));
        Assert.Equal(StateManager.State.InGame, State);
        Assert.Equal(1, Find<GameData>().RetryNum);

        // The interstitial shows at the first call, not again within 30 s, and again after.
        Assert.True(appLovin.ShowAd());
        Wait(0.1f);
        // A second call 0.1 s later is refused. Moving the last show 31 s back allows the next
        // call.
        Assert.False(appLovin.ShowAd());
        EngineHost.SetField(appLovin, "lastShowInterstitialDateTime", DateTime.Now.AddSeconds(-31));
        Assert.True(appLovin.ShowAd());

        // Unity Ads: one interstitial every third call, counting the one above; each rewarded result reaches its handler.
        var shown = Enumerable.Range(0, 6).Select(i => Count(Logged(unityAds.ShowAd), "interstitial shown")).ToArray();
        Assert.Equal(new[] { 0, 0, 1, 0, 0, 1 }, shown);
        string results = "";
        unityAds.onHandleShowResultFinished += () => results += "F";
        unityAds.onHandleShowResultSkipped += () => results += "S";
        unityAds.onHandleShowResultFailed += () => results += "X";
        // Each result in turn is what the next rewarded show reports, and each handler appends its
        // letter, so "FSX" also proves the order.
        foreach (var result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.StandInResult = result;
            unityAds.ShowRewardedAd();
        }
        Assert.Equal("FSX", results);
    }

    [Fact]
    public void TheSkyTakesTheSkyboxColoursAndBlendsToANewPairOverTwoSeconds()
    {
        Load();
        var visual = Find<VisualController>();
        Assert.Same(visual.skybox[0], RenderSettings.skybox);
        // At load the first skybox is in use, and the colour pair mirrors its _Color1 (bottom) and
        // _Color2 (top).
        Assert.Equal(visual.skybox[0].GetColor("_Color1"), visual.color.bottomColor);
        Assert.Equal(visual.skybox[0].GetColor("_Color2"), visual.color.topColor);
        var before = visual.color;

        visual.ChangeColor();
        var after = visual.color;
        Assert.NotEqual(before.topColor, after.topColor);
        Assert.Same(visual.colorSkyBox, RenderSettings.skybox);
        Wait(1f);
        var halfway = Color.Lerp(before.topColor, after.topColor, 0.5f);
        // One second into the two-second blend, the green of the top colour is about halfway.
        // After 2.1 s both colours match the new pair exactly.
        Assert.Equal(halfway.g, visual.colorSkyBox.GetColor("_Color2").g, 1);
        Wait(1.1f);
        Assert.Equal(after.topColor, visual.colorSkyBox.GetColor("_Color2"));
        Assert.Equal(after.bottomColor, visual.colorSkyBox.GetColor("_Color1"));
    }

    [Fact]
    public void TargetColoursStayWithinTheChosenGroupAndTheGradationWraps()
    {
        Load();
        var colors = Find<TargetColorController>();
        colors.SetColorGroup(TargetColorController.ColorGroup.Blue);
        var blue = new Color(80 / 255f, 80 / 255f, 1f);
        for (int i = 0; i < 20; i++)
        {
            var c = colors.GetRandomGradationColor(true);
            // Random blue-group colours keep r equal to g with full blue, from the base (80, 80,
            // 255) up to 0.99.
            Assert.Equal(c.r, c.g);
            Assert.Equal(1f, c.b);
            Assert.InRange(c.r, blue.r, 0.99f);
        }

        var steps = Enumerable.Range(0, 51).Select(i => colors.GetRandomGradationColor(false)).ToArray();
        Assert.Equal(blue, steps[0]);
        Assert.NotEqual(blue, steps[49]);
        // The gradation wraps every 50 steps: step 50 repeats step 0's base blue, while step 49
        // differs.
        Assert.Equal(blue, steps[50]);
    }

    [Fact]
    public void TheAutoSpawnerMakesABallEveryTwoSecondsInGameFromUnlockedSkinsButSkinOne()
    {
        Load();
        var ballRoot = Ball().parent;
        Wait(2.5f);
        Assert.Single(Children(ballRoot));
        Tap();
        Wait(2.5f);
        // Nothing spawns, on the title or in game, while skin 1 is the only unlocked skin, because
        // skin 1 is left out.
        Assert.Single(Children(ballRoot));

        Find<GameData>().GetBallData(2).unlocked = true;
        Program.Frame();
        // Unlocking skin 2 brings a ball on the very next frame and another 2 s later: there is
        // none at 1.9 s and one at 2.1 s.
        Assert.Equal(2, Children(ballRoot).Count);
        Wait(1.9f);
        Assert.Equal(2, Children(ballRoot).Count);
        Wait(0.2f);
        Assert.Equal(3, Children(ballRoot).Count);
    }
}
