/*
 * Prepares rewarded-video ads when the scene starts. It resets the stored "ads" preference to 0,
 * attaches this component's handlers to the rewarded-video events, initialises IronSource with the
 * app key, and then asks AdManager for a rewarded video.
 */
using UnityEngine;

public class SetIronSource : MonoBehaviour
{
    private void Start()
    {
        PlayerPrefs.SetInt("ads", 0);

        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY");

        // Straight after init no video may be loaded yet. In that case the availability check
        // inside AdManager makes this call show nothing.
        AdManager.Instance.ShowRewardedVideoAd();
    }

    void RewardedVideoAdOpenedEvent() { }
    void RewardedVideoAdClosedEvent() { }
    void RewardedVideoAvailabilityChangedEvent(bool available) { }
    void RewardedVideoAdStartedEvent() { }
    void RewardedVideoAdEndedEvent() { }
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement) { }
    void RewardedVideoAdShowFailedEvent(IronSourceError error) { }
}
