/*
 * Swings the object left and right along x around where it stood at Awake. The offset is amplitude
 * times the sine of an angle in degrees that grows by Speed every frame, and SetLevel sets Speed
 * from a level.
 */
using UnityEngine;

public class MovingHorizontal : MonoBehaviour {
    /// <summary>初期位置</summary>
    Vector3 initialPosition;

    /// <summary>角度</summary>
    float theta = 0;

    [SerializeField]
    float amplitude = 1.0f;

    [SerializeField]
    float Speed = 0.5f;

    const float speedMin = 1.0f;
    const float speedMax = 6.0f;

    const float levelMax = 10.0f;

    void Awake() {
        initialPosition = gameObject.transform.position;
    }

    void Start() {
    }

    public void SetLevel(int level) {
        Speed = GetCurrentLevelSpeed(level);
    }

    /// <summary>
    /// Levels map linearly onto speeds from 1 to 6, capped at level 10. Level 5 gives Lerp(1, 6,
    /// 0.5) = 3.5, level 12 gives 6, and a negative level gives 1 because Mathf.Lerp clamps its
    /// fraction to 0..1.
    /// </summary>
    private float GetCurrentLevelSpeed(int level) {
        float level_ = level;
        if (level_ > levelMax) {
            level_ = levelMax;
        }

        return Mathf.Lerp(speedMin, speedMax, level_ / levelMax);
    }

    double ToRadians(double theta) {
        return theta * System.Math.PI / 180;
    }

    void Update() {
        UpdatePosition();

        // Speed is in degrees per frame, not scaled by Time.deltaTime.
        theta = theta + Speed;
        if (theta > 360) {
            theta = 0;
        }
    }

    void UpdatePosition() {
        Vector3 tempPosition = gameObject.transform.position;
        // Only x is rewritten; y and z keep the object's current values, so motion on those axes
        // from elsewhere is preserved.
        tempPosition.x = initialPosition.x + (float)(System.Math.Sin(ToRadians(theta)) * amplitude);
        gameObject.transform.position = tempPosition;
    }
}
