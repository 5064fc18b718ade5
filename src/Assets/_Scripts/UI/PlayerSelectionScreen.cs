using UnityEngine;

public class PlayerSelectionScreen : MonoBehaviour
{
	#region Button Methods

	/// <summary>
	/// Bat with the chosen player (1-based) of the current team and start the game
	/// </summary>
	public void SelectPlayerClick(int player)
	{
		PlayerManager.Instance.currentPlayer = PlayerManager.Instance.currentTeam.teamPlayersData[player - 1];
		gameObject.SetActive(false);

		GameManager.Instance.StartGame();
		UIManager.Instance.inputScreen.gameObject.SetActive(true);
		UIManager.Instance.tapToContinue.SetActive(true);
	}

	#endregion
}
