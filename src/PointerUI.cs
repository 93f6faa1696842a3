/*
 * Swings a UI pointer back and forth along a bar. The angle grows by Speed degrees each frame, and
 * the pointer's local x is the sine of that angle times the bar half-width, plus an offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointerUI : MonoBehaviour
{
    public float Speed
    {
        get;
        set;
    }

    [SerializeField]
    private GameObject pointer;

    private double theta;
    private Vector3 position;

    [SerializeField]
    private float barImageHalfWidth = 300.0f;

    [SerializeField]
    private float pointerOffsetX = 8.0f;

    void Awake()
    {
        Speed = 2.8f;
    }

    void Start()
    {

    }

    private double ToRadians(double theta)
    {
        return theta * System.Math.PI / 180.0;
    }

    // Update is called once per frame
    void Update()
    {
        position = pointer.transform.position; // ワールド座標
        position = pointer.gameObject.GetComponent<RectTransform>().anchoredPosition3D; // ローカル座標
        // With a half-width of 300 and an offset of 8, x spans -292 to 308 and reaches 308 at 90
        // degrees.
        position.x = (float)(System.Math.Sin(ToRadians(theta)) * barImageHalfWidth + pointerOffsetX);
        theta += Speed;
        // The reset is per frame, so the swing's pace depends on frame rate.
        if (theta > 360)
        {
            theta = 0;
        }
        pointer.gameObject.GetComponent<RectTransform>().anchoredPosition = position;
    }
}
