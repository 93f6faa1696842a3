using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
    readonly float scaleTime = 0.1f;
    // Use this for initialization
    void Start()
    {
        // Starts as a thin sliver. It widens to 0.25 after 0.1 s while fading out over one second
        // from the start.
        gameObject.transform.localScale = new Vector3(0.01f, 1f, 0.01f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", .25f, "z", 0.25f, "delay", scaleTime));
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 1));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
