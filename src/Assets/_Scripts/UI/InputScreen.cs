using UnityEngine;
using UnityEngine.UI;

public class InputScreen : MonoBehaviour
{
	#region Private Fields

	[SerializeField]
	private GameObject m_PowerButton;

	[SerializeField]
	private GameObject m_ScoreBoard;

	[Header("Score Board")]
	[SerializeField]
	private Text m_ScoreText;

	[SerializeField]
	private Text m_BallsRemainingText;

	[SerializeField]
	private Text m_OverText;

	[SerializeField]
	private Text m_ThisOverText;

	[SerializeField]
	private Text m_TargetText;

	[SerializeField]
	private Text m_RunRateText;

	#endregion

	#region Public Methods

	public void TogglePowerButton(bool isActive)
	{
		m_PowerButton.SetActive(isActive);
	}

	public void ScoreBoard(bool isActive)
	{
		m_ScoreBoard.SetActive(isActive);
	}

	/// <summary>
	/// Write the current match state to the score board
	/// </summary>
	public void UpdateScoreUI()
	{
		GameManager _gameManager = GameManager.Instance;

		m_ScoreText.text = _gameManager.currentScore.ToString();
		m_BallsRemainingText.text = _gameManager.ballsRemaining.ToString();
		m_OverText.text = _gameManager.currentOver.ToString("0.0");
		// A testPlayer start writes the board before GameManager.Start has set this over
		m_ThisOverText.text = string.Join(" ", _gameManager.thisOver ?? new string[0]);
		m_TargetText.text = PlayerManager.Instance.CurrentStadium.target.ToString();
		m_RunRateText.text = _gameManager.CurrentRunRate.ToString("0.00");
	}

	/// <summary>
	/// Power button: the next ball is played as a power shot
	/// </summary>
	public void PowerShotClick()
	{
		GameManager.Instance.powerShot = true;
		TogglePowerButton(false);
	}

	/// <summary>
	/// Pause button: show the pause screen and stop the game's time
	/// </summary>
	public void PauseClick()
	{
		UIManager.Instance.pauseScreen.gameObject.SetActive(true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Turn the power shot off and show the power button again
	/// </summary>
	public void ResetPower()
	{
		GameManager.Instance.powerShot = false;
		TogglePowerButton(true);
	}

	#endregion
}
