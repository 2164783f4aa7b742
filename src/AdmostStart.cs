/*
 * Starts the AMR ad SDK when the scene begins and handles its interstitial and rewarded-video
 * callbacks. Each ad show is reported to AppsFlyer, Adjust, Facebook app events and Unity
 * Analytics. A rewarded video moves rewardedStatus through Ready, Show and Complete. The reward is
 * granted only when the video is dismissed after completing, and the PlayerPrefs value
 * RewardedVideoAwards, read at that moment, chooses which reward runs. App pause, resume and quit
 * are passed on to the SDK.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using AMR;
using InitScriptName;
using Facebook.Unity;
using com.adjust.sdk;

public class AdmostStart : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static AdmostStart Instance;
	public int lastOpenedLevel;
	private AMRSdkConfig config = new AMRSdkConfig();
	public RewardedState rewardedStatus;
	public enum RewardedState
	{
		None,
		Ready,
		Show,
		Dismiss,
		Complete,
		Fail
	}
	void Start()
	{

		Instance = this;
		rewardedStatus = RewardedState.None;
		
		// Assign ApplicationId provided by AdMost
		config.ApplicationIdAndroid = "ADMOST_ANDROID_APP_ID";
		config.ApplicationIdIOS = "ADMOST_IOS_APP_ID";

        // Optional: This id is only needed for banner integration
        config.BannerIdAndroid = "<Your Android Banner Zone Id>";
        config.BannerIdIOS = "<Your IOS Banner Zone Id>";

        // Optional: This id is only needed for interstitial integration
        config.InterstitialIdAndroid = "ADMOST_ANDROID_INTERSTITIAL_ZONE_ID";
		config.InterstitialIdIOS = "ADMOST_IOS_INTERSTITIAL_ZONE_ID";

        // Optional: This id is only needed for rewarded video integration
        config.RewardedVideoIdAndroid = "ADMOST_ANDROID_REWARDED_ZONE_ID";
		config.RewardedVideoIdIOS = "ADMOST_IOS_REWARDED_ZONE_ID";

        // Initialize AMR SDK
        AMRSDK.startWithConfig(config);
		
		AMRSDK.startTestSuite (new string[] {
			"ADMOST_ANDROID_INTERSTITIAL_ZONE_ID",
			"ADMOST_ANDROID_REWARDED_ZONE_ID"
		});

		// Both ad types are preloaded here, and each dismissal requests a new one, so an ad can be
		// ready for the next show.
		AMRSDK.loadInterstitial ();
		AMRSDK.loadRewardedVideo ();
		AMRSDK.setOnRewardedVideoReady(OnVideoReady);
		AMRSDK.setOnRewardedVideoShow(OnVideoShow);
		AMRSDK.setOnRewardedVideoDismiss(OnVideoDismiss);
		AMRSDK.setOnRewardedVideoComplete(OnVideoComplete);
		AMRSDK.setOnRewardedVideoFail(OnVideoFail);
		
		
		AMRSDK.setOnInterstitialReady(OnInterstitialReady);
		AMRSDK.setOnInterstitialShow(OnInterstitialShow);
		AMRSDK.setOnInterstitialFail(OnInterstitialFail);
		AMRSDK.setOnInterstitialDismiss(OnInterstitialDismiss);

	
	}
	
	/// <summary>
	/// Marks the user as subject to GDPR with consent given, then restarts the SDK with the same
	/// config, so the ids set in Start still apply.
	/// </summary>
	public void GdprCondition ()
	{
		config.SubjectToGDPR = "1";
		config.UserConsent = "1";
		AMRSDK.startWithConfig(config);

	}	
	#region INTERSTITIAL
	public void OnInterstitialReady (string networkName, double ecpm)
	{
		
		Debug.Log ("<AMRSDK> OnInterstitialReady: " + networkName);
		
		
	}
	
	/// <summary>
	/// Writes 0 to adShowFunc on every interstitial show. game_Index is (RG_number + 1) / 2 with
	/// integer division, so RG_number 3 and 4 both give 2. It is sent only when RewadLevels equals
	/// 5, together with the rewarded-level index; otherwise 0 and lastOpenedLevel are logged.
	/// </summary>
	public void OnInterstitialShow ()
	{
		Debug.Log ("<AMRSDK> OnInterstitialShow");
		PlayerPrefs.SetInt ("adShowFunc", 0);
		var af_inters_parameters = new Dictionary<string, string>();
		af_inters_parameters.Add(AFInAppEvents.CURRENCY, "0");
		af_inters_parameters.Add(AFInAppEvents.REVENUE, "0");
		af_inters_parameters.Add(AFInAppEvents.QUANTITY, "0");
		AppsFlyer.trackRichEvent("ads show", af_inters_parameters);

		Adjust.trackEvent(new AdjustEvent("ADJUST_INTERSTITIAL_EVENT_TOKEN"));

		//---------------unity analytics

		int game_Index = (PlayerPrefs.GetInt("RG_number")+1) / 2;
		if (PlayerPrefs.GetInt ("RewadLevels") == 5)
		{
			int level_Index = PlayerPrefs.GetInt("lastOpenedLevel_rewarded");
			LogADSEvent ("AdsShow", 1, game_Index, level_Index, 1);
		}
		else
		{
			int level_Index = PlayerPrefs.GetInt("lastOpenedLevel");
		
			LogADSEvent ("AdsShow", 1, 0, level_Index, 1);

		}
		Analytics.CustomEvent ("ads", new Dictionary<string, object>
		{
			{"ads", 1}, {"ads_even", 1}
		});
	}
	
	public void OnInterstitialFail (string error)
	{
		Debug.Log ("<AMRSDK> OnInterstitialFail: " + error);
	}
	
	/// <summary>
	/// Requests the next interstitial so one is loaded for the next show.
	/// </summary>
	public void OnInterstitialDismiss ()
	{
		AMRSDK.loadInterstitial ();
	
		Debug.Log ("<AMRSDK> OnInterstitialDismiss");
	}
	#endregion

	#region VIDEO
	public void OnVideoReady (string networkName, double ecpm)
	{
		rewardedStatus = RewardedState.Ready;
		Debug.Log ("<AMRSDK> OnVideoReady: " + networkName + "with ecpm: " + ecpm);
	}
	
	/// <summary>
	/// For reward code 4, the daily-rewards loading overlay is hidden once the video appears.
	/// </summary>
	public void OnVideoShow ()
	{
		rewardedStatus = RewardedState.Show;
		if (PlayerPrefs.GetInt("RewardedVideoAwards") == 4){
		GameObject.Find("Canvas").transform.Find("DailyRewardsPopup").transform.Find("Loading").gameObject.SetActive(false);
		}
		Debug.Log ("<AMRSDK> OnVideoShow");
		LogADSEvent ("RewardedShow", 1, 0, PlayerPrefs.GetInt("lastOpenedLevel"), 1);

		
		var af_rewards_parameters = new Dictionary<string, string>();
		af_rewards_parameters.Add(AFInAppEvents.CURRENCY, "0");
		af_rewards_parameters.Add(AFInAppEvents.REVENUE, "0");
		af_rewards_parameters.Add(AFInAppEvents.QUANTITY, "0");
		AppsFlyer.trackRichEvent("rewarded show", af_rewards_parameters);

		
		Adjust.trackEvent(new AdjustEvent("ADJUST_REWARDED_EVENT_TOKEN"));
	}
	
	/// <summary>
	/// A reward is granted only if OnVideoComplete ran before the dismissal. A video closed early
	/// leaves the status at Show and grants nothing. In every case the next rewarded video is
	/// requested at the end.
	/// </summary>
	public void OnVideoDismiss ()
	{

		Debug.Log ("<AMRSDK> - OnVideoDismiss");

		if (rewardedStatus == RewardedState.Complete)
		{
			// Runs the reward for the stored code. A code that matches no case still logs
			// RewardedComplete and is reset to 0 below.
			switch (PlayerPrefs.GetInt("RewardedVideoAwards"))
			{
			// Code 1 adds one gem directly in PlayerPrefs, plays the reward animation and, through
			// GotoMap, returns to the map after about a second.
			case 1:
				PlayerPrefs.SetInt ("Gems", PlayerPrefs.GetInt("Gems") + 1);
				InOutManager.instance.startAnimation(1, 0, 0, 0);

				if (PlayerPrefs.GetInt ("RewadLevels") == 5)
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel_reward");
					int game_Index = (PlayerPrefs.GetInt("RG_number")+1) / 2;
					LogSOURCEEvent ("Reward_Stars", "RewardedVideoAppQuit", game_Index, level_Index, 1, 1);
				}
				else
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel");
					LogSOURCEEvent ("Reward_Stars", "RewardedVideoAppQuit", 0, level_Index, 1, 1);
				}
				StartCoroutine (GotoMap ());

					break;
			case 2:
					InOutManager.instance.startAnimationReward (1, 0, 0, 0);

				if (PlayerPrefs.GetInt ("RewadLevels") == 5)
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel_reward");
					int game_Index = (PlayerPrefs.GetInt("RG_number")+1) / 2;
					LogSOURCEEvent ("Reward_Stars", "RewardedVideoShop", game_Index, level_Index, 1, 1);
				}
				else
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel");
					LogSOURCEEvent ("Reward_Stars", "RewardedVideoShop", 0, level_Index, 1, 1);
				}

				break;
			// Code 3 triggers the booster on the first child of the -Meshes object. It then sets
			// the game state to Playing on reward levels; otherwise it sets GameTutorial, unless
			// the status still holds the enum's default value.
			case 3:
				GameObject meshes = GameObject.Find("-Meshes");
				meshes.gameObject.transform.GetChild(0).GetComponent<RewardedBoost>().randomInterval();

				if (PlayerPrefs.GetInt ("RewadLevels") == 5)
				{
					GamePlay.Instance.GameStatus = GameState.Playing;
				}
				else if (GamePlay.Instance.GameStatus != default(GameState))
				{
					GamePlay.Instance.GameStatus = GameState.GameTutorial;
				}

				if (PlayerPrefs.GetInt ("RewadLevels") == 5)
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel_reward");
					int game_Index = (PlayerPrefs.GetInt("RG_number")+1) / 2;
					LogSOURCEEvent ("Booster_Bomb", "RewardedVideoGameplay", game_Index, level_Index, 0, 1);
				}
				else
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel");
					LogSOURCEEvent ("Booster_Bomb", "RewardedVideoGameplay", 0, level_Index, 0, 1);
				}
				break;
			// Code 4 hides the daily-rewards loading overlay and the return-ads button if they are
			// showing, then spins the wheel.
			case 4:
				Transform dailyRewardsPopup = GameObject.Find("Canvas").transform.Find("DailyRewardsPopup");
				if (dailyRewardsPopup.transform.Find("Loading").gameObject.activeSelf)
				{
					dailyRewardsPopup.transform.Find("Loading").gameObject.SetActive(false);
				}
				DailyRewardsInterface dailyRewards = dailyRewardsPopup.GetComponent<DailyRewardsInterface>();
				if (dailyRewards.ReturnAdsButton.activeSelf)
				{
					dailyRewards.ReturnAdsButton.SetActive(false);
				}
				dailyRewards.TurnWheel(false);
				break;
			case 5:
				InOutManager.instance.startAnimationReward (1, 0, 0, 0);

				if (PlayerPrefs.GetInt ("RewadLevels") == 5)
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel_reward");
					int game_Index = (PlayerPrefs.GetInt("RG_number")+1) / 2;
					LogSOURCEEvent ("Reward_Stars", "RewardedVideoPlayOn", game_Index, level_Index, 1, 1);
				}
				else
				{
					int level_Index = PlayerPrefs.GetInt("OpenLevel");
					LogSOURCEEvent ("Reward_Stars", "RewardedVideoPlayOn", 0, level_Index, 1, 1);
				}

					break;
			// Code 6 flags the completion screen's RewardManager as rewarded before starting its
			// star coroutine on that component.
			case 6:
				RewardManager rewardManager = GameObject.Find("Canvas").transform.Find("MenuComplete").GetComponent<RewardManager>();
				rewardManager.rewardedEvent = true;
				rewardManager.StartCoroutine(rewardManager.ShootStar());
				break;
			// Code 7 starts the claim screen's double-claim coroutine.
			case 7:
				ChestGift chestGift = GameObject.Find("Canvas").transform.Find("Claimscreen").GetComponent<ChestGift>();
				chestGift.StartCoroutine(chestGift.DoubleClaim());
					break;
			}

			AnalyticsEvent ();

			// Clearing the code and leaving the Complete status means a later dismissal cannot
			// grant the same reward again.
			PlayerPrefs.SetInt("RewardedVideoAwards",0);
			rewardedStatus = RewardedState.Dismiss;

		}
		
		AMRSDK.loadRewardedVideo();
		Debug.LogError("RewardedStatus: " + rewardedStatus);
	}
	
	public void OnVideoComplete ()
	{
		rewardedStatus = RewardedState.Complete;
		Debug.Log ("<AMRSDK> - OnVideoComplete");
	}
	
	/// <summary>
	/// A failed video clears the reward code so that no reward runs afterwards. For code 4 it also
	/// hides the daily-rewards loading overlay.
	/// </summary>
	public void OnVideoFail (string errorMessage)
	{
		rewardedStatus = RewardedState.Fail;

		if (PlayerPrefs.GetInt("RewardedVideoAwards") == 4){
		GameObject.Find("Canvas").transform.Find("DailyRewardsPopup").transform.Find("Loading").gameObject.SetActive(false);
		}
		
		
		PlayerPrefs.SetInt("RewardedVideoAwards",0);
		Debug.Log ("<AMRSDK> OnVideoFail called and reason is : " + errorMessage);
	}
	#endregion
	
	/// <summary>
	/// Lifecycle calls are passed on only after the SDK reports it is initialized. Pausing sends
	/// onPause and then onStop; resuming sends onStart and then onResume.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if(!AMRSDK.initialized())
			return;
		
		if(paused)
		{
			AMRSDK.onPause();
			AMRSDK.onStop();
		}
		else
		{
			AMRSDK.onStart();
			AMRSDK.onResume();
		}
	}
	
	void OnApplicationQuit()
	{
		
		AMRSDK.onDestroy();
	}
	
	
	
	/// <summary>
	/// Uses the same game and level indexing as the interstitial report, logged as RewardedComplete
	/// after a reward has been granted.
	/// </summary>
	void AnalyticsEvent ()
	{
		int game_Index = (PlayerPrefs.GetInt("RG_number")+1) / 2;
		if (PlayerPrefs.GetInt ("RewadLevels") == 5)
		{
			int level_Index = PlayerPrefs.GetInt("lastOpenedLevel_rewarded");
			LogADSEvent ("RewardedComplete", 1, game_Index, level_Index, 1);
		}
		else
		{
			int level_Index = PlayerPrefs.GetInt("lastOpenedLevel");
			
			LogADSEvent ("RewardedComplete", 1, 0, level_Index, 1);
			
		}
		Analytics.CustomEvent ("ads", new Dictionary<string, object>
		                       {
			{"ads", 1}, {"ads_even", 1}
		});
	}
	/// <summary>
	/// Waits one second, reads the last opened level, shows the Loading overlay and yields once
	/// more. It then loads the map for that level: 0 to 999 opens map and 1000 to 2999 opens map2,
	/// so 1500 goes to map2. Any other value loads no scene, but openMenuPlay is still set to 1.
	/// </summary>
	IEnumerator GotoMap(){
	
		yield return new WaitForSeconds(1f);
		lastOpenedLevel = PlayerPrefs.GetInt("lastOpenedLevel");
		GameObject.Find("Canvas").transform.Find("Loading").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.001f);


		PlayerPrefs.SetInt("openMenuPlay",1);
		if(lastOpenedLevel >= 0 && lastOpenedLevel < 1000){
			SceneManager.LoadSceneAsync("map");}
		else if (lastOpenedLevel >= 1000 && lastOpenedLevel < 3000){
			SceneManager.LoadSceneAsync("map2");}

	}


	/// <summary>
	/// Adds one gem through InitScript, while code 1 of the dismissal handler writes the Gems
	/// preference directly.
	/// </summary>
	public void giveRewardStar(){
		InitScript.Instance.AddGems(1);
	}
	
	
	
	
	//--------Analytics------------
	public void LogSOURCEEvent (string action, string label, int game_Index, int level_Index, int value, double valToSum)
	{
		// Builds the parameters for a Facebook SOURCE app event; valToSum is narrowed to float for
		// FB.LogAppEvent.
		var parameters = new Dictionary<string, object>();
		parameters ["Action"] = action;
		parameters ["Label"] = label;
		parameters ["Game_Index"] = game_Index;
		parameters ["Level_Index"] = level_Index;
		parameters ["Value"] = value;
		
		FB.LogAppEvent(
			"SOURCE",
			(float)valToSum,
			parameters
			);
	}
	
	public void LogADSEvent (string label, int value, int game_Index, int level_Index, double valToSum)
	{
		// Logs under the ADS event name with the game and level indices.
		var parameters = new Dictionary<string, object>();
		parameters ["Label"] = label;
		parameters ["Value"] = value;
		parameters ["Game_Index"] = game_Index;
		parameters ["Level_Index"] = level_Index;
		
		FB.LogAppEvent(
			"ADS",
			(float)valToSum,
			parameters
			);
	}
	public void LogADSREWARDEDEvent (string label, int value, int reward_Index, int level_Index, double valToSum)
	{
		// Uses the same ADS event name as LogADSEvent but sends Reward_Index in place of
		// Game_Index.
		var parameters = new Dictionary<string, object>();
		parameters ["Label"] = label;
		parameters ["Value"] = value;
		parameters ["Level_Index"] = level_Index;
		parameters ["Reward_Index"] = reward_Index;
		
		FB.LogAppEvent(
			"ADS",
			(float)valToSum,
			parameters
			);
	}
}
