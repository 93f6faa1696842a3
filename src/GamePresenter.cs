/*
 * Runs one play session for the scene. Start loads the save, prepares the visuals, stage and ball,
 * shows the title and, when an earlier save exists, shows the welcome-back offer. Each frame,
 * Update reads the shared state from StateManager and acts on it: a tap leaves the title or
 * shoots, a cleared or finished stage leads through a timed wait to a fresh stage, and a dead ball
 * leads either to a continue or back to the title. The ad managers report back through events,
 * which call CollectCoin for the welcome-back coins and Continue for the rewarded continue. Two
 * flags stop the waits that span several frames from restarting on every frame.
 */
using UnityEngine;

/// <summary>
/// The scene's presenter. Start loads the save and builds the first stage; Update moves the game
/// on by StateManager's state.
/// </summary>
public class GamePresenter : MonoBehaviour
{
    [SerializeField]
    private GameData gameData;

    [SerializeField]
    private StageController stageController;

    [SerializeField]
    private BallShooter ballShooter;

    [SerializeField]
    private VisualController visualController;

    [SerializeField]
    private TitleView titleView;

    [SerializeField]
    private StoreView storeView;

    [SerializeField]
    private WelcomeBackView welcomeBackView;

    [SerializeField]
    private WelcomeBackCalculator welcomeBackCalculator;

    [SerializeField]
    private AppLovinAdsManager appLovinAdsManager;

    [SerializeField]
    private UnityAdsManager unityAdsManager;

    // ステージクリアから次のステージまでの待ち時間
    private const float nextStageWaitTime = 2.0f;
    /// <summary>
    /// Seconds counted since the stage-clear wait began; it is reset to 0 on that wait's first
    /// frame.
    /// </summary>
    private float elapsedTime;
    /// <summary>
    /// True from the first frame of a stage-clear or result wait until the next stage is built, so
    /// the destroy animation and interstitial run once per wait.
    /// </summary>
    private bool isWaitingNextStage;
    /// <summary>
    /// Set while the rewarded ad for continuing is out; it keeps Update from calling OnBallDead
    /// again on each frame of the Continue state.
    /// </summary>
    private bool isWaitingReward;
    // 不在中に獲得したコイン
    private ulong earnedCoin;

    void Start()
    {
        // The save is loaded first because the steps below read gameData, such as the coin count
        // and high score.
        SingletonMonoBehaviour<SaveDataManager>.Instance.Load();
        SingletonMonoBehaviour<AdManager>.Instance.ShowBanner();
        visualController.Initialize();
        stageController.Initialize();
        ballShooter.Reload();
        ShowTitle();
        UpdateCoin(gameData.CoinNum);

        titleView.SkinButton.onClick.AddListener(OpenStore);
        storeView.BackButton.onClick.AddListener(CloseStore);
        if (gameData.existsLastSaveData())
        {
            ShowWelcomeBack();
        }

        // The AppLovin reward lets the player go on after a ball died.
        appLovinAdsManager.onHandleShowResultFinished += Continue;
    }

    void Update()
    {
        var stateManager = SingletonMonoBehaviour<StateManager>.Instance;
        switch (stateManager.GetCurrentState())
        {
            case StateManager.State.Title:
                // IsTapped is true only on a touch's Began frame, so a held touch leaves the title
                // once.
                if (IsTapped())
                {
                    titleView.gameObject.SetActive(false);
                    stateManager.ChangeState(StateManager.State.InGame);
                }
                break;
            case StateManager.State.InGame:
                if (IsTapped())
                {
                    // As with the title, a held touch shoots only one ball.
                    ballShooter.Shot();
                }
                break;
            case StateManager.State.StageClear:
            // Result shares the stage-clear path, so it too waits and then builds a fresh stage in
            // InGame.
            case StateManager.State.Result:
                UpdateNextStage();
                break;
            case StateManager.State.Continue:
                if (!isWaitingReward)
                {
                    OnBallDead();
                }
                break;
        }
    }

    public void UpdateCoin(ulong coin)
    {
        storeView.CoinNum.text = coin.ToString();
    }

    private void OpenStore()
    {
        storeView.gameObject.SetActive(true);
        storeView.Initialize();
        UpdateCoin(gameData.CoinNum);
    }

