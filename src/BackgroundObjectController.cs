using UnityEngine;

/// <summary>
/// Has no logic of its own, and both callbacks are empty.
/// </summary>
public class BackgroundObjectController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
