using UnityEngine;

/// <summary>
/// Adds nothing to StageObjectController, and both callbacks are empty.
/// </summary>
public class WallObjectController : StageObjectController {
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
