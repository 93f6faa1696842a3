/*
 * Runs Unity Ads. Awake initializes the SDK with a per-platform game id. ShowRewardedAd plays the
 * rewardedVideo placement and passes its result through three events. ShowAd plays a default ad on
 * every third call. Both show methods return at once when DebugManager has ads off.
 */
using UnityEngine;
using  UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour {

	public delegate void ShowResultHandler();
	private const int ShowAdsFrequency = 3;
	private int showAdsCount = 0;

	/// <summary>
	/// ハンドル
	/// </summary>
	public event ShowResultHandler onHandleShowResultFinished;
	public event ShowResultHandler onHandleShowResultSkipped;
	public event ShowResultHandler onHandleShowResultFailed;

	/// <summary>
	/// 起動時に実行される
	/// </summary>
	void Awake() {
		if (Advertisement.isSupported) {
			var enableTestMode = false;
			string gameId = string.Empty;


			if (Application.platform == RuntimePlatform.Android) {
				gameId = "YOUR_ANDROID_GAME_ID";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				gameId = "YOUR_IOS_GAME_ID";
			} else {
				// Platforms other than Android use the iOS id.
				gameId = "YOUR_IOS_GAME_ID";

			}

			Advertisement.Initialize(gameId, enableTestMode);


		} else {
			Debug.Log("Platform not supported");
		}
	}

	/// <summary>
	/// リワード広告表示
	/// </summary>
	public void ShowRewardedAd() {

		if (DebugManager.Instance.IsAdOff)
		{
			return;
		}



		Debug.Log ("UnityAdsManager.ShowRewardedAd()");
		if (Advertisement.IsReady("rewardedVideo")) {
			Debug.Log ("Advertisement.Show");

			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;

			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Finished, Skipped and Failed each raise their own event, and any other value counts as
	/// failed; a handler must be subscribed first, since the events are raised without a null
	/// check.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			this.onHandleShowResultFinished ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			this.onHandleShowResultSkipped ();
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			this.onHandleShowResultFailed ();
			break;
		default:
			this.onHandleShowResultFailed ();
			break;
		}
	}

	/// <summary>
	/// 広告表示
	/// </summary>
	public void ShowAd() {
		if (DebugManager.Instance.IsAdOff)
		{
			return;
		}


		// The counter grows on every call past the ad switch, shown or not: calls at counts 0 and
		// 3 may show, while counts 1, 2, 4 and 5 never do.
		if (Advertisement.IsReady() && showAdsCount % ShowAdsFrequency == 0)
		{
			Advertisement.Show();
		}
		showAdsCount++;

	}






}
