/*
 * Builds and starts each stage. Initialize resets colors, rebuilds the stage through StageCreator,
 * resets per-game data, primes StageLogic with the new stage's required arrow count and refreshes
 * the progress UI. NextStage hands off to the StageClear state only while the game is InGame.
 * Awake takes the data and UI references from the GameContext singleton, replacing any serialized
 * values, while stageCreator and targetColorController come from serialized fields.
 */
using System;
using UnityEngine;

/// <summary>
/// ■マネージャークラスの運用方針■
/// シーン上に配置するのはGameScene内のみにする。
/// それ以外は原則返却型で必要な時だけnewで作成する。
/// 例外でシーン上に配置させるのはprefabからインスタンス化するケース。
/// </summary>
public class StageController : MonoBehaviour {
    [SerializeField]
    private StageLogic stageLogic;

    public StageCreator StageCreator {
        get => stageCreator;
    }

    [SerializeField]
    private StageCreator stageCreator;

    [SerializeField]
    private GameData gameData;

    [SerializeField]
    private GamePresenter gamePresenter;

    [SerializeField]
    private StageProgressUI stageProgressUI;

    [SerializeField]
    private StageData stageData;

    [SerializeField]
    TargetColorController targetColorController;

    void Awake() {
        gameData = SingletonMonoBehaviour<GameContext>.Instance.gameData;
        gamePresenter = SingletonMonoBehaviour<GameContext>.Instance.gamePresenter;
        stageProgressUI = SingletonMonoBehaviour<GameContext>.Instance.stageProgressUI;
        stageLogic = SingletonMonoBehaviour<GameContext>.Instance.stageLogic;
    }

    // Start is called before the first frame update
    private void Start() {
    }

    public void Initialize() {
        targetColorController.Initialize();
        // CreateNewStage must run first, since it sets stageData, whose RequireArrowNum is read
        // below.
        CreateNewStage();

        gameData.InitializePerGame();

        stageLogic.Initialize(gameData.CurrentStage, stageData.RequireArrowNum);

        stageProgressUI.Progress(stageLogic.RequireNum, gameData.Score);
        stageProgressUI.UpdateStage(gameData.CurrentStage);
    }

    public void StartGame() {
    }

    // Update is called once per frame
    private void Update() {
    }

    public void OnStageClear() {
        Debug.Log("StageController.OnStageClear");
        NextStage();
    }

    public void NextStage() {
        if (SingletonMonoBehaviour<StateManager>.Instance.GetCurrentState() != StateManager.State.InGame) {
            Debug.LogError("BallController.OnClearStage");
            return;
        }
        gameData.IsWaitingStageClear = false;
        SingletonMonoBehaviour<StateManager>.Instance.ChangeState(StateManager.State.StageClear);
    }

    void CreateNewStage() {
        Debug.Log("StageClearState.CreateNewStage()");

        // stageCreatorで管理している総ステージ数(numberOfStages)から、ゲーム開始時からのステージ数(gameData.CurrentStage)を調整する。
        // ゲーム開始時からのステージ数はステージ矢が消えて次ステージに遷移する毎に +1 されて1から始まる数字を指す想定で、-1 で 0 から始めることができる数字に調整する。総ステージ数以上のステージ数が入力された場合は割った芋の余りをとることで、最初の方のステージに戻ることができる。
        int stageIndex = (gameData.CurrentStage - 1) % stageCreator.GetStageNum();
        // With the 25-row table, CurrentStage 1 gives index 0 and 26 wraps back to 0. CurrentStage
        // must be at least 1, because C# keeps the sign of the remainder and 0 would give -1. In
        // debug mode, any DebugLevel other than -1 replaces the index, counted from 1.
        if (SingletonMonoBehaviour<DebugManager>.Instance.IsDebug &&
            SingletonMonoBehaviour<DebugManager>.Instance.DebugLevel != -1
            ) {
            stageIndex = SingletonMonoBehaviour<DebugManager>.Instance.DebugLevel - 1;
        }

        // The old stage and every ball are cleared before the new stage is built; Unity removes
        // them later in the frame.
        stageCreator.Destroy();
        var stageObject = stageCreator.Create(stageIndex);
        stageData = stageObject.GetComponent<StageData>();
    }
}
