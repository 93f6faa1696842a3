/*
 * Exposes the welcome-back panel's Inspector-assigned parts read-only for other code to wire and
 * fill: two collect buttons, a label on the second one and the earned coin text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WelcomeBackView : MonoBehaviour
{
    [SerializeField]
    private Button collectButton;
    public Button CollectButton
    {
        get
        {
            return collectButton;
        }
    }
    [SerializeField]
    private Button collectDoubleButton;
    public Button CollectDoubleButton
    {
        get
        {
            return collectDoubleButton;
        }
    }
    [SerializeField]
    private Text collectDoubleButtonText;
    public Text CollectDoubleButtonText
    {
        get
        {
            return collectDoubleButtonText;
        }
    }

    [SerializeField]
    private Text earnedCoinText;
    public Text EarnedCoinText
    {
        get
        {
            return earnedCoinText;
        }
    }

}
