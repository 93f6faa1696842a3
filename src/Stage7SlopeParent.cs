/*
 * Tilts two slopes in opposite directions on a timer. From 2 to 4 seconds they turn one way about
 * z. From 4 to 6 seconds they turn back. After that the timer restarts.
 */
using UnityEngine;

public class Stage7SlopeParent : MonoBehaviour
{
    [SerializeField]
    GameObject slopeLeft;

    [SerializeField]
    GameObject slopeRight;

    float elapsedTime = 0.0f;
    float openTime = 2.0f;
    float closeTime = 2.0f * 2;
    float finishTime = 2.0f * 3;
    float zAngle = 10f;

    // Start is called before the first frame update
    void Start()
    {
        elapsedTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime > openTime)
        {
            // At 10 degrees per second, each two-second phase turns each slope about 20 degrees.
            float angle = zAngle * Time.deltaTime;
            if (elapsedTime > finishTime)
            {
                // Restarting at -1 instead of 0 leaves a 3-second pause before the next opening.
                elapsedTime = -1.0f;
            }
            else if (elapsedTime > closeTime)
            {
                slopeLeft.transform.Rotate(new Vector3(0.0f, 0.0f, -angle));
                slopeRight.transform.Rotate(new Vector3(0.0f, 0.0f, angle));
            }
            else
            {
                slopeLeft.transform.Rotate(new Vector3(0.0f, 0.0f, angle));
                slopeRight.transform.Rotate(new Vector3(0.0f, 0.0f, -angle));
            }
        }
    }
}
