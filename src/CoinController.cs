using UnityEngine;

public class CoinController : MonoBehaviour {

    private Vector3 rotateVec = new Vector3(0, 0, 90);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 90 degrees per second about Z, independent of frame rate.
        transform.Rotate(rotateVec * Time.deltaTime);
    }

    public GameObject CoinEffect;

    /// <summary>
    /// The linked effect is removed together with the coin.
    /// </summary>
    void OnDestroy() {
        if (CoinEffect != null) Destroy(CoinEffect);
    }
}
