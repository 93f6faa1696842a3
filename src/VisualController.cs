/*
 * Drives a two-color gradient skybox. Initialize shows the first skybox material and records its
 * colors, and ChangeColor or DebugChangeColor switch to colorSkyBox and pick a new top and bottom
 * pair. Update then blends the material's colors from the previous pair to the new one over two
 * seconds. beforeColor holds where each blend starts and is moved to the target when a blend ends,
 * so consecutive changes chain without jumps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 空の下地の色をランダムで変更し、
/// グラデーションさせます。
/// </summary>
public class VisualController : MonoBehaviour {
    /// <summary>
    /// Only the first entry is used, by Initialize.
    /// </summary>
    public Material[] skybox;

    public struct ColorSet {
        /// <summary> 上側の色 </summary>
        public Color topColor;

        /// <summary> 下側の色 </summary>
        public Color bottomColor;

        public override string ToString() {
            return "top=" + topColor.ToString() + ",bottom-" + bottomColor.ToString();
        }
    }

    [SerializeField]
    private StageLogic stageLogic;

    /// <summary>
    /// Awake fills this with 15 pairs: eight preset top colors over white, then seven custom pairs.
    /// </summary>
    private List<ColorSet> colorList = new List<ColorSet>();

    /// <summary> マテリアルの色 </summary>
    [SerializeField]
    public Material colorSkyBox;

    /// <summary> 現在の色 </summary>
    public ColorSet color;

    /// <summary> 一致する前の色 </summary>
    ColorSet beforeColor;

    /// <summary> 色が変更しきるまでの時間 </summary>
    float changeColorTime = 2.0f; // [s]

    float elapseTime;

    /// <summary>
    /// True once a blend has reached its target; Update then does nothing until ChangeColor or
    /// DebugChangeColor clears it.
    /// </summary>
    bool colorChanged;

    /// <summary>
    /// Next entry DebugChangeColor shows, cycling through colorList in order.
    /// </summary>
    private int debugIndex;

    void Awake() {
        // 黒と白を追加
        colorList.Add(new ColorSet() {
            topColor = Color.black,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.yellow,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.red,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.blue,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.green,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.cyan,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.magenta,
            bottomColor = Color.white
        });
        colorList.Add(new ColorSet() {
            topColor = Color.grey,
            bottomColor = Color.white
        });

        // Channel values are written on a 0–255 scale and divided by 255 because Color takes 0–1.
        AddColorList(new Color(1f, 64f / 255f, 64f / 255f), new Color(1f, 0xe4 / 255f, 0xc7 / 255f));
        AddColorList(new Color(0xfe / 255f, 152f / 255f, 37f / 255f), new Color(1f, 1f, 0xde / 255f));
        AddColorList(new Color(0xf5 / 255f, 0xf6 / 255f, 41f / 255f), new Color(0xe4 / 255f, 0xfb / 255f, 0xdf / 255f));
        AddColorList(new Color(125f / 255f, 230f / 255f, 125f / 255f), new Color(0xd4 / 255f, 0xf5 / 255f, 1f));
        AddColorList(new Color(0x9f / 255f, 248f / 255f, 248f / 255f), new Color(0xed / 255f, 0xe9 / 255f, 1f));
        AddColorList(new Color(82f / 255f, 82f / 255f, 1f), new Color(1f, 0xe2 / 255f, 0xf7 / 255f));
        AddColorList(new Color(0xbc / 255f, 101f / 255f, 0xbc / 255f), new Color(1f, 0xe2 / 255f, 0xe2 / 255f));
    }

    void AddColorList(Color top, Color bottom) {
        colorList.Add(new ColorSet() {
            topColor = top,
            bottomColor = bottom
        });
    }

    /// <summary>
    /// Reads _Color1 as the bottom color and _Color2 as the top, the same mapping Update writes. It
    /// copies the pair to beforeColor so the next blend starts from these colors.
    /// </summary>
    public void Initialize() {
        int skyboxNo = 0;
        RenderSettings.skybox = skybox[skyboxNo];

        color.bottomColor = skybox[skyboxNo].GetColor("_Color1");
        color.topColor = skybox[skyboxNo].GetColor("_Color2");

        beforeColor = color;
    }

    /** 色合い確認 */
    bool IsSameColor(Color c1, Color c2) {
        if (c1 == c2) {
            return true;
        }

        return false;
    }

    public void ChangeColor() {
        RenderSettings.skybox = colorSkyBox;

        // If the pick repeats the previous top color, up to five more picks are tried, and after
        // five misses the repeat is kept. Only the top color is compared.
        ColorSet temp = colorList.GetRandom();

        if (IsSameColor(temp.topColor, beforeColor.topColor)) {
            for (int i = 0; i < 5; i++) {
                temp = colorList.GetRandom();
                if (!IsSameColor(temp.topColor, beforeColor.topColor)) {
                    break;
                }
            }
        }

        color = temp;

        // Restarting the timer and clearing colorChanged makes Update blend from beforeColor to
        // the new pair.
        elapseTime = 0f;
        colorChanged = false;
        Debug.LogFormat("ChangeColor color={0}, beforeColor={1}", color.ToString(), beforeColor.ToString());
    }

    public void DebugChangeColor() {
        RenderSettings.skybox = colorSkyBox;

        color = colorList[debugIndex];

        elapseTime = 0f;
        colorChanged = false;
        Debug.LogFormat("ChangeColor color={0}, beforeColor={1}", color.ToString(), beforeColor.ToString());

        // 次回は次のインデックスに
        debugIndex++;
        // With 15 entries, index 14 is followed by 0.
        if (debugIndex >= colorList.Count) {
            debugIndex = 0;
        }
    }

    void Start() {
    }

    void Update() {
        if (colorChanged) {
            return;
        }

        elapseTime += Time.deltaTime;

        // The blend weight runs from 0 to 1 over changeColorTime, so 0.5 s gives 0.25. Past 2 s it
        // is clamped to 1, the blend is marked done and beforeColor becomes the target. This final
        // frame still writes the exact target colors.
        float w = elapseTime / changeColorTime;
        if (w > 1) {
            w = 1;
            colorChanged = true;
            beforeColor = color;
            elapseTime = 0;
        }

        Color temp = Color.Lerp(beforeColor.topColor, color.topColor, w);
        colorSkyBox.SetColor("_Color2", temp);
        Color temp2 = Color.Lerp(beforeColor.bottomColor, color.bottomColor, w);
        colorSkyBox.SetColor("_Color1", temp2);
    }
}
