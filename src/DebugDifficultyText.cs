using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a difficulty label reference; nothing here writes to it.
/// </summary>
public class DebugDifficultyText : MonoBehaviour
{
    [SerializeField]
    private Text difficultyText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
