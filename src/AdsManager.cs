/*
 * Wraps the Appodeal SDK in a singleton that is created when first used and kept across scene
 * loads, shows rewarded videos and rate-limited interstitials, and receives the SDK's ad
 * callbacks. Creating the instance runs Awake and then OnEnable, and OnEnable configures and
 * initializes the SDK. A rewarded request stores the caller's success and failure delegates in
 * fields, and the SDK callbacks invoke them later. The no-ads flag lives in PlayerPrefs under
 * no_ads and gates banner and interstitial calls but not rewarded videos.
 */
using System;
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdsManager : MonoBehaviour, IRewardedVideoAdListener, IInterstitialAdListener, IBannerAdListener
{
    public static string appodealAppKey = "YOUR_APPODEAL_APP_KEY";

    // FOR APODEAL AD SERVICE
    private static AdsManager _instance;
    public static AdsManager instance
    {
        get
        {
            // Unity's bool test on objects treats a destroyed instance as missing, so the getter
            // builds a new one after destruction. Adding the component runs its Awake and
            // OnEnable, so the SDK is initialized before the getter returns.
            if(!_instance)
            {
                GameObject go = new GameObject("AdsManager", typeof(AdsManager));
                _instance = go.GetComponent<AdsManager>();
                // Keeps the ad object and its stored delegates alive across scene loads.
                DontDestroyOnLoad(go);
            }
            return _instance;
        }

    }

    private bool initialized = false;
    /// <summary>
    /// Minimum gap in seconds between interstitials, compared against Time.time.
    /// </summary>
    public float interstitialMinDelaySec = 10f;
    public float lastInterstitialTime;
    /// <summary>
    /// Chooses the reward handed to the success delegate when a video finishes: 0 gives 200,
    /// anything else gives 1.
    /// </summary>
    public static int lastAdvertType = 0;
    public Action<int> successfullRewardedCallback;


    public Action failureRewardedCallback;
    private static int _noAds;
    internal Action successShowCallback;
    internal Action failShowCallback;

    /// <summary>
    /// Reads and writes PlayerPrefs on every access, so a value that other code writes under
    /// no_ads, as IAPManager does after a purchase, takes effect at the next check.
    /// </summary>
    public static int noAds
    {
        get
        {
            return PlayerPrefs.GetInt("no_ads", 0);
        }
        set
        {
            PlayerPrefs.SetInt("no_ads", value);
            PlayerPrefs.Save();
        }
    }

    void Awake()
    {
        noAds = PlayerPrefs.GetInt("no_ads", 0);        
        Debug.Log("NO ADS " + noAds);

    }

    

    public void Intitalize()
    {
    }

    public void ShowBanner()
    {
        if (noAds == 0)
        {
            Debug.Log(" ADVERT - SHOW BANNER");
        }
    }

    public void HideBanner()
    {
        if (noAds == 0)
        {
            Debug.Log(" ADVERT - HIDE BANNER");
        }
    }

    /// <summary>
    /// Only the latest caller's delegates are kept, so a second request before the first finishes
    /// replaces them. The type only sets the reward amount that is passed on later, and noAds is
    /// not checked here.
    /// </summary>
    public void ShowRewardedVideoWithCallback(System.Action<int> successCallback, System.Action failCallback, int type = 0)
    {
        Debug.Log(" ADVERT - SHOW REWARDED");
        if (type == 0)
        {
            lastAdvertType = 0;
            successfullRewardedCallback = successCallback;
            failureRewardedCallback = failCallback;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else
        {
            lastAdvertType = 1;
            successfullRewardedCallback = successCallback;
            failureRewardedCallback = failCallback;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    public void ShowInterstitial()
    {
        if (noAds == 0)
        {
            Debug.Log(" ADVERT - SHOW INTERSTITIAL");
            // Example: the last interstitial showed at 12 s with a 10 s delay. A call at 25 s
            // shows one and stores 25, and a call at 30 s is skipped. Because lastInterstitialTime
            // starts at 0, nothing shows in the first 10 s of play.
            if (Time.time > lastInterstitialTime + interstitialMinDelaySec)
            {
                lastInterstitialTime = Time.time;
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }
    }

    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Runs on every enable. Auto-caching preloads both ad types, and registering this object as
    /// the listener is what routes the on... callbacks below to it.
    /// </summary>
    private void Init()
    {
        Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL, true);
        Appodeal.confirm(Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL);

        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);

        Appodeal.setTesting(false);
        Appodeal.initialize(appodealAppKey, Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL);
    }

    public void onRewardedVideoLoaded()
    {
        Debug.Log("Rewarded Video loaded");
    }

    /// <summary>
    /// Delegates are not cleared after use, so a later load failure calls whichever failure
    /// delegate was stored last.
    /// </summary>
    public void onRewardedVideoFailedToLoad()
    {
        Debug.Log("Rewarded Video failed");
        if (failureRewardedCallback != null)
        {
            failureRewardedCallback();
        }
    }

    public void onRewardedVideoShown()
    {
        Debug.Log("Rewarded Video opened");
    }

    public void onRewardedVideoClosed()
    {
        Debug.Log("Rewarded Video closed");
    }

    /// <summary>
    /// The SDK's amount and name are only logged. The value passed on comes from lastAdvertType.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        if (successfullRewardedCallback != null)
        {
            if (lastAdvertType == 0)
            {
                successfullRewardedCallback(200);
            }
            else
            {
                successfullRewardedCallback(1);
            }
        }
        Debug.Log("Rewarded Video Reward: " + amount + " " + name);
    }

    public void onInterstitialLoaded()
    {
    }

    public void onInterstitialFailedToLoad()
    {
    }

    public void onInterstitialShown()
    {
    }

    public void onInterstitialClosed()
    {
    }

    public void onInterstitialClicked()
    {
    }

    public void onBannerLoaded()
    {
    }

    public void onBannerFailedToLoad()
    {
    }

    public void onBannerShown()
    {
    }

    public void onBannerClicked()
    {
    }
}
