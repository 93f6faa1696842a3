using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exposes title-screen widgets so other code can set the high score and hook the skin button.
/// </summary>
public class TitleView : MonoBehaviour
{
    [SerializeField]
    private Text highScore;
    public Text HighScore
    {
        get { return highScore; }
    }

    [SerializeField]
    private Button skinButton;
    public Button SkinButton
    {
        get { return skinButton; }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
