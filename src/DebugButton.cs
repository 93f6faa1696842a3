/*
 * Lets other code replace the label text of a debug button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugButton : MonoBehaviour
{
    [SerializeField]
    private Text DebugButtonText;

    public void SetText(string text)
    {
        DebugButtonText.text = text;
    }
}
