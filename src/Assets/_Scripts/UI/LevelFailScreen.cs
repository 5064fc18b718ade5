public class LevelFailScreen : FadeScreen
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
