using UnityEngine;

/// <summary>
/// Holds the game's state. It starts in Title, and every change is logged.
/// </summary>
public class StateManager : SingletonMonoBehaviour<StateManager>
{
    public enum State
    {
        Title,
        InGame,
        StageClear,
        Result,
        Continue,
    }

    private State currentState = State.Title;

    public State GetCurrentState()
    {
        return currentState;
    }

    public void ChangeState(State state)
    {
        Debug.LogFormat("StateManager.ChangeState {0} -> {1}", currentState, state);
        currentState = state;
    }
}
