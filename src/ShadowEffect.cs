using UnityEngine;

public class ShadowEffect : MonoBehaviour
{
    readonly float time = 0.01f;
    // Use this for initialization
    void Start()
    {
        // Starts with no width and grows to 0.1 after a 0.01 s delay.
        gameObject.transform.localScale = new Vector3(0f, 1f, 0f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", .1f, "z", 0.1f, "delay", time));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Jumps straight to 0.2, which is larger than the animated size.
    /// </summary>
    public void Immidiate()
    {
        gameObject.transform.localScale = new Vector3(.2f, 1, .2f);
    }

    public void Play()
    {

    }
}
