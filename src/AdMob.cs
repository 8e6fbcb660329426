using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type)
	{
	}
}

[ExecuteInEditMode]
public class AdMob : MonoBehaviour
{
    public static AdMob Instance;

    [HeaderAttribute("Main Settings")]
    public bool dntDestroyOnLoad;

	public bool isTesting;

    public bool useVideoAdsIsteadOfInterstitial;

    public bool useAgregator;

    public bool reloadBannersIfNotLoaded;

    [HeaderAttribute("Ads Content Rating: G(3+), PG(7+), T(12+), MA(16+)")]
    public AdsRating adsContentRating;

    public bool useRewardBasedVideo;
	
	[Header("Keys Settings")]
	public bool useNormalBanner = true;
    public bool useInterstitialBanner = true;
	public float timeBetweenIntBanner = 60f;
	public float bannersCheckTime = 60f;
	string rewardedBasedVideoZoneID = "rewardedVideo";
	//For UNITY
	string simpleVideoZoneID = "video";

	[Header("Keys")]
	public string appID = string.Empty;
	public string normalBannerID = string.Empty;
	public string interstitialBannerID = string.Empty;
	public string rewardedBasedVideoID = string.Empty;

    public int[] scenesToShowIntBanner;
    public int[] scenesToShowNormalBanner;

    BannerView bannerView;
    InterstitialAd interstitial;

    bool adsDisabled = false;
    bool normalBannerShowed = false;

    float interstitialTimer;
	bool intBannerCanShow = true;
    bool startShowIntBanner = false;

    bool sceneInNormalBannerArray;

    public delegate void RewardedVideoShownEvent();
    public static event RewardedVideoShownEvent OnRewardedVideoShown;

    public delegate void RewardedVideoNotShownEvent();
    public static event RewardedVideoNotShownEvent OnRewardedVideoNotShown;

    public void SetAdMobKeys(string normalKey, string interstitialKey, string rewardKey = "")
    {
        normalBannerID = normalKey;
        interstitialBannerID = interstitialKey;

        if (rewardKey != string.Empty)
        {
            rewardedBasedVideoID = rewardKey;
        }
    }

