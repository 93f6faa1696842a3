/*
 * Follows a target in LateUpdate, after the target has moved that frame. The camera's x is the
 * target's x divided by cameraScrollXRate and clamped to ±cameraXMax, y is fixed at 2.2, and z
 * stays 9.8 behind the target.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private GameObject target;

    [SerializeField]
    private Vector3 up = new Vector3(0, 1, 0);

    private Vector3 cameraPosition = new Vector3(0, 1, 0);

    [SerializeField]
    private float cameraXMax = 1;
    [SerializeField]
    private float cameraScrollXRate = 10;
    private const float cameraZ = -9.8f;
    private float cameraY = 2.2f;

    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {
        cameraPosition = transform.position;
        //x軸のみ移動処理
        cameraPosition.x = target.transform.position.x / cameraScrollXRate;
        // For example, a target x of 15 with a rate of 10 gives 1.5, which is clamped to 1.
        if (cameraPosition.x > cameraXMax)
        {
            cameraPosition.x = cameraXMax;
        }else if(cameraPosition.x < -1 * cameraXMax)
        {
            cameraPosition.x = cameraXMax * -1;
        }

        cameraPosition.y = cameraY;

        cameraPosition.z = target.transform.position.z + cameraZ;
        transform.position = cameraPosition;


    }
}
