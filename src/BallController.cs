/*
 * Governs one fired ball from its flight until it either sticks to the target or is knocked out.
 * Contacts are acted on only during the InGame state and while the ball is not already Dead or
 * End. Hitting "Target" in Init pins and reparents the ball, scores a point and reloads the
 * shooter. Touching an object named "Ball(Clone)" or "StuckArrow" starts a falling tween, and
 * Update then waits DeadWaitTime before switching the game to Continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BallController : MonoBehaviour
{
    [SerializeField]
    private GameData gameData;
    [SerializeField]
    private GamePresenter gamePresenter;
    [SerializeField]
    private StageController stageController;
    [SerializeField]
    private StageLogic stageLogic;
    [SerializeField]
    private StageProgressUI stageProgressUI;
    [SerializeField]
    private GameObject targetParent;
    [SerializeField]
    private BallShooter ballShooter;

    [SerializeField]
    private TargetColorController targetColorController;

    [SerializeField]
    private GameObject privacyPolicyButton;

    // デッドアニメーションを再生する時間
    private float elapsedTime;
    /// <summary>
    /// Starts at Init, the enum's default value, so a ball can score as soon as it is spawned; Stop
    /// ignores further target hits, and End makes the ball inert.
    /// </summary>
    private State state;
    readonly float DeadWaitTime = 1f;

    enum State
    {
        Init,
        Stop,
        Dead,
        End
    }

    private void Awake()
    {
        gameData = SingletonMonoBehaviour<GameContext>.Instance.gameData;
        gamePresenter = SingletonMonoBehaviour<GameContext>.Instance.gamePresenter;
        stageProgressUI = SingletonMonoBehaviour<GameContext>.Instance.stageProgressUI;
        stageLogic = SingletonMonoBehaviour<GameContext>.Instance.stageLogic;
        stageController = SingletonMonoBehaviour<GameContext>.Instance.stageController;
        ballShooter = SingletonMonoBehaviour<GameContext>.Instance.ballShooter;
        targetColorController = SingletonMonoBehaviour<GameContext>.Instance.targetColorController;
        privacyPolicyButton = SingletonMonoBehaviour<GameContext>.Instance.privacyPolicyButton;
    }

    // Start is called before the first frame update
    void Start()
    {
        targetParent = SingletonMonoBehaviour<GameContext>.Instance.targetParent;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.Init:

                break;
            case State.Stop:

                break;
            // Counts time from OnDead. After more than DeadWaitTime the game moves to Continue and
            // the shooter reloads, and End keeps this branch from running twice. The 1 s wait is
            // shorter than the 2 s fall tween, so the switch happens mid-fall.
            case State.Dead:
                elapsedTime += Time.deltaTime;
                if(elapsedTime > DeadWaitTime)
                {
                    SingletonMonoBehaviour<StateManager>.Instance.ChangeState(StateManager.State.Continue);
                    ballShooter.OnHit();
                    state = State.End;
                    elapsedTime = 0;
                }
                break;
            case State.End:

                break;
        }
    }

    public void Initialize()
    {
        state = State.Init;
        ResetParameter(true);
    }

    private void ResetParameter(bool fromTitle)
    {
        SingletonMonoBehaviour<TouchManager>.Instance.Initialize();
        GetComponent<Renderer>().enabled = true;
        if (fromTitle == true)
        {

        }
    }

    /// <summary>
    /// Each call raises gameData.Score by one and updates the progress bar; with RequireNum 5, the
    /// fifth hit makes IsClear true and ends the stage.
    /// </summary>
    private void AddScore(ulong additionalScore)
    {
        gameData.AddScore(1);
        stageProgressUI.Progress(stageLogic.RequireNum, gameData.Score);

        if (stageLogic.IsClear())
        {
            OnClearStage();
        }
    }

    /// <summary>
    /// Score is zeroed before the stage number is bumped and saved, so the save holds the new stage
    /// with no progress; the game then goes to Result.
    /// </summary>
    private void OnClearStage()
    {
        Debug.Log("BallController.OnClearStage()");
        //ステージのリセット
        gameData.Score = 0;

        //ステージの進行
        gameData.CurrentStage++;

        SingletonMonoBehaviour<SaveDataManager>.Instance.Save();

        // リザルトへ遷移
        SingletonMonoBehaviour<StateManager>.Instance.ChangeState(StateManager.State.Result);
    }


    private void OnCollisionEnter(Collision col)
    {
        Debug.LogFormat("BallController.OnCollisionEnter | col.name={0}", col.gameObject.name);
        if(SingletonMonoBehaviour<StateManager>.Instance.GetCurrentState() != StateManager.State.InGame)
        {
            return;
        }

        // A dying or finished ball ignores further contacts, so OnDead runs at most once per ball.
        if(state == State.Dead || state == State.End)
        {
            return;
        }

        // Matching is by GameObject name: "Ball(Clone)" is the name Unity gives an instance of an
        // object named Ball, and "StuckArrow" is the name OnHit gives a ball that has stuck.
        switch (col.gameObject.name)
        {
            case "Target":
                if(state == State.Init)
                {
                    OnHit();
                }
                break;
            case "Ball(Clone)":
            case "StuckArrow":
                OnDead();
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (SingletonMonoBehaviour<StateManager>.Instance.GetCurrentState() != StateManager.State.InGame)
        {
            return;
        }
        if (state == State.Dead || state == State.End)
        {
            return;
        }

        // Applies the same death rule as OnCollisionEnter to contacts that arrive as triggers,
        // such as touching a stuck ball whose collider OnHit turned into a trigger.
        switch (other.gameObject.name)
        {
            case "Ball(Clone)":
            case "StuckArrow":
                OnDead();
                break;
        }

        Debug.LogFormat("OnTriggerEnter | other.name={0}", other.gameObject.name);
    }

    private void OnHit()
    {
        transform.parent = stageController.StageCreator.targetTransform2;

        Rigidbody rigidbody = GetComponent<Rigidbody>();
        rigidbody.useGravity = false;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        rigidbody.isKinematic = true;

        AddScore(1);

        state = State.Stop;
        // As a trigger, the stuck ball no longer blocks other bodies; contacts with it reach
        // OnTriggerEnter instead.
        GetComponent<Collider>().isTrigger = true;
        ballShooter.OnHit();

        stageController.StageCreator.targetTransform.gameObject.GetComponent<Renderer>().material.color
                        = this.gameObject.GetComponent<Renderer>().material.color;

        // The new name and layer mark this ball as an obstacle, so a later ball that touches it
        // dies through the "StuckArrow" case.
        gameObject.name = "StuckArrow";
        gameObject.layer = LayerMask.NameToLayer("StuckArrow");

        Debug.LogFormat("BallController::OnCollisionEnter material.color={0}", this.gameObject.GetComponent<Renderer>().material.color);
        if (privacyPolicyButton.active)
        {
            privacyPolicyButton.SetActive(false);
        }

    }

    private void OnDead()
    {
        Debug.Log("state= State.Dead");
        // Sets gravity for the whole physics scene, not just for this ball.
        Physics.gravity = new Vector3(0, -9.8f, 0);
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        PlayDeadAnimation();
        gameObject.layer = LayerMask.NameToLayer("StuckArrow");
        state = State.Dead;
        
    }

    private void RayTest()
    {
        Ray ray = new Ray(transform.position, new Vector3(0, .5f, 1));
        
        RaycastHit hit;

        float distance = 1.0f;  // レイを飛ばす距離
        float radius = 1f;     // 球の半径

        if (Physics.SphereCast(ray, radius, out hit, distance))
        {

        }
    }

    public void Stop()
    {
        state = State.Stop;
    }

    private void PlayDeadAnimation()
    {
        // Random.Range with ints excludes the max, so side is 0 or 1 and the fall goes left or
        // right with even odds.
        int side = Random.Range(0, 2);
        float dropX = 2f;
        if (side == 0)
        {
            dropX *= -1;
        }

        // Spin and fall run together: four full turns (1440°) about z in 1.5 s, using
        // FastBeyond360 so the whole angle is travelled, joined with a 2 s move to world point
        // (±2, -8, 0).
        var s = DOTween.Sequence();
        s.Append(
            transform.DORotate(Vector3.forward * 360 * 4f, 1.5f, RotateMode.FastBeyond360))
            .Join(transform.DOMove(new Vector3(dropX, -8f, 0), 2f, false)
        );
    }

    IEnumerator StartDeadAnimation()
    {
        yield return new WaitForSeconds(0.01f);
    }

    private void OnFinishDeadAnimation()
    {
    }
}
