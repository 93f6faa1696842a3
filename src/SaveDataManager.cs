/*
 * Moves GameData to and from PlayerPrefs. Load fills GameData from stored keys, using defaults
 * where keys are missing. Save writes coins, progress and stages and then flushes. The other Save
 * methods update one GameData field and its key without flushing, relying on a later
 * PlayerPrefs.Save. Awake marks the first ball skin as purchased on each start.
 */
using UnityEngine;
using System;

public class SaveDataManager : SingletonMonoBehaviour<SaveDataManager> {

    [SerializeField] private GameData gameData;

    private const string keyCoin = "CoinNum";
    private const string keyProgress = "Progress";
    private const string keyBeforeProgress = "BeforeProgress";
    private const string keyCurrentStage = "CurrentStage";
    private const string keyBeforeStage = "BeforeStage";
    private const string keyLastSaveDateTime = "LastPlayDateTime";
    private const string keyBallSkin = "BallSkin";
    private const string keyBallLevel = "BallLevel";
    #region Unity events

    /// <summary>
    /// 起動時に実行される
    /// </summary>
    void Awake()
    {
        this.SavePurchasedBallSkin(GameConstants.BALL_SKIN_NO_FIRST);

    }

    #endregion

    #region Public method

    /// <summary>
    /// ゲームデータをプレイヤープリファレンスにて保存
    /// </summary>
    public void Save()
    {
        // Coins are written as a string because PlayerPrefs has no ulong setter; Load parses them
        // back with ulong.Parse, which throws if the stored text is not a number.
        PlayerPrefs.SetString (keyCoin, gameData.CoinNum.ToString ());
        PlayerPrefs.SetInt (keyProgress, gameData.Progress );
        PlayerPrefs.SetInt (keyCurrentStage, gameData.CurrentStage );
        PlayerPrefs.SetInt (keyBeforeStage, gameData.BeforeStage );
        // DateTime.ToString uses the current culture's format, and Load keeps the value as a
        // string without parsing it.
        PlayerPrefs.SetString (keyLastSaveDateTime, DateTime.Now.ToString ());  

        PlayerPrefs.Save();

    }

    /// <summary>
    /// ゲームデータをプレイヤープリファレンスから読み込み
    /// </summary>
    public void Load()
    {
        Debug.Log("SaveDataManager.Load()");
        gameData.CoinNum = ulong.Parse(PlayerPrefs.GetString(SaveDataManager.keyCoin, "0"));

        // Bounds are inclusive, so ballSkinList needs an entry for every number from
        // BALL_SKIN_NO_FIRST to BALL_SKIN_NO_LAST; keys are built like BallSkin3 and BallLevel3.
        for (var i = GameConstants.BALL_SKIN_NO_FIRST; i <= GameConstants.BALL_SKIN_NO_LAST; i++)
        {
            var key = SaveDataManager.keyBallSkin + i.ToString();
            var ballSkinNum = PlayerPrefs.GetInt(key, 0);
            // Only a stored 1 counts as purchased: a missing key reads as 0, so the skin stays
            // locked, and a missing level reads as 1.
            var purchased = ballSkinNum == 1;
            Debug.LogFormat("SaveDataManager.Load() ballSkinNo={0} purchased={1}", i, purchased);
            gameData.ballSkinList[i].unlocked = purchased;

            var ballLevelKey = SaveDataManager.keyBallLevel + i.ToString();
            var ballLevel = PlayerPrefs.GetInt(ballLevelKey, 1);
            gameData.ballSkinList[i].level = ballLevel;
        }

        gameData.Progress = PlayerPrefs.GetInt(SaveDataManager.keyProgress, 0 );
        gameData.BeforeProgress = PlayerPrefs.GetInt(SaveDataManager.keyBeforeProgress, 0 );

        gameData.CurrentStage = PlayerPrefs.GetInt(SaveDataManager.keyCurrentStage, 1 );
        gameData.BeforeStage = PlayerPrefs.GetInt(SaveDataManager.keyBeforeStage, 1 );
        gameData.LastSaveDateTime = PlayerPrefs.GetString(SaveDataManager.keyLastSaveDateTime, String.Empty);
    }

    /// <summary>
    /// 購入済みのデータセーブ
    /// </summary>
    public void SavePurchasedBallSkin(int ballNo)
    {
        this.gameData.ballSkinList[ballNo].unlocked = true;

        PlayerPrefs.SetInt(keyBallSkin + ballNo.ToString(), 1);
    }

    public void SavePurchasedBallLevel(int ballNo, int level)
    {
        this.gameData.ballSkinList[ballNo].level = level;

        PlayerPrefs.SetInt(keyBallLevel + ballNo.ToString(), level);
    }

    /// <summary>
    /// 直前の進捗を保存する
    /// </summary>
    public void SaveBeforeProgress()
    {
        PlayerPrefs.SetInt (SaveDataManager.keyBeforeProgress, gameData.BeforeProgress );
    }

    /// <summary>
    /// 進捗を保存する
    /// </summary>
    public void SaveProgress(int progress)
    {
        // Adds to the stored total rather than replacing it: with Progress 5, SaveProgress(3)
        // stores 8.
        this.gameData.Progress += progress;
        PlayerPrefs.SetInt(SaveDataManager.keyProgress, gameData.Progress);
    }

    public void SaveCurrentStage(int currentStage)
    {
        this.gameData.CurrentStage = currentStage;
        PlayerPrefs.SetInt(SaveDataManager.keyCurrentStage, gameData.CurrentStage);
    }
    #endregion
}
