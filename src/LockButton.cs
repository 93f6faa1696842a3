using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the price display of a lock button.
/// </summary>
public class LockButton : MonoBehaviour
{
    [SerializeField]
    private GameObject priceImage;

    [SerializeField]
    private Text priceText;
    public Text PriceText
    {
        get
        {
            return priceText;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Hides both the price background and the text, leaving only the button itself visible.
    /// </summary>
    public void Disable()
    {
        priceImage.SetActive(false);
        priceText.enabled = false;
    }

}
