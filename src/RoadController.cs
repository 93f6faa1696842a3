using UnityEngine;

/// <summary>
/// Holds only a tip index, set in the inspector or through TipIndex.
/// </summary>
public class RoadController : MonoBehaviour {
    [SerializeField]
    private int tipIndex;

    public int TipIndex {
        get => tipIndex;
        set { tipIndex = value; }
    }

    // Start is called before the first frame update
    private void Start() {
    }

    // Update is called once per frame
    private void Update() {
    }
}
