// Stand-in for the IronSource ad SDK: an agent on which no ad is ready unless a test makes
// one available, which records what the game asked of it, and the rewarded-video events.
using System;

public static class IronSource
{
    private static IronSourceAgent _agent = new IronSourceAgent();

    public static IronSourceAgent Agent
    {
        get { return _agent; }
    }

    // Fresh agent and no event subscribers, for tests that share one process.
    public static void Reset()
    {
        _agent = new IronSourceAgent();
        IronSourceEvents.Clear();
    }
}

public class IronSourceAgent
{
    // Set by a test to make an ad ready.
    public bool rewardedVideoAvailable;
    public bool interstitialReady;

    // What happened, for a test to read back.
    public string appKey;
    public int rewardedVideosShown;
    public int interstitialsShown;

    public void init(string appKey)
    {
        this.appKey = appKey;
    }

    public bool isRewardedVideoAvailable()
    {
        return rewardedVideoAvailable;
    }

    public void showRewardedVideo()
    {
        if (!rewardedVideoAvailable)
        {
            IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError());
            return;
        }

        rewardedVideosShown++;
        IronSourceEvents.RaiseRewardedVideoAdOpened();
        IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement());
        IronSourceEvents.RaiseRewardedVideoAdClosed();
    }

    public bool isInterstitialReady()
    {
        return interstitialReady;
    }

    public void showInterstitial()
    {
        if (interstitialReady)
        {
            interstitialsShown++;
        }
    }
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    // Subscribed by the game, never raised by this stand-in.
#pragma warning disable 0414
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
#pragma warning restore 0414
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void RaiseRewardedVideoAdOpened()
    {
        if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent();
    }

    internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement);
    }

    internal static void RaiseRewardedVideoAdClosed()
    {
        if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent();
    }

    internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error)
    {
        if (onRewardedVideoAdShowFailedEvent != null) onRewardedVideoAdShowFailedEvent(error);
    }

    internal static void Clear()
    {
        onRewardedVideoAdOpenedEvent = null;
        onRewardedVideoAdClosedEvent = null;
        onRewardedVideoAvailabilityChangedEvent = null;
        onRewardedVideoAdStartedEvent = null;
        onRewardedVideoAdEndedEvent = null;
        onRewardedVideoAdRewardedEvent = null;
        onRewardedVideoAdShowFailedEvent = null;
    }
}

public class IronSourcePlacement
{
}

public class IronSourceError
{
}
