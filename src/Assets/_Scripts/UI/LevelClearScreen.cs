public class LevelClearScreen : FadeScreen
{
	#region Button Methods

	/// <summary>
	/// Back to the menu
	/// </summary>
	public void ContinueClick()
	{
		UIManager.Instance.LoadScene(SceneType.Menu);
	}

	#endregion
}