    void OnEnable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnLevelLoaded;
    }

    void OnDisable()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnLevelLoaded;
    }

    void OnLevelLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        if (Application.isPlaying)
        {
            if (useInterstitialBanner)
            {
                if (scenesToShowIntBanner.Length > 0)
                {
                    foreach (int sceneNumber in scenesToShowIntBanner)
                    {
                        if (scene == UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(sceneNumber))
                        {
                            startShowIntBanner = true;
                            ShowInterstitialBanner();
                        }
                    }
                }
                else
                {
                    startShowIntBanner = true;
                }
            }

            if (useNormalBanner && scenesToShowNormalBanner.Length > 0)
            {
                sceneInNormalBannerArray = false;

                foreach (int sceneNumber in scenesToShowNormalBanner)
                {
                    if (scene == UnityEngine.SceneManagement.SceneManager.GetSceneByBuildIndex(sceneNumber))
                    {
                        ShowNormalBanner();
                        sceneInNormalBannerArray = true;
                    }
                }

                if (!sceneInNormalBannerArray)
                {
                    HideNormalBanner();
                }
            }
        }
    }

    void Awake()
    {
		InitAwake();
    }

    void Start()
    {
        if (Application.isPlaying)
        {
            if (useNormalBanner && !adsDisabled)
            {
                RequestBanner();
            }
            if (useInterstitialBanner && !adsDisabled)
            {
                RequestInterstitial();
            }

			if (useRewardBasedVideo)
			{
				InitRewardBasedVideo();
			}
        }
    }

    void Update()
    {
        if (Application.isPlaying)
        {
            if (!intBannerCanShow && startShowIntBanner)
            {
                interstitialTimer += RealTime.deltaTime;

                if (interstitialTimer >= timeBetweenIntBanner)
                {
                    interstitialTimer = 0f;
                    intBannerCanShow = true;
                }
            }
        }
    }

    void InitAwake()
    {
        if (Application.isPlaying)
        {
            if (dntDestroyOnLoad)
            {
                DontDestroyOnLoad(gameObject);
                if (Instance != null)
                {
                    Destroy(gameObject);
                }
                else
                {
                    Instance = this;
                }
            }
            else
            {
                Instance = this;
            }
        }
    }
		
	// Rewarded video
	void InitRewardBasedVideo ()
	{
		InitUnityAds();
	}

	void InitUnityAds()
	{
		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize(rewardedBasedVideoID,isTesting);
		}
	}

    public void DisableAds()
    {
        StartCoroutine(WaitEndOfFrame());
    }

    IEnumerator WaitEndOfFrame()
    {
        Debug.Log("RemoveAds!");
        adsDisabled = true;
        useNormalBanner = false;
        useInterstitialBanner = false;
		yield return new WaitForEndOfFrame();

        HideNormalBanner();

        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }
	
	public void ReloadNormalBanner()
	{
		LoadNormalBanner();
	}

	void LoadNormalBanner()
	{
		bannerView.LoadAd (createAdRequest());
	}

    void RequestBanner()
    {
        string adUnitId = normalBannerID;
		if (bannerView != null)
		{
        	bannerView.Destroy();
		}
        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        MobileAds.Initialize(appID);
        bannerView.LoadAd(createAdRequest());
    }

	void LoadInterstitialBanner()
	{
		interstitial.LoadAd (createAdRequest());
	}

    void RequestInterstitial()
    {
        string adUnitId = interstitialBannerID;
		if (interstitial != null)
		{
        	interstitial.Destroy();
		}
        interstitial = new InterstitialAd(adUnitId);
			
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(createAdRequest());
    }

	AdRequest createAdRequest()
	{
        if (isTesting)
        {
            return new AdRequest.Builder()
                            .AddTestDevice(AdRequest.TestDeviceSimulator)
                            .AddTestDevice("A8DA25793822897B87D59C162F439BDB")
                            .AddExtra("max_ad_content_rating", adsContentRating.ToString())
                            .Build();
        }
        else
        {
            return new AdRequest.Builder()
                            .AddExtra("max_ad_content_rating", adsContentRating.ToString())
                            .Build();
        }
	}

    public void ShowInterstitialBanner()
    {
        if (useInterstitialBanner && intBannerCanShow)
        {
            if (!useVideoAdsIsteadOfInterstitial)
            {
                if (interstitial != null && interstitial.IsLoaded())
                {
                    intBannerCanShow = false;
                    interstitial.Show();
                }
                else
                {
                    print("Interstitial is not ready yet.");

                    if (reloadBannersIfNotLoaded && !adsDisabled)
					{
						Debug.Log("Try To Load Interstitial Banner...");
                        RequestInterstitial();
                    }
                }
            }
            else
            {
                ShowUnityBasicVideo();
            }
        }
    }

    public void ShowVideoBanner()
    {
        ShowUnityRewardedVideo();
    }

    public void ShowInterstitial()
    {
        if (useInterstitialBanner)
        {
            if (!useVideoAdsIsteadOfInterstitial)
            {
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
                else
                {
                    print("Interstitial is not ready yet.");

                    if (reloadBannersIfNotLoaded && !adsDisabled)
					{
						Debug.Log("Try To Load Interstitial Banner...");
                        RequestInterstitial();
                    }
                }
            }
            else
            {
                ShowUnityBasicVideo();
            }
        }
    }

    public void ShowNormalBanner()
    {
        if (useNormalBanner && bannerView != null)
        {
            bannerView.Show();
            normalBannerShowed = true;
        }
    }

    public void HideNormalBanner()
    {
        if (normalBannerShowed)
        {
            bannerView.Hide();
            normalBannerShowed = false;
        }
    }

    //Simple video
    public void ShowUnityBasicVideo()
    {
        if (Advertisement.IsReady(simpleVideoZoneID))
        {
            intBannerCanShow = false;
            print("Simple video show.");

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleSimpleVideoShowResult;

            Advertisement.Show (simpleVideoZoneID, options);
        }
        else
        {
            print("Simple video not ready.");
        }
    }
	
    //Reward Based Video
	public void ShowUnityRewardedVideo()
	{
        if (Advertisement.IsReady(rewardedBasedVideoZoneID))
        {
            print("Rewarded video show.");

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleRewardedVideoShowResult;

            Advertisement.Show (rewardedBasedVideoZoneID, options);
        }
        else
        {
            print("Rewarded video not ready.");
        }
	}

    void RewardedVideoShown(bool isShown = true)
    {
        if (isShown)
        {
            if (OnRewardedVideoShown != null)
            {
                OnRewardedVideoShown();
            }
        }
        else
        {
            if (OnRewardedVideoNotShown != null)
            {
                OnRewardedVideoNotShown();
            }
        }
    }

    IEnumerator TryToLoadNormalBanner()
	{
        yield return new WaitForSecondsRealtime(bannersCheckTime);
        if (adsDisabled)
        {
            yield break;
        }
        Debug.Log("Try To Load Normal Banner...");
        RequestBanner();
    }

	#region Normal Banner callback handlers

	public void HandleAdLoaded(object sender, System.EventArgs args) 
	{
	    print("HandleAdLoaded event received.");

        normalBannerShowed = true;
        if (adsDisabled)
        {
            HideNormalBanner();
        }
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) 
	{
    	print("HandleFailedToReceiveAd event received with message: " + args.Message);
        normalBannerShowed = false;

        if (reloadBannersIfNotLoaded && !adsDisabled)
        {
            StartCoroutine(TryToLoadNormalBanner());
        }
	}

	public void HandleAdOpened(object sender, System.EventArgs args) 
	{
    	print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args) 
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, System.EventArgs args) 
	{
		print("HandleAdLeftApplication event received");
	}
	
	#endregion
	
	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, System.EventArgs args) 
	{
    	print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) 
	{
    	print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args) 
	{
    	print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args) 
	{
        RequestInterstitial();
    	print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args) 
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion
	
    void HandleSimpleVideoShowResult (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                print("Simple video completed.");
                break;
            case ShowResult.Skipped:
                print("Simple video was skipped.");
                break;
            case ShowResult.Failed:
                print("Simple video failed to show.");
                break;
        }
    }

	void HandleRewardedVideoShowResult (ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                RewardedVideoShown();
                print("Rewarded video completed.");
                break;
            case ShowResult.Skipped:
                RewardedVideoShown(false);
                print("Rewarded video was skipped.");
                break;
            case ShowResult.Failed:
                RewardedVideoShown(false);
                print("Rewarded video failed to show.");
                break;
        }
    }
}
