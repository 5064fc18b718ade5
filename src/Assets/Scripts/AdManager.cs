/*
 * Wraps IronSource ad calls behind a singleton that survives scene loads. The first instance to
 * wake keeps its object and shows an interstitial straight away, while any later copy destroys its
 * own object. Every show call first asks the SDK whether an ad is ready and does nothing
 * otherwise.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance
    {
        get
        {
            // The field is found lazily when Awake has not set it yet, and it stays null if no
            // such component exists.
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdManager>();
            }

            return _instance;
        }
    }

    private int m_AdCount;
    private static AdManager _instance;

    private void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        ShowInterstitialAd();
    }
    public void ShowRewardedVideoAd(int adFrequency)
    {
        m_AdCount++;

        // Only every adFrequency-th call shows an ad. With adFrequency 3, calls 3, 6 and 9 show
        // one.
        if (m_AdCount % adFrequency == 0)
        {
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                IronSource.Agent.showRewardedVideo();
            }
        }
    }
    public void ShowRewardedVideoAd()
    {
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
    }
    public void InvokeInterstitialAd(float invokeTime)
    {
        // Each call adds a schedule that runs ShowInterstitialAd by name after invokeTime seconds
        // and then again every invokeTime seconds.
        InvokeRepeating("ShowInterstitialAd", invokeTime, invokeTime);
    }
    public void ShowInterstitialAd()
    {
        if(IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
    }
    public bool IsAdAvailable()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }
}
