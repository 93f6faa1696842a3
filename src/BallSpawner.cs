/*
 * Spawns a ball from the first prefab under parentObject at a fixed point. It tints the ball with
 * a random gradation color that is applied to the skin material for its ballId, and a debug
 * setting can override that ballId.
 */
using UnityEngine;

public class BallSpawner : MonoBehaviour {
    [SerializeField]
    private GameObject[] ballPrefab;
    [SerializeField]
    private BallSkinController ballSkinController;
    [SerializeField]
    private Transform parentObject;
    [SerializeField]
    private TargetColorController targetColorController;

    public GameObject CreateBall(GameData.BallData ballData, Vector3 position) {
        var pos = new Vector3(0f, -6.21f, 0f);

        if (ballData != null &&
            SingletonMonoBehaviour<DebugManager>.Instance.IsDebug &&
            SingletonMonoBehaviour<DebugManager>.Instance.SpawnBallId != GameConstants.BALL_SKIN_NO_INVALID) {
            // BallData is a class, so this rewrites ballId on the caller's object, and the change
            // outlives this call.
            ballData.ballId = SingletonMonoBehaviour<DebugManager>.Instance.SpawnBallId;
        }

        // On null input the error is logged and null is returned, so callers must handle a missing
        // ball.
        if (ballData == null) {
            Debug.LogError("CreateBall ballData is null");
            return null;
        }

        var ball = Instantiate<GameObject>(
            ballPrefab[0], // プレハブ指定
            pos, // 出現位置
            Quaternion.Euler( 0, 0, 0 ), // 出現角度
            parentObject
        );

        var material = ballSkinController.GetMaterial(ballData.ballId);
        // The random color is first stored on the skin material and then copied to the new ball's
        // own renderer material, so only the color carries over, not the skin material itself.
        material.color = targetColorController.GetRandomGradationColor(true);
        ball.GetComponent<MeshRenderer>().material.color = material.color;
        ball.name = "Arrow";
        return ball;
    }
}
