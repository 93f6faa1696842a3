using UnityEngine;

/// <summary>
/// The scene's presenter.
/// </summary>
public class GamePresenter : MonoBehaviour
{
    [SerializeField]
    private StoreView storeView;

    public void UpdateCoin(ulong coin)
    {
        storeView.CoinNum.text = coin.ToString();
    }
}
