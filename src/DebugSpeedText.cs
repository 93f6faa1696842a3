using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the speed label and ball references; nothing here reads them.
/// </summary>
public class DebugSpeedText : MonoBehaviour
{
    [SerializeField]
    private Text speedText;
    [SerializeField]
    private BallController ballController;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
