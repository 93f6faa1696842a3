/*
 * Base component holding a serialized tipIndex exposed through TipIndex; WallObjectController
 * derives from it.
 */
using UnityEngine;

/// <summary>
/// ステージ上のゲームオブジェクトの基底クラス
/// </summary>
public class StageObjectController : MonoBehaviour {
	[SerializeField]
	private int tipIndex;

	public int TipIndex {
		get => tipIndex;
		set { tipIndex = value; }
	}

}
