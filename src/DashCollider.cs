/*
 * Handles trigger contacts only during the InGame state, branching on the other object's tag; the
 * "coin" tag leads to no action.
 */
using UnityEngine;

public class DashCollider : MonoBehaviour
{
    [SerializeField]
    private BallController ballController;

    private void OnTriggerEnter(Collider other)
    {
        if (SingletonMonoBehaviour<StateManager>.Instance.GetCurrentState() != StateManager.State.InGame)
        {
            return;
        }
        switch (other.gameObject.tag)
        {
            case "coin":

                break;
        }
    }
}
