using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シングルトンでデータを保持して、状態に応じて適切なデータを更新して画面に表示する
/// 
/// ゲーム中データ
/// ゲーム終了時データ
/// 永続データ
/// </summary>
public class GameData : SingletonMonoBehaviour<GameData> {
	public class BallData {
		public int ballId;
		public int level;
		public bool unlocked;

		// コスト[1 平方 + level * 1.15 回mult]
		public ulong GetPriceForLevelup() {
			// The product is truncated to a whole number. Level 1 gives ×1.15, and level 5 gives
			// ×2.01.
			return (ulong)(GetPrice() * System.Math.Pow(1.15, level));
		}

		// スコア = 平方[ 基本スコア * (level * 1.05 回mult) ]
		public ulong GetScore() {
			// The multiplier grows 5% a level; at level 15, 1.05^15 ≈ 2.08. For ballId 1 at level
			// 1: 4 × 1.05 = 4.2, truncated to 4, + 1 = 5.
			return (ulong)(GetBaseScore() * System.Math.Pow(1.05, level)) + (ulong)level;
		}

		public ulong GetBaseScore() {
			// For ballId 3: 3 × 2 + 2³ = 14.
			return (ulong)ballId * 2u + (ulong)System.Math.Pow(2, ballId);
		}

		// 初期コスト 4^n + 100
		public ulong GetPrice() {
			// For ballId 2: 100 + 4² = 116.
			return 100u + (ulong)System.Math.Pow(4, ballId);
		}
	}

	// クラスを用意して、定義したクラスを Dictionary に定義する
	public Dictionary<int, BallData> ballSkinList = new Dictionary<int, BallData>();

	/// <summary> スコア/// 
	/// アローをストップさせてアローが刺さった時のスコア
	/// </summary>
	[SerializeField]
	private int score;

	/// <summary> ハイスコア </summary>
	[SerializeField]
	private int highScore;

	/// <summary> 総コイン数 </summary>
	[SerializeField]
	private ulong coin;

	/// <summary> ボールに当たって継続する場合のリトライ数 </summary>
	[SerializeField]
	private int retry;

	/// <summary> ステージ開始時に表示する球の No 1 ~</summary>
	[SerializeField]
	private int selectedBallNo;

	public int Score {
		get { return score; }
		set { score = value; }
	}

	public int HighScore {
		get { return highScore; }
		set { highScore = value; }
	}

	public ulong CoinNum {
		get { return coin; }
		set { coin = value; }
	}

	public int RetryNum {
		get { return retry; }
		set { retry = value; }
	}

	public int SelectedBallNo {
		get { return selectedBallNo; }
		set { selectedBallNo = value; }
	}

	/// <summary> 前回のステージ数 </summary>
	private int beforeStage;

	/// <summary> 達成数（矢の数)（10本 × 10ステージ = 進捗表示【最大 100】) </summary>
	[SerializeField]
	private int progress; // 矢の数

	/// <summary> 前回の達成数（矢の数）</summary>
	[SerializeField]
	private int beforeProgress;

	/// <summary> ゲーム開始後のステージ数 </summary>
	[SerializeField]
	private int currentStage;

	public int BeforeStage {
		get { return beforeStage; }
		set { beforeStage = value; }
	}

	public int Progress {
		get { return progress; }
		set { progress = value; }
	}

	public int BeforeProgress {
		get { return beforeProgress; }
		set { beforeProgress = value; }
	}

	public int CurrentStage {
		get { return currentStage; }
		set { currentStage = value; }
	}

	/// <summary> ボールが Over したらセットされて、最初の画面に戻るまではステージクリア処理を行わないためのフラグ </summary>
	public bool IsWaitingStageClear = false;

	/// <summary> 最終セーブ日時 </summary>
	private string lastSaveDateTime;

	/// <summary> 最終セーブ日時 </summary>
	public string LastSaveDateTime {
		get { return lastSaveDateTime; }
		set { lastSaveDateTime = value; }
	}

	private void Awake() {
		Debug.Log("GameData.Awake");
		// Dictionary.Add throws on a duplicate key, so the list is cleared first. Keys 1–10 equal
		// ballId, all start at level 1, and only 1 is unlocked.
		ballSkinList.Clear();
		for (var i = GameConstants.BALL_SKIN_NO_FIRST; i <= GameConstants.BALL_SKIN_NO_LAST; i++) {
			if (i == GameConstants.BALL_SKIN_NO_FIRST) {
				ballSkinList.Add(i, new BallData() {
					ballId = i,
					level = 1,
					unlocked = true
				});
			} else {
				ballSkinList.Add(i, new BallData() {
					ballId = i,
					level = 1,
					unlocked = false
				});
			}
		}

		// 1-based, matching the skin keys.
		selectedBallNo = GameConstants.BALL_SKIN_NO_FIRST;
	}

	public void Initialize() {
	}

	/// <summary>
	/// ゲーム開始時に初期化するデータ
	/// ステージが変わっても引き継がれるデータ
	/// </summary>
	public void InitializePerGame() {
		// Only retries and score reset. Coins, progress, stage and high score carry over.
		RetryNum = 0;
		Score = 0;
	}

	/// <summary>
	/// ハイスコア更新
	/// </summary>
	/// <returns>更新されたらTrue</returns>
	public bool UpdateHighScore() {
		// Strictly greater, so a tie does not count as a new record.
		if (Score > HighScore) {
			HighScore = Score;
			return true;
		}

		return false;
	}

	public void AddScore(int additionalScore) {
		Score = score + additionalScore;
		// Every scoring hit also adds one to Progress, so IsFirstPlay turns false after the first
		// hit.
		Progress = Progress + 1;
	}

	public void AddCoin(ulong additionalCoin) {
		CoinNum += additionalCoin;
	}

	public BallData GetBallData(int ballNo) {
		// Only keys 1–10 exist. Any other number throws KeyNotFoundException.
		return ballSkinList[ballNo];
	}

	/// <summary>
	/// 一度もプレイしているか？
	/// </summary>
	/// <returns></returns>
	public bool IsFirstPlay() {
		if (Progress > 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// ローカルに最新時間が設定されているか？
	/// </summary>
	/// <returns></returns>
	public bool existsLastSaveData() {
		return !string.IsNullOrEmpty(lastSaveDateTime);
	}
}
