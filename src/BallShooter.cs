/*
 * Holds the next ball at the launch point and fires it on request. Reload spawns a ball at the
 * touch position, freezes it and tweens it to (0, -3.5, 0); the tween's completion callback moves
 * the state from Reload to Ready. Shot acts only in Ready, pushing the ball upward with shotForceY
 * and switching to Shotting. OnHit, called by BallController, advances the skin number and
 * reloads.
 */
using System.Collections;
using UnityEngine;

public class BallShooter : MonoBehaviour
{
    [SerializeField]
    private BallSpawner ballSpawner;
    private float ballSpawnTime = 0.01f;
    private float elapsedTime;
    private GameData.BallData ballData;
    [SerializeField]
    private GameData gameData;

    [SerializeField]
    private float shotForceY = 1000f;

    private int currentBallIndex;
    private GameObject currentArrow;
    /// <summary>
    /// Defaults to Reload, the enum's first value, so Shot does nothing until the first reload
    /// tween has completed.
    /// </summary>
    private State state;
    public enum State
    {
        Reload,
        Ready,
        Shotting,
    }

    // Use this for initialization
    void Start()
    {
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        var stageState = SingletonMonoBehaviour<StateManager>.Instance.GetCurrentState();
        if (stageState != StateManager.State.InGame)
        {
            return;
        }
        elapsedTime += Time.deltaTime;

    }

    public void Initialize()
    {
        elapsedTime = ballSpawnTime;
        ballData = new GameData.BallData();
        currentBallIndex = GameConstants.BALL_SKIN_NO_FIRST;
    }

    GameObject CreateBall()
    {
        //タップした位置のスクリーン座標を取得
        Debug.Log("CreateBall");
        Vector3 touchScreen = SingletonMonoBehaviour<TouchManager>.Instance.GetTouchPosition();

        Vector3 v = Camera.main.ScreenToWorldPoint(touchScreen);

        // The same BallData instance is passed on every spawn; only its ballId changes.
        ballData.ballId = currentBallIndex;

        return ballSpawner.CreateBall(this.ballData, v);
    }

    public void Shot()
    {
        if (state == State.Shotting) return;
        if (state == State.Reload) return;

        currentArrow.GetComponent<Rigidbody>().isKinematic = false;
        currentArrow.GetComponent<Rigidbody>().useGravity = true;
        currentArrow.GetComponent<Rigidbody>().AddForce(new Vector3(0, shotForceY, 0));

        HapticFeedback.PlaytHapticImpact(HapticFeedback.ImpactFeedback.Light);

        state = State.Shotting;
    }

    bool IsShoting()
    {
        if (state == State.Shotting)
        {
            return true;
        }
        return false;
    }

    public void OnHit()
    {
        // Skin numbers cycle: after BALL_SKIN_NO_LAST, the next number is BALL_SKIN_NO_FIRST
        // again.
        currentBallIndex++;
        if(currentBallIndex > GameConstants.BALL_SKIN_NO_LAST)
        {
            currentBallIndex = GameConstants.BALL_SKIN_NO_FIRST;
        }

        Reload();
    }

    public void Reload()
    {
        Debug.Log("Reload");
        //次の弓矢を生成する
        currentArrow = CreateBall();
        currentArrow.GetComponent<Rigidbody>().isKinematic = true;
        currentArrow.GetComponent<Rigidbody>().useGravity = false;

        Hashtable args = new Hashtable();
        args.Add("position", new Vector3(0, -3.5f, 0));
        args.Add("time", ballSpawnTime);
        // iTween calls OnCompleteReload by name on this GameObject when the move ends, so renaming
        // that method stops the switch to Ready.
        args.Add("oncompletetarget", this.gameObject);
        args.Add("oncomplete", "OnCompleteReload");
        iTween.MoveTo(currentArrow, args);
        state = State.Reload;
    }

    void OnCompleteReload()
    {
        state = State.Ready;
    }

}
