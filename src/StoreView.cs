/*
 * Builds and runs the ball skin store. Initialize clears the content container, wraps skins 1
 * through 10 from the game data in BallInfo records and creates one button per skin. A click
 * unlocks a locked skin or levels up an unlocked one. Both paths charge coins, save the change,
 * refresh that button and send the new coin total to the presenter. Each BallInfo keeps its
 * button's transform so later refreshes reach the same entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StoreView : MonoBehaviour
{
    [SerializeField]
    private Text coinNum;
    public Text CoinNum
    {
        get { return coinNum; }
    }

    [SerializeField]
    private Button backButton;
    public Button BackButton
    {
        get { return backButton; }
    }

    [SerializeField]
    private GameData gameData;

    [SerializeField]
    private GameObject Content;

    [SerializeField]
    private GamePresenter gamePresenter;

    [SerializeField]
    private BallSkinController ballSkinController;

    /// <summary>
    /// Pairs a skin number with its data and the button made for it. listButton stays null until
    /// CreateBallSkinButton sets it, and UpdateButton needs it set.
    /// </summary>
    private class BallInfo
    {
        public int ballNo;
        GameData.BallData ballData;
        public Transform listButton;

        public BallInfo(int bno, GameData.BallData ballData)
        {
            ballNo = bno;
            this.ballData = ballData;
        }

        public GameData.BallData BallData
        {
            get { return ballData; }
        }
    }

    public void Initialize()
    {
        Debug.Log("StoreView.Initialize");
        // Destroy is deferred to the end of the frame, so the old buttons still exist while the
        // new ones are added.
        foreach (Transform child in Content.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        Dictionary<int, BallInfo> ballSkinList = new Dictionary<int, BallInfo>();
        for (int bno = GameConstants.BALL_SKIN_NO_FIRST; bno <= GameConstants.BALL_SKIN_NO_LAST; bno++)
        {
            ballSkinList.Add(bno, new BallInfo(bno, gameData.ballSkinList[bno]));
        }
        // Buttonの生成
        foreach (KeyValuePair<int, BallInfo> p in ballSkinList)
        {
            CreateButton(p.Value);
        }
    }

    private Transform CreateBallSkinButton(BallInfo info)
    {
        Debug.Log("CreateButton isPurchased==true");
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Skin/BallSkinButton");
        // Creates the entry under Content, named "Button" and scaled to 0.9.
        Transform child = SetChild(Content, prefab, "Button");

        child.GetComponent<BallSkinButton>().BallImage.sprite = GetSprite(info.ballNo);

        double score = info.BallData.GetScore();
        child.GetComponent<BallSkinButton>().BallValueText.text = score.ToHumanReadableString();

        info.listButton = child;

        return child;
    }

    private void CreateButton(BallInfo info)
    {
        // Order matters: UpdateButton reads info.listButton, which this call assigns.
        Transform buttonTransform = CreateBallSkinButton(info);
        UpdateButton(info);
        // The lambda captures this entry's info, so each button acts on its own skin.
        buttonTransform.GetComponent<Button>().onClick.AddListener(() => {

            OnButtonClick(info);
        });
    }

    private void UpdateButton(BallInfo info)
    {

        BallSkinButton skinButton = info.listButton.GetComponent<BallSkinButton>();
        // An unlocked skin shows its current score and level-up price. A locked skin hides the
        // ball group, shows the lock and displays its base score and unlock price.
        if (info.BallData.unlocked)
        {
            skinButton.BallUI.SetActive(true);
            skinButton.LockImage.enabled = false;
            double price = info.BallData.GetPriceForLevelup();
            skinButton.PriceText.text = price.ToHumanReadableString();
            double score = info.BallData.GetScore();
            skinButton.BallValueText.text = score.ToHumanReadableString();
        }
        else
        {
            skinButton.BallUI.SetActive(false);
            skinButton.LockImage.enabled = true;
            double price = info.BallData.GetPrice();
            skinButton.PriceText.text = price.ToHumanReadableString();
            double score = info.BallData.GetBaseScore();
            skinButton.BallValueText.text = score.ToHumanReadableString();
        }
    }

    private Sprite GetSprite(int ballNo)
    {
        Debug.Log("Player.GetSprite bookNo=" + ballNo);
        string name = "Images/Skin/" + ballSkinController.GetThumbnailName(ballNo);
        Sprite sprite = Resources.Load<Sprite>(name);
        return sprite;
    }

    /// <summary>
    /// Equal coins and price are enough.
    /// </summary>
    private bool IsPurchasable(ulong price)
    {
        if (gameData.CoinNum >= price)
        {
            return true;
        }
        return false;
    }

    private void Purchase(ulong price)
    {
        // Checks again here, so a price above the coin total leaves the coins untouched.
        if (IsPurchasable(price))
        {
            Debug.LogFormat("OnButtonClick | Purchase price={0} coinNum={1}", price, gameData.CoinNum);
            // Saves right after the deduction, before the caller records the unlock or the new
            // level.
            gameData.CoinNum -= price;
            SingletonMonoBehaviour<SaveDataManager>.Instance.Save();
        }
    }

    private void OnButtonClick(BallInfo info)
    {
        if (info.BallData.unlocked == false)
        {
            // 初回解除
            OnBallPurchased(info);
        }
        else
        {
            // レベルアップ
            OnBallLevelup(info);
        }
    }

    private void OnBallPurchased(BallInfo info)
    {
        // Returns with nothing changed when coins fall short.
        if (!IsPurchasable(info.BallData.GetPrice()))
        {
            return;
        }

        Purchase(info.BallData.GetPrice());

        // Save
        SingletonMonoBehaviour<SaveDataManager>.Instance.SavePurchasedBallSkin(info.ballNo);
        // BallSkinの有効化
        info.BallData.unlocked = true;
        // The unlocked flag is set before the refresh, so the button switches to the unlocked
        // layout.
        UpdateButton(info);
        gamePresenter.UpdateCoin(gameData.CoinNum);
    }

    private void OnBallLevelup(BallInfo info)
    {
        if (!IsPurchasable(info.BallData.GetPriceForLevelup()))
        {
            return;
        }
        // The charge is read before the level increments, so it is the price at the current level.
        Purchase(info.BallData.GetPriceForLevelup());

        // Level up
        info.BallData.level++;
        // The new level is saved, and the button is refreshed with values read after the
        // increment.
        SingletonMonoBehaviour<SaveDataManager>.Instance.SavePurchasedBallLevel(info.ballNo, info.BallData.level);
        UpdateButton(info);
        gamePresenter.UpdateCoin(gameData.CoinNum);
    }

    /// <summary>
    /// Instantiates a copy of the prefab under parent. It scales the copy to 0.7 for the name
    /// "LockButton" and to 0.9 (450/500) otherwise. A null name gives the copy the prefab's own
    /// name.
    /// </summary>
    public Transform SetChild(GameObject parent, GameObject child, string name = null)
    {
        GameObject instance = GameObject.Instantiate(child);
        instance.transform.SetParent(parent.transform);
        if (name == "LockButton")
        {
            var ss = 350f / 500f;
            instance.transform.localScale = new Vector3(ss, ss, ss);
        }
        else
        {
            var ss = 450f / 500f;
            instance.transform.localScale = new Vector3(ss, ss, ss);
        }
        instance.name = name != null ? name : child.name;
        return instance.transform;
    }

}
