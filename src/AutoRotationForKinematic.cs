using UnityEngine;

/// <summary>
/// Spins its object about Z by turning the transform, so a kinematic body turns with it.
/// </summary>
public class AutoRotationForKinematic : MonoBehaviour
{
    /// <summary>
    /// Degrees per second; the sign sets the direction.
    /// </summary>
    public float RotateSpeed
    {
        get; set;
    }

    /// <summary>
    /// Above 0, the spin reverses every shiftTime seconds.
    /// </summary>
    public int ShiftLevel
    {
        get; set;
    }

    private const float shiftTime = 2.0f;
    private float elapsedTime;
    private float direction = 1f;

    // Update is called once per frame
    void Update()
    {
        if (ShiftLevel > 0)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= shiftTime)
            {
                elapsedTime -= shiftTime;
                direction *= -1f;
            }
        }

        transform.Rotate(new Vector3(0f, 0f, RotateSpeed * direction * Time.deltaTime));
    }
}
