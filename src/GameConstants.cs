/*
 * Ball skin numbers run 1 through 10 inclusive; -1 marks none.
 */
using UnityEngine;

public static class GameConstants
{
    public const int BALL_SKIN_NO_FIRST = 1;

    public const int BALL_SKIN_NO_LAST = 10;

    public const int BALL_SKIN_NO_INVALID = -1;
}
