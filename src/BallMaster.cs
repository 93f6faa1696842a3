using UnityEngine;

/// <summary>
/// Singleton with empty callbacks. Its nested BallData is a different type from GameData.BallData.
/// </summary>
public class BallMaster : SingletonMonoBehaviour<BallMaster>
{
    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public struct BallData
    {
        /// <summary>
        /// ボールのつよさ
        /// 
        /// </summary>
        private int ballId;

        private int baseValue; // コインを得るための基本数値 低いマスターデータだと報酬が全然もらえなくなっていくので調整の余地あり
        private int basePrice; // 能力ボールレベルを1上げるための基礎コインコスト
    }
}
