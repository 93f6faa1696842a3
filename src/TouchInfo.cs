using UnityEngine;

/// <summary>
/// Touch states; None is set to 99 so it stays apart from the phase values above it.
/// </summary>
public enum TouchInfo
{
    Began, // タッチ開始
    Moved, // ドラッグ中
    Stationary, // タッチ位置が静止
    Ended, // タッチ終了
    Canceled,
    None = 99,
}
