/*
 * Stores the current stage's clear requirement and judges clearing: IsClear is true once
 * gameData.Score reaches requireNum, so with requireNum 5 a score of 5 clears. Start lets a
 * positive debug level override the saved stage and saves it at once.
 */
using UnityEngine;

public class StageLogic : MonoBehaviour
{
    [SerializeField]
    private GameData gameData;
    public GameData GameData {
        get { return gameData; }
        set { gameData = value; }
    }

    private int requireNum;
    public int RequireNum { get { return requireNum; } }

    private int stage;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        if (SingletonMonoBehaviour<DebugManager>.Instance.DebugLevel > 0) {
            gameData.CurrentStage = SingletonMonoBehaviour<DebugManager>.Instance.DebugLevel;
            SingletonMonoBehaviour<SaveDataManager>.Instance.Save();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Call this before IsClear; until then requireNum is 0, and any non-negative score counts as
    /// cleared.
    /// </summary>
    public void Initialize(int stage, int requireNum)
    {
        Debug.LogFormat("stage={0}, requireNum={1}", stage, requireNum);
        this.stage = stage;
        this.requireNum = requireNum;
    }

    public int GetTotalProgress()
    {
        return gameData.Progress;
    }

    public int GetStageProgressNecessaryForClearing()
    {
        return requireNum;
    }

    public bool IsClear()
    {
        if (gameData.Score >= requireNum)
        {
            return true;
        }

        return false;
    }
}
