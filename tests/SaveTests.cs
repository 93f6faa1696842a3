/*
 * Saves game data through SaveDataManager, empties the world and loads the data into new objects,
 * so only the prefs file carries the values across.
 */
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest
{
    static (GameData, SaveDataManager) SaveObjects()
    {
        var data = new GameObject("GameData").AddComponent<GameData>();
        var go = new GameObject("SaveDataManager");
        // The object stays inactive until gameData is set, because Unity delays Awake on an
        // inactive object, so the manager already has its field when Awake runs.
        go.SetActive(false);
        var save = go.AddComponent<SaveDataManager>();
        EngineHost.SetField(save, "gameData", data);
        go.SetActive(true);
        return (data, save);
    }

    [Fact]
    public void SavedGameLoadsBackFromThePrefsFile()
    {
        var (data, save) = SaveObjects();
        // The coin count exceeds the 32-bit range, so it must round-trip as a 64-bit value.
        data.CoinNum = 12345678901UL;
        data.Progress = 7;
        data.CurrentStage = 3;
        save.SavePurchasedBallSkin(4);
        save.SavePurchasedBallLevel(4, 5);
        save.Save();

        EngineHost.Reset();
        (data, save) = SaveObjects();
        save.Load();

        Assert.Equal(12345678901UL, data.CoinNum);
        Assert.Equal(7, data.Progress);
        Assert.Equal(3, data.CurrentStage);
        Assert.True(data.GetBallData(1).unlocked);
        Assert.True(data.GetBallData(4).unlocked);
        Assert.Equal(5, data.GetBallData(4).level);
        Assert.False(data.GetBallData(5).unlocked);
        Assert.Equal(1, data.GetBallData(5).level);
        Assert.Equal(0, data.BeforeProgress);
        Assert.True(data.existsLastSaveData());
    }
}
