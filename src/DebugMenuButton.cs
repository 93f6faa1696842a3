/*
 * Opens the debug canvas when the debug button is clicked; the listener is registered in Awake,
 * and both objects are exposed through read-only properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMenuButton : MonoBehaviour
{
    public GameObject DebugCanvas {
        get{
            return debugCanvas;
        }
    }

    public Button DebugButton {
        get {
            return debugButton;
        }
    }

    [SerializeField]
    private GameObject debugCanvas;

    [SerializeField]
    private Button debugButton;

    // Use this for initialization
    void Awake()
    {
        DebugButton.onClick.AddListener(OnDebugButton);
    }

    void OnDebugButton()
    {
        debugCanvas.SetActive(true);
    }
}
