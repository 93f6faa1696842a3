/*
 * Runs AppLovin rewarded and interstitial ads and turns AppLovin event strings into C# events.
 * ShowRewardedAd and ShowAd first check DebugManager's ad switch. Each then shows a ready ad or
 * requests a load, and returns whether an ad was shown. lastShowInterstitialDateTime is reset by
 * shows and hide events, and it spaces out interstitials.
 */
using UnityEngine;
using System;

public class AppLovinAdsManager : MonoBehaviour {

	public delegate void ShowResultHandler();
	private const int ShowAdsFrequency = 3;
	private DateTime lastShowInterstitialDateTime;
	bool isShowVideoFirstTime = true;

	/// <summary>
	/// ハンドル
	/// </summary>
	public event ShowResultHandler onHandleShowResultFinished;
	public event ShowResultHandler onHandleVideoFinished;

	/// <summary>
	/// 起動時に実行される
	/// </summary>
	void Awake() {


		lastShowInterstitialDateTime = DateTime.Now;



	}

	/// <summary>
	/// 起動時に実行される
	/// </summary>
	void Start() {
		// Registers the listener name with AppLovin; onAppLovinEventReceived is private and is not
		// called from within this class.
		AppLovin.SetUnityAdListener("ApplovinAdsContinueReward");

	}

	/// <summary>
	/// 広告表示の準備できているかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsReadyRewardedAd() {
		if (AppLovin.IsIncentInterstitialReady(null)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// リワード広告表示
	/// </summary>
	public bool ShowRewardedAd() {


		if (DebugManager.Instance.IsAdOff)
		{
			return false;
		}



		if (AppLovin.IsIncentInterstitialReady(null))
		{
			Debug.Log("IsIncentInterstitialReady == true");
			AppLovin.ShowRewardedInterstitial();
			lastShowInterstitialDateTime = DateTime.Now;
			return true;
		}
		else
		{
			Debug.LogWarning("IsIncentInterstitialReady == false");
			// 最終フォールバック: リワード広告がロードされていない場合（プリロードされていない場合）
			AppLovin.LoadRewardedInterstitial(null);
			return false;
		}

	}

	private void onAppLovinEventReceived(string ev)
	{
		Debug.LogFormat ("onAppLovinEventReceived ev={0}", ev);

		// Branches test the string with Contains in this order and the first match wins.
		// Subscribers must be attached before a reward or video-stopped event arrives, since both
		// events are raised without a null check.
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			Debug.Log ("onAppLovinEventReceived REWARDAPPROVEDINFO");
			this.onHandleShowResultFinished ();
		} else if (ev.Contains ("LOADEDREWARDED")) {
			Debug.Log ("onAppLovinEventReceived LOADEDREWARDED");
		} else if (ev.Contains ("LOADREWARDEDFAILED")) {
			Debug.Log ("onAppLovinEventReceived LOADREWARDEDFAILED");
		} else if (ev.Contains ("HIDDENREWARDED")) {
			AppLovin.LoadRewardedInterstitial (null);
			Debug.Log ("onAppLovinEventReceived HIDDENREWARDED");
			// Hiding any ad restarts the 30-second wait that ShowAd checks.
			this.lastShowInterstitialDateTime = DateTime.Now;
		}else if (ev.Contains ("HIDDENINTER")) {
			AppLovin.PreloadInterstitial (null);
			this.lastShowInterstitialDateTime = DateTime.Now;
			Debug.Log ("onAppLovinEventReceived HIDDENINTER");
		} else if (ev.Contains ("VIDEOSTOPPED")) {
			Debug.Log ("onAppLovinEventReceived VIDEOSTOPPED");
			this.onHandleVideoFinished ();
		}




	}

	/// <summary>
	/// 広告表示
	/// </summary>
	public bool ShowAd() {


		if (DebugManager.Instance.IsAdOff)
		{
			return false;
		}



		if (AppLovin.HasPreloadedInterstitial(null))
		{
			var timeSpan = DateTime.Now - lastShowInterstitialDateTime; 
			// The first call with a preloaded ad shows it at once. After that, for example, an ad
			// hidden at t=0 is refused at t=20 and shown at t=31.
			if (timeSpan.TotalSeconds >= 30 || isShowVideoFirstTime) {
				AppLovin.ShowInterstitial();
				Debug.Log ("ShowAd success");
				isShowVideoFirstTime = false;
				return true;
			} else {
				Debug.LogFormat ("ShowAd not elapsed 30 minutes TimeSpan.TotalMinutes={0}", timeSpan.TotalSeconds.ToString());
			}

		}
		else
		{
			AppLovin.PreloadInterstitial(null);
		}

		return false;





	}






}
