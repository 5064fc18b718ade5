/*
 * Steps through a list of tutorial panels one at a time. The game is paused with a zero time scale
 * while a panel shows, and time resumes when the panel is dismissed. The counter is 1-based and
 * shared by all the methods, so DisableCurrentTutorial needs ShowTutorial to have run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TutorialManager : MonoBehaviour
{
	#region Private Fields

	[SerializeField]
	private GameObject[] m_Tutorials;

	private int m_CurrentTutorial = 0;

	#endregion

	#region Static Fields

	private static TutorialManager _instance;

	#endregion

	#region Public Properties

	public static TutorialManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<TutorialManager>();
			}
			return _instance;
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Show Tutorial
	/// </summary>
	public void ShowTutorial()
	{
		StartCoroutine(WaitAndShowTutorial(0.2f));
	}

	IEnumerator WaitAndShowTutorial(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		m_CurrentTutorial++;

		// With 3 panels the counter runs 1, 2, 3; then 4 exceeds the length and wraps back to 1.
		if(m_CurrentTutorial > m_Tutorials.Length)
			m_CurrentTutorial = 1;

		if (m_CurrentTutorial == 2)
		{
			UIManager.Instance.inputScreen.TogglePowerButton(true);
		}

		m_Tutorials[m_CurrentTutorial - 1].SetActive(true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Disable current showing tutorial
	/// </summary>
	public void DisableCurrentTutorial()
	{
		m_Tutorials[m_CurrentTutorial - 1].SetActive(false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// If the current tutorial is last then disable the 
	/// tap to continue button and active the tutorial
	/// completed screen
	/// </summary>
	public void CheckLastTutorial()
	{
		// With 4 panels this fires when the counter is 3, showing the fourth panel and hiding
		// tap-to-continue.
		if(m_CurrentTutorial == m_Tutorials.Length - 1)
		{
			m_Tutorials[m_Tutorials.Length - 1].SetActive(true);
			UIManager.Instance.tapToContinue.SetActive(false);
		}
	}


	#endregion

	public void TutorialCompletedClick()
	{
		// Returns to the menu scene through the base class's LoadScene.
		UIManager.Instance.LoadScene(SceneType.Menu);
	}
}
