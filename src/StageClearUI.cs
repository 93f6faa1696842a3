using UnityEngine;

/// <summary>
/// Slides the stage-clear banner in from the left once, over two seconds.
/// </summary>
public class StageClearUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Starts half a screen width left of the origin, e.g. -540 on a 1080 px screen, and moves
        // to +540.
        this.gameObject.transform.position = new Vector3(Screen.width / 2 * -1, this.gameObject.transform.position.y, 0);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", Screen.width / 2, "time", 2.0f));
    }

    // Update is called once per frame
    void Update()
    {
    }
}
