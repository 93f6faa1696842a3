/*
 * Fills a UI text with a version label once, in Awake, as "Ver " followed by the integer
 * GetVersionText returns; a return of 0 shows "Ver 0".
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugVersionText : MonoBehaviour
{
    [SerializeField]
    private Text versionText;
    // Use this for initialization
    void Awake()
    {
        versionText.text = "Ver " + GetVersionText().ToString();
    }

    private int GetVersionText()
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string version = IOSVersion.GetBuildNumber();
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
            int versionCode = AndroidVersion.GetVersionCode();
        }

        return 0;
    }
}
