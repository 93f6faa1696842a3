/*
 * Builds the in-game debug screen. Start writes the DebugManager.IsDebug state into the mode
 * label, wires the back button and calls Initialize. Initialize instantiates the button prefab
 * under Content and labels each copy from buttonName. Each button passes its index to
 * OnButtonClick, where only indices 0 to 2 have actions.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugView : MonoBehaviour {

    [SerializeField] private GameObject debugCanvas;
    public GameObject DebugCanvas
    {
        get
        {
            return debugCanvas;
        }
    }

    [SerializeField] private Button backButton;
    public Button BackButton
    {
        get
        {
            return backButton;
        }
    }

    [SerializeField] private Button debugButton;
    public Button DebugButton
    {
        get
        {
            return debugButton;
        }
    }

    [SerializeField] private GameObject debugMenuButtonPrefab;
    [SerializeField] private Text debugModeText;
    public Text DebugModeText
    {
        get
        {
            return debugModeText;
        }
    }

    [SerializeField] private GameObject Content;
    /// <summary>
    /// The array index is the number OnButtonClick receives; Initialize makes buttons for indices 0
    /// to 9, so later entries are never shown.
    /// </summary>
    private string[] buttonName = {
        "プレイヤーデータ初期化",
        "デバッグモード On/Off",
        "ダッシュのみ On/Off",
        "未開放ボール追加",
        "未開放ボール数だけジャンプ台数追加",
        "デバッグ画像表示On/Off",   
        "オールクリア",
        "プラチナレベル未満ならプラチナレベルにする",
        "お金増やす",
        "続けた時のドロップレア率MAXに上げる",
        "通常の継続確率MAXに上げる",
        "進捗強制 + 1ステージ",
        "絵魚発生",
    };

    #region Unity events

    void Awake()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    // Use this for initialization
    void Start () {
        if (DebugManager.Instance.IsDebug)
        {
            this.DebugModeText.text = "DebugMode : On";
        }
        else
        {
            this.DebugModeText.text = "DebugMode : Off";
        }

        this.BackButton.onClick.AddListener(this.OnBackButton);
        this.Initialize();
    }

    #endregion

    #region private methods

    #endregion

    #region public methods

    public void Initialize()
    {
        for(var i = 0; i < 10; i++)
        {
            this.CreateButton(i);
        }
    }

    private void DestroyDebugMenu()
    {
        foreach (Transform child in this.Content.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
    }

    private void CreateButton(int i)
    {
        // Without a Content object no button is created and no error is raised.
        if(this.Content == null)
        {
            return;
        }
        Transform t = this.SetChild(this.Content, this.debugMenuButtonPrefab, "Button");
        // The prefab must carry both DebugButton and Button, since both results are used without a
        // null check.
        var debugButton = t.GetComponent<DebugButton>();
        var button = t.GetComponent<Button>();
        debugButton.SetText(this.buttonName[i]);

        // The lambda captures the parameter i, which is fresh on each CreateButton call, so every
        // button keeps its own index.
        button.onClick.AddListener(() =>
        {
            this.OnButtonClick(i);
        });

    }

    private void OnButtonClick(int no)
    {
        switch (no)
        {
            case 0:
                // Clears every PlayerPrefs key, including those SaveDataManager writes; GameData
                // in memory keeps its values until the next Load.
                PlayerPrefs.DeleteAll();

                break;
            case 1:
                if (DebugManager.Instance.IsDebug == true)
                {
                    DebugManager.Instance.IsDebug = false;

                    this.DebugModeText.text = "DebugMode : Off";
                }
                else
                {
                    DebugManager.Instance.IsDebug = true;
                    this.DebugModeText.text = "DebugMode : On";
                }
                break;
            case 2:
                    if (DebugManager.Instance.IsDashOnly == true)
                {
                    DebugManager.Instance.IsDashOnly = false;
                }
                else
                {
                    DebugManager.Instance.IsDashOnly = true;
                }
                break;

        }
    }


    public Transform SetChild(GameObject parent, GameObject child, string name = null)
    {
        var instance = GameObject.Instantiate(child);
        // SetParent keeps the world transform by default, so under a scaled parent the local scale
        // changes; the reset to 1 below undoes that.
        instance.transform.SetParent(parent.transform);
        // Instantiate names the copy after the prefab with a (Clone) suffix, so the name is
        // replaced with the given one or the plain prefab name.
        instance.name = name != null ? name : child.name;
        instance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        return instance.transform;
    }

    private void OnBackButton()
    {
        // Deactivating keeps the created buttons; Start runs once per object, so showing the view
        // again adds no buttons.
        this.gameObject.SetActive(false);
    }

    #endregion
}
