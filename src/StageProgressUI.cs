/*
 * Shows stage progress: a stage label and how many more hits are still required. UpdateColor tints
 * the gauge, its begin cap and, when full, its end cap from one fill amount.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StageProgressUI : MonoBehaviour
{
    [SerializeField]
    private GameData gameData;

    [SerializeField]
    private StageLogic stageLogic;

    [SerializeField]
    private Text currentStage;

    [SerializeField]
    private Text nextStage;

    [SerializeField]
    private Image gaugeImage;

    [SerializeField]
    private Image beginGaugeImage;

    [SerializeField]
    private Image endGaugeImage;

    [SerializeField]
    private Text remainNumText;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Progress(int requireNum, int score)
    {
        // Example: 10 required with 4 scored shows 6. The count goes negative when the score
        // passes the requirement.
        int remainNum = requireNum - score;
        remainNumText.text = remainNum.ToString();
    }

    public void UpdateStage(int stage)
    {
        currentStage.text = "STAGE " + stage.ToString();
    }

    private float GetGaugeFillAmount()
    {
        return 0.0f;
    }

    private void UpdateColor(float fillAmount)
    {
        int r = 237;
        // At fill 0.5, g = 202 - 51 = 151 and b = 103 - 51 = 52; at fill 1, g = 99 and b = 0,
        // while r stays 237.
        int g = 202 - (int)(103.0f * fillAmount);
        int b = 103 - (int)(103.0f * fillAmount);
        Color color = new Color(r / 255.0f, g / 255.0f, b / 255.0f);
        gaugeImage.color = color;
        beginGaugeImage.color = color;
        // The tolerance lets a fill just under 1, caused by float error, still count as full.
        if (fillAmount >= 0.999999f)
        {
            endGaugeImage.color = color;
        }
        else
        {
            Color color2 = new Color(136.0f / 255.0f, 136.0f / 255.0f, 136.0f / 255.0f);
            endGaugeImage.color = color2;
        }
    }
    
}
