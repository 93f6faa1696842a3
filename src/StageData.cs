/*
 * Carries per-stage settings and copies RotateSpeed and ShiftLevel to both rotation components on
 * Start, so both values must be set before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageData : MonoBehaviour
{
    public int RequireArrowNum
    {
        get; set;
    }

    [SerializeField]
    AutoRotationForKinematic autoRotation;

    [SerializeField]
    AutoRotationForKinematic autoRotation2;

    public float RotateSpeed
    {
        get; set;
    }

    public int ShiftLevel
    {
        get; set;
    }

    void Start()
    {
        autoRotation.RotateSpeed = RotateSpeed;
        autoRotation.ShiftLevel = ShiftLevel;

        autoRotation2.RotateSpeed = RotateSpeed;
        autoRotation2.ShiftLevel = ShiftLevel;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
