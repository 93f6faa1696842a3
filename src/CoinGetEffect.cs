using UnityEngine;

public class CoinGetEffect : MonoBehaviour
{
    private const float scaleTime = 0.1f;

    [SerializeField]
    private float effectScale = 2.8f;

    // Start is called before the first frame update
    void Start()
    {
        // Starts thin in x and z. It grows to effectScale after a 0.1 s delay, while the fade to
        // zero starts at once.
        gameObject.transform.localScale = new Vector3(0.15f, 1, 0.15f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", effectScale, "z", effectScale, "delay", scaleTime));
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", scaleTime));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
