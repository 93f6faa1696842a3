/*
 * Picks a base color from a fixed table of nine groups and returns tints of it blended toward
 * white. Initialize chooses a random group and restarts the sequence. SetColorGroup sets the group
 * but leaves the sequence position unchanged. GetRandomGradationColor takes its blend amount at
 * random or in order from 50 fixed steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetColorController : MonoBehaviour
{
    public enum ColorGroup
    {
        Red,
        Pink,
        Purple,
        Blue,
        SkyBlue,
        Green,
        YellowGreen,
        Yellow,
        Orange,
    }
    /// <summary>
    /// Holds Red, the first enum value, until a group is set.
    /// </summary>
    private ColorGroup colorGroup;

    private const float convert = 255.0f;
    private static readonly Dictionary<ColorGroup, Color> colorGroupList = new Dictionary<ColorGroup, Color>()
    {
        // 赤系
        { ColorGroup.Red, new Color(255/convert, 85/convert, 85/convert) },
        // ピンク
        { ColorGroup.Pink, new Color(255/convert, 80/convert, 196/convert) },
        // 紫
        { ColorGroup.Purple, new Color(197/convert, 80/convert, 255/convert) },
        // 青系
        { ColorGroup.Blue, new Color(80/convert, 80/convert, 255/convert) },
        // 水色
        { ColorGroup.SkyBlue, new Color(80/convert, 196/convert, 255/convert) },
        // 緑系
        { ColorGroup.Green, new Color(80/convert, 255/convert, 197/convert) },
        // 黄緑
        { ColorGroup.YellowGreen, new Color(138/convert, 255/convert, 80/convert) },
        // 黄系
        { ColorGroup.Yellow, new Color(254/convert, 255/convert, 80/convert) },
        // オレンジ
        { ColorGroup.Orange, new Color(254/convert, 138/convert, 80/convert) },
    };

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetColorGroup(ColorGroup colorGroup)
    {
        this.colorGroup = colorGroup;
    }

    public void Initialize()
    {
        colorGroup = EnumExtension.Random<ColorGroup>();
        gradationIndex = 0;
    }

    private ColorGroup GetCurrentGroup()
    {
        return colorGroup;
    }

    private Color GetCurrentGroupColor()
    {
        return colorGroupList[colorGroup];
    }

    private int gradationIndex = 0;

    public Color GetRandomGradationColor(bool isRandom)
    {
        float[] tList = new float[50];
        for (int i = 0; i < 50; i++)
        {
            // Steps of 0.02 run from 0 to 0.98, so the tint never reaches pure white; step 25
            // gives t = 0.5.
            tList[i] = 2.0f * i / 100.0f;
        }

        float t = 0.0f;
        if (isRandom == true)
        {
            t = tList.GetRandom();
        }
        else
        {
            // In order mode the index advances once per call and wraps to 0 after step 49, so the
            // 51st call repeats the first tint.
            int i = gradationIndex % tList.Length;
            t = tList[i];
            gradationIndex++;
            if (gradationIndex >= tList.Length)
            {
                gradationIndex = 0;
            }
        }

        // Example: Red (1, 0.333, 0.333) at t = 0.5 gives about (1, 0.667, 0.667).
        Color randomColor = Color.Lerp(GetCurrentGroupColor(), Color.white, t);

        Debug.LogFormat("GetRandomGradationColor randomColor={0} t={1}", randomColor, t);

        return randomColor;
    }
}
