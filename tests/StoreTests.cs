/*
 * Tests drive the store, firing and welcome-back reward through the SceneTest helpers. Each test
 * sets PlayerPrefs, loads the scene, then clicks, taps and waits. It checks the rendered screen
 * lines and GameData. Relaunch shows which values come back from the saved prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StoreTests : SceneTest
{
    static string[] Prices() { return Screen().Where(l => l.StartsWith("Price: ")).ToArray(); }

    /// <summary>
    /// Stores local now minus the given minutes, so the next Relaunch sees that much time away.
    /// </summary>
    static void SavedAgo(double minutes)
    {
        PlayerPrefs.SetString("LastPlayDateTime", System.DateTime.Now.AddMinutes(-minutes).ToString());
    }

    [Fact]
    public void TheStoreUnlocksAndLevelsUpSkinsThatTheCoinsPayFor()
    {
        // Set before Load so the scene starts with 500 coins.
        PlayerPrefs.SetString("CoinNum", "500");
        Load();
        var gameData = Find<GameData>();
        Click("SkinButton");

        var prices = Prices();
        Assert.Equal(10, prices.Length);
        Assert.Equal("Price: 119", prices[0]);
        Assert.Equal("Price: 116", prices[1]);
        Assert.Equal("Price: 1M", prices[9]);
        Assert.Contains("CoinNum: 500", Screen());

        // Unlocking skin 2 costs its shown 116: 500 - 116 = 384. Its price then rises to 133, and
        // levelling up gives 384 - 133 = 251.
        Click("Button", 2);
        Assert.True(gameData.GetBallData(2).unlocked);
        Assert.Contains("CoinNum: 384", Screen());
        Assert.Equal("Price: 133", Prices()[1]);
        Click("Button", 2);
        Assert.Equal(2, gameData.GetBallData(2).level);
        Assert.Contains("CoinNum: 251", Screen());
        Assert.Equal("Price: 153", Prices()[1]);

        // Skin 4 costs 356: too much, nothing changes.
        Click("Button", 4);
        Assert.False(gameData.GetBallData(4).unlocked);
        Assert.Contains("CoinNum: 251", Screen());
        Assert.Equal("Price: 356", Prices()[3]);

        Click("BackButton");
        // Leaving the store removes the coin line from the screen.
        Assert.DoesNotContain(Screen(), l => l.StartsWith("CoinNum"));

        // The unlock, level 2 and 251 coins all survive the relaunch.
        Relaunch();
        gameData = Find<GameData>();
        Assert.True(gameData.GetBallData(2).unlocked);
        Assert.Equal(2, gameData.GetBallData(2).level);
        Assert.Equal(251UL, gameData.CoinNum);
    }

    [Fact]
    public void FiringBallsLeavesSkinOneAsItWas()
    {
        Load();
        Tap();
        for (int i = 0; i < 10; i++)
        {
            Tap();
            Wait(0.4f);
        }
        var skin1 = Find<GameData>().GetBallData(1);
        Assert.Equal(1, skin1.ballId);
        Assert.Equal(119UL, skin1.GetPriceForLevelup());
    }

    [Fact]
    public void WelcomeBackGivesTheCoinsEarnedWhileAway()
    {
        Load();
        Assert.DoesNotContain(Screen(), l => l.StartsWith("EarnedCoin"));

        // Ten coins a minute: skin 1's score of 5 is below the least rate.
        SavedAgo(90);
        Relaunch();
        // 90 minutes at ten a minute gives 900, and the double button offers 1800.
        Assert.Contains("EarnedCoin: 900", Screen());
        Assert.Contains("CollectDoubleButtonText: 1800", Screen());
        Click("CollectButton");
        Assert.Equal(900UL, Find<GameData>().CoinNum);
        Assert.DoesNotContain(Screen(), l => l.StartsWith("EarnedCoin"));
        Assert.Equal("900", PlayerPrefs.GetString("CoinNum"));

        // At most 48 hours count, and at least 100 coins are given.
        SavedAgo(4 * 24 * 60);
        Relaunch();
        // Four days are clamped to 48 hours, so 2880 minutes times ten gives 28800. Five minutes
        // would give only 50, which is raised to 100.
        Assert.Contains("EarnedCoin: 28800", Screen());
        SavedAgo(5);
        Relaunch();
        Assert.Contains("EarnedCoin: 100", Screen());

        // Double: twice after a finished ad, once after a skipped one.
        Click("CollectDoubleButton");
        // The 28800 was never collected, so 900 + 2 × 100 = 1100. The skipped ad then adds only
        // 100, for 1200.
        Assert.Equal(1100UL, Find<GameData>().CoinNum);
        SavedAgo(5);
        Relaunch();
        Advertisement.StandInResult = ShowResult.Skipped;
        Click("CollectDoubleButton");
        Assert.Equal(1200UL, Find<GameData>().CoinNum);
    }
}