    private void CloseStore()
    {
        storeView.gameObject.SetActive(false);
    }

    /// <summary>
    /// Offers the coins earned while away: Collect takes them, Double takes twice as many after
    /// a finished rewarded ad, or them once if the ad was skipped or failed.
    /// </summary>
    private void ShowWelcomeBack()
    {
        earnedCoin = welcomeBackCalculator.CalcEarnedCoin();
        welcomeBackView.EarnedCoinText.text = earnedCoin.ToString();
        // The Double button shows the doubled amount before the ad runs; for example, 150 earned
        // shows 300.
        welcomeBackView.CollectDoubleButtonText.text = (earnedCoin * 2).ToString();
        welcomeBackView.CollectButton.onClick.AddListener(() => CollectCoin(1));
        welcomeBackView.CollectDoubleButton.onClick.AddListener(unityAdsManager.ShowRewardedAd);
        // These handlers are added on every call, and ShowWelcomeBack is called only from Start,
        // so each ad result collects once.
        unityAdsManager.onHandleShowResultFinished += () => CollectCoin(2);
        unityAdsManager.onHandleShowResultSkipped += () => CollectCoin(1);
        unityAdsManager.onHandleShowResultFailed += () => CollectCoin(1);
        welcomeBackView.gameObject.SetActive(true);
    }

    private void CollectCoin(ulong times)
    {
        // times is 1 or 2, so 150 earned adds 150 on Collect or after a skipped or failed ad, and
        // 300 after a finished one; the save follows at once.
        gameData.AddCoin(earnedCoin * times);
        SingletonMonoBehaviour<SaveDataManager>.Instance.Save();
        UpdateCoin(gameData.CoinNum);
        welcomeBackView.gameObject.SetActive(false);
    }

    private bool IsTapped()
    {
        return SingletonMonoBehaviour<TouchManager>.Instance.GetTouch() == TouchInfo.Began;
    }

    private void ShowTitle()
    {
        titleView.HighScore.text = gameData.HighScore.ToString();
        titleView.gameObject.SetActive(true);
    }

    /// <summary>
    /// The stage falls away and an interstitial may show; after nextStageWaitTime the next stage
    /// is built with a new ball and sky colour.
    /// </summary>
    private void UpdateNextStage()
    {
        // The first frame of the wait starts the stage's destroy animation and the interstitial,
        // then returns without counting time.
        if (!isWaitingNextStage)
        {
            isWaitingNextStage = true;
            elapsedTime = 0f;
            stageController.StageCreator.DestroyAnimation();
            appLovinAdsManager.ShowAd();
            return;
        }

        elapsedTime += Time.deltaTime;
        if (elapsedTime > nextStageWaitTime)
        {
            // Cleared before the next stage is built, so the following clear starts its own wait.
            isWaitingNextStage = false;
            stageController.Initialize();
            ballShooter.Reload();
            visualController.ChangeColor();
            SingletonMonoBehaviour<StateManager>.Instance.ChangeState(StateManager.State.InGame);
        }
    }

    /// <summary>
    /// A ball died: the run goes on when forced or after a rewarded ad, else it is over.
    /// </summary>
    private void OnBallDead()
    {
        // The high score is updated before any branch, so it is kept whether the run continues or
        // ends.
        gameData.UpdateHighScore();

        if (SingletonMonoBehaviour<DebugManager>.Instance.IsForceContinue)
        {
            Continue();
        }
        else if (appLovinAdsManager.ShowRewardedAd())
        {
            // The state stays Continue until the ad's reward event calls Continue, which clears
            // this flag.
            isWaitingReward = true;
        }
        else
        {
            // With no rewarded ad the run ends: an ad shows, the stage is rebuilt, the ball is
            // reloaded and the title returns with the updated high score.
            unityAdsManager.ShowAd();
            stageController.Initialize();
            ballShooter.Reload();
            ShowTitle();
            SingletonMonoBehaviour<StateManager>.Instance.ChangeState(StateManager.State.Title);
        }
    }

    private void Continue()
    {
        isWaitingReward = false;
        // Continue leaves the stage and ball as they are; it only counts the retry and returns to
        // InGame.
        gameData.RetryNum++;
        SingletonMonoBehaviour<StateManager>.Instance.ChangeState(StateManager.State.InGame);
    }
}
