/// <summary>
/// Settings screen with VolumeScreen's sliders, whose back button returns home.
/// </summary>
public class SettingsScreen : VolumeScreen
{
	#region Button Methods

	public void BackClick()
	{
		MenuManager.Instance.LoadScreen(ScreenType.Settings, ScreenType.Home);
	}

	#endregion
}
