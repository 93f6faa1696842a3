/*
 * Spawns a ball about every two seconds of InGame time, cycling through the unlocked skins. Update
 * counts time only while the StateManager reports InGame. Once the wait has passed, it refills the
 * queue if it is empty, takes the next skin, and passes it with a random x position to the
 * BallSpawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoBallSpawner : MonoBehaviour
{
    [SerializeField]
    private BallSpawner ballSpawner;
    [SerializeField]
    private GameData gameData;

    /// <summary>
    /// Holds the skins still to be spawned in this round; it is refilled only after it empties, so
    /// each round spawns every eligible skin once, in the order ballSkinList enumerates them.
    /// </summary>
    Queue<GameData.BallData> ballQueue = new Queue<GameData.BallData>();
    float spawnWaitTime = 2f;
    float xRange = 2.1f;

    // Delay Manage
    float elapseTime;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        var state = SingletonMonoBehaviour<StateManager>.Instance.GetCurrentState();
        if (state != StateManager.State.InGame)
        {
            return;
        }
        elapseTime += Time.deltaTime;

        // If PushQueue finds no eligible skin, elapseTime is not reset, so the refill is retried
        // on every frame.
        if(elapseTime > spawnWaitTime)
        {
            if(ballQueue.Count <= 0)
            {
                this.PushQueue();
            }

            if(ballQueue.Count >= 1)
            {
                GameData.BallData ballData = ballQueue.Dequeue();
                ballSpawner.CreateBall(ballData, GetRandomSpawnPosition());
                elapseTime = 0;
            }
        }
    }

    void PushQueue()
    {
        foreach (KeyValuePair<int, GameData.BallData> entry in gameData.ballSkinList)
        {
            // The first skin number is never auto-spawned, whether it is unlocked or not.
            if(entry.Value.ballId == GameConstants.BALL_SKIN_NO_FIRST)
            {
                continue;
            }

            if (entry.Value.unlocked)
            {
                ballQueue.Enqueue(entry.Value);
            }
        }
    }

    private Vector3 GetRandomSpawnPosition()
    {
        Vector3 position = new Vector3();
        // The float overload of Random.Range includes both ends, so x lies in [-2.1, 2.1], while y
        // and z stay 0.
        position.x = Random.Range(-xRange, xRange);

        return position;
    }
}
