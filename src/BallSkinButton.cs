/*
 * Holds Inspector-assigned parts of one store entry and exposes them read-only; the store view
 * sets the image and the value and price texts, and shows or hides the lock image and ball group
 * for each entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallSkinButton : MonoBehaviour
{
    [SerializeField]
    private Image ballImage;

    public Image BallImage
    {
        get
        {
            return ballImage;
        }
    }

    [SerializeField]
    private Text ballValueText;

    public Text BallValueText
    {
        get
        {
            return ballValueText;
        }
    }

    [SerializeField]
    private Text priceText;
    public Text PriceText
    {
        get { return priceText; }
    }

    [SerializeField]
    private Image lockImage;
    public Image LockImage
    {
        get { return lockImage; }
    }

    /// <summary>
    /// Whole ball display group, which the store view hides while the skin is locked.
    /// </summary>
    [SerializeField]
    private GameObject ballUI;
    public GameObject BallUI
    {
        get
        {
            return ballUI;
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
}
