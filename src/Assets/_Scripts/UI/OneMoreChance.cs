public class OneMoreChance : FadeScreen
{
	#region Button Methods

	/// <summary>
	/// Watch a rewarded video and replay the last ball
	/// </summary>
	public void WatchAdClick()
	{
		AdManager.Instance.ShowRewardedVideoAd();
		GameManager.Instance.ResetLastBall();
		ToggleScreen(FadeType.Out);
	}

	/// <summary>
	/// No more chance: the level is failed
	/// </summary>
	public void DeclineClick()
	{
		ToggleScreen(FadeType.Out);
		GameManager.Instance.OpenLevelFailScreen();
	}

	#endregion
}
