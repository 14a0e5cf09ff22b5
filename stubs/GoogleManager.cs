// Stand-in for Google Play Games (sign-in, achievements, leaderboard) and AdMob (banner and
// rewarded video), which can't be had here. Sign-in finds no account (and is not tried in Offline
// Mode); achievements are kept in memory and the boards write them to the log; a rewarded video
// is ready a few seconds after it is requested, and showing it grants its reward at once by its
// tag, as the game's handler of a finished video does.
using UnityEngine;
using System.Collections.Generic;

public class GoogleManager : MonoBehaviour
{
	public static GoogleManager sharedGoogleManager;
	public Engine engine;

	/// <summary>
	/// Seconds of game time a requested video takes to load.
	/// </summary>
	float videoLoadSeconds = 2f;

	bool isSignedIn;
	bool isVideoLoaded;
	bool isVideoLoading;
	Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

	void Awake()
	{
		if (sharedGoogleManager != null && sharedGoogleManager != this)
		{
			Destroy(gameObject);
		}
		else
		{
			sharedGoogleManager = this;
		}
	}

	#region Google Play Games
	public void AuthenticateGPGS()
	{
		Debug.Log("GPGS: activated");
	}

	public void LoginGooglePlay()
	{
		if (engine.pdb.optionOfflineMode)
		{
			Debug.Log("GPGS: Offline Mode, sign-in not tried");
			return;
		}
		isSignedIn = false;
		Debug.Log("GPGS: sign-in failed, no account found");
	}

	public void achievementUnlock(string id)
	{
		achievementSteps[id] = Mathf.Max(getAchievementSteps(id), 1);
	}

	public void achievementIncrement(string id)
	{
		achievementSteps[id] = getAchievementSteps(id) + 1;
	}

	int getAchievementSteps(string id)
	{
		int steps;
		achievementSteps.TryGetValue(id, out steps);
		return steps;
	}

	public void ShowAchievementBoard()
	{
		Debug.Log("GPGS achievements: " + achievementSteps.Count);
		foreach (KeyValuePair<string, int> a in achievementSteps)
		{
			Debug.Log("  " + a.Key + " : " + a.Value);
		}
	}

	public void ShowLeaderboard()
	{
		Debug.Log("GPGS leaderboard: no scores (signed in: " + isSignedIn + ")");
	}
	#endregion

	#region AdMob
	public void AdmobAuthenticate()
	{
		Debug.Log("AdMob: initialized");
		RequestRewardBasedVideo();
	}

	// No banner is drawn.
	public void ShowBannerAds()
	{
	}

	public void HideBannerAds()
	{
	}

	public void RequestRewardBasedVideo()
	{
		if (isVideoLoaded || isVideoLoading)
		{
			return;
		}
		isVideoLoading = true;
		Invoke("OnRewardVideoLoaded", videoLoadSeconds);
	}

	void OnRewardVideoLoaded()
	{
		isVideoLoading = false;
		isVideoLoaded = true;
	}

	public bool isRewardAdsAvailable()
	{
		return isVideoLoaded;
	}

	/// <summary>
	/// Shows the loaded video (nothing when none is loaded); watched to the end at once, so its
	/// reward is granted, then the next video is requested.
	/// </summary>
	public void ShowRewardAds(string tag)
	{
		if (!isVideoLoaded)
		{
			return;
		}
		isVideoLoaded = false;
		Debug.Log("AdMob: rewarded video watched, " + tag);

		PlayerDatabase pdb = engine.pdb;
		if (tag == "DiamondAds")
		{
			pdb.shopCooldownWatchVideo = Misc.GetCurrentSeconds();
			engine.AddDiamond(Tuning.diamondWatchAds);
			engine.popupGetDiamond.ShowPopup("WatchVideoThanks", Tuning.diamondWatchAds);
			engine.RefreshTabShop();
		}
		else if (tag == "ATKAds")
		{
			pdb.ads_double_attack = Misc.GetCurrentSeconds();
			engine.RefreshTabShop();
		}
		else if (tag == "GoldAds")
		{
			pdb.ads_double_gold = Misc.GetCurrentSeconds();
			engine.RefreshTabShop();
		}
		else if (tag == "DoubleOfflineIncome")
		{
			engine.popupOffline.OfflineDouble();
		}
		else if (tag == "SkipSideJob")
		{
			pdb.cooldownRefreshJobWatchAds = Misc.GetCurrentMinutes();
			JobManager.sharedJobManager.tempRefreshJob.funcRefreshJob();
			engine.popupInfoText.HidePopup();
		}

		RequestRewardBasedVideo();
	}
	#endregion
}
