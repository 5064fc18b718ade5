using UnityEngine;
using UnityEngine.UI;

public class ObjectiveScreen : MonoBehaviour
{
	#region Private Fields

	/// <summary>
	/// Text showing the objectives of the current stadium
	/// </summary>
	[SerializeField]
	private Text m_ObjectiveText;

	#endregion

	#region Public Methods

	/// <summary>
	/// Show the screen with the objectives of the current stadium
	/// </summary>
	public void Enable()
	{
		StadiumData _stadium = PlayerManager.Instance.CurrentStadium;
		int _fours = 0;
		int _sixes = 0;

		for(int i = 0; i < _stadium.objective.Length; i++)
		{
			switch(_stadium.objective[i].objectiveType)
			{
				case ObjectiveType.Four:
					_fours = _stadium.objective[i].value;
					break;

				case ObjectiveType.Six:
					_sixes = _stadium.objective[i].value;
					break;
			}
		}

		m_ObjectiveText.text = "Target: " + _stadium.target
			+ "\nBalls: " + _stadium.ballsRemaining
			+ "\nFours to hit: " + _fours
			+ "\nSixes to hit: " + _sixes;

		gameObject.SetActive(true);
	}

	#endregion
}
