/*
 * Holds the game's debug switches as a singleton that other classes read, such as IsAdOff in the
 * ad managers, and IsDebug and IsDashOnly, which DebugView flips at runtime. Awake sets every
 * switch from Debug.isDebugBuild, then Start shows or hides the debug menu object.
 */
using UnityEngine;

public class DebugManager : SingletonMonoBehaviour<DebugManager> {

    /// <summary>
    /// Serialized so it shows in the Inspector, but Awake overwrites it with false in both
    /// branches.
    /// </summary>
    [SerializeField] private bool isBallInvicible = false;
    
    public bool IsBallInvicible
    {
        get
        {
            return isBallInvicible;
        }
        set
        {
            this.isBallInvicible = value;
        }
    }

    public bool IsNotDestroyOldestStage { get; set; }
    public bool IsNotGenerateStageObjects { get; set; }
    public bool IsMoneyMax { get; set; }

    /// <summary>
    /// ボール静止
    /// </summary>
    public bool IsBallStop { get; set; }
    public int DebugLevel { get; set; }

    /// <summary>
    /// ダッシュのみ
    /// </summary>
    public bool IsDashOnly { get; set; }

    /// <summary>
    /// ジャンプのみ
    /// </summary>
    public bool IsJumpOnly { get; set; }

    public bool IsNotGenerateWallObjects { get; set; }

    public bool IsInvalidDash { get; set; }

    /// <summary>
    /// ダメージ挿入
    /// </summary>
    public int DamageCount { get; set; }

    /// <summary>
    /// 強制Continue
    /// </summary>
    public bool IsForceContinue = false;

    /// <summary>
    /// 広告OFF
    /// </summary>
    public bool IsAdOff { get; set; }

    /// <summary>
    /// デバッグデータの見える化
    /// </summary>
    public bool IsDebugVisual { get; set; }

    /// <summary>
    /// 初期値お金
    /// </summary>
    public ulong InitialMoney = 18446744073709551615;

    /// <summary>
    /// 発射ボールIDの変更
    /// </summary>
    public int SpawnBallId = GameConstants.BALL_SKIN_NO_INVALID;

    /// <summary>
    /// Debugモード
    /// </summary>
    private bool isDebug { get; set; }
    /// <summary>
    /// Public wrapper over the private isDebug, which Awake seeds and DebugView toggles.
    /// </summary>
    public bool IsDebug
    {
        get
        {
            return isDebug;
        }
        set
        {
            isDebug = value;
        }
    }

    /// <summary>
    /// デバッグメニュー
    /// </summary>
    public bool isDebugMenu { get; set; }

    [SerializeField] private GameObject debugMenu;
    #region Unity events

    // Use this for initialization
    void Awake () {
        // Only a development build starts in debug mode, with ads off, money max and forced
        // continue.
        this.isDebug = Debug.isDebugBuild;
        // Awake always clears isDebugMenu, so Start hides the menu unless another component sets
        // the flag between Awake and Start.
        this.isDebugMenu = false;


        // Every switch other than IsMoneyMax, IsAdOff and IsForceContinue gets the same value in
        // both branches, so changing a default means editing both.
        if (this.isDebug)
        {
            this.IsBallStop = false;
            this.IsBallInvicible = false;
            this.IsNotDestroyOldestStage = false;
            this.IsNotGenerateStageObjects = false;
            this.IsNotGenerateWallObjects = false;
            this.IsMoneyMax = true;
            this.DebugLevel = -1;
            this.SpawnBallId = GameConstants.BALL_SKIN_NO_INVALID;
            this.IsDashOnly = false;
            this.IsJumpOnly = false;
            this.IsInvalidDash = false;
            this.DamageCount = 0;
            this.IsAdOff = true;
            this.IsDebugVisual = false;
            this.IsForceContinue = true;
        }else
        {
            this.IsBallStop = false;
            this.IsBallInvicible = false;
            this.IsNotDestroyOldestStage = false;
            this.IsNotGenerateStageObjects = false;
            this.IsNotGenerateWallObjects = false;
            this.IsMoneyMax = false;
            this.DebugLevel = -1;
            this.SpawnBallId = GameConstants.BALL_SKIN_NO_INVALID;
            this.IsDashOnly = false;
            this.IsJumpOnly = false;
            this.IsInvalidDash = false;
            this.DamageCount = 0;
            this.IsAdOff = false;
            this.IsDebugVisual = false;
            this.IsForceContinue = false;
        }

    }

    // Use this for initialization
    void Start ()
    {
        // Shows the menu when isDebugMenu is set; otherwise hides it only if it is assigned and
        // currently active.
        if (isDebugMenu)
        {
            debugMenu.SetActive(true);
        }
        else if (debugMenu && debugMenu.active == true)
        {
            debugMenu.SetActive(false);
        }
    }
    #endregion

    #region private methods

    #endregion

    #region public methods
    #endregion

}
