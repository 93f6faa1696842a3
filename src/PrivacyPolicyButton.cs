/*
 * Subscribes in Start so a click on the serialized button opens the privacy policy page with
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyButton : MonoBehaviour
{
    [SerializeField] private Button privacyPolicyButton;

    void Start()
    {
        this.privacyPolicyButton.onClick.AddListener(this.OnPrivacyPolicyButtonClicked);
    }

    private void OnPrivacyPolicyButtonClicked()
    {
        Application.OpenURL("http://app-publisher.example/privacy");
    }
}
