/*
 * Game-scene UI hub: it holds the screen references that other scripts reach through the lazily
 * found singleton. On start it shows the objective screen unless the player is a test player, then
 * calls the pause screen's SetVolume.
 */
using UnityEngine;

public class UIManager : UIManagerBase
{
	#region Public Fields

	// Screen References
	[Header("Screens")]
	public ObjectiveScreen objectiveScreen;
	public PlayerSelectionScreen playerSelectionScreen;
	public InputScreen inputScreen;
	public PauseScreen pauseScreen;
	public LevelClearScreen levelClearScreen;
	public LevelFailScreen levelFailScreen;
	/// <summary>
	/// The same LevelFailScreen type is reused for the tie result.
	/// </summary>
	public LevelFailScreen matchTieScreen;
	public OneMoreChance oneMoreChance;

	[Header("Others")]
	public GameObject tapToContinue;

	#endregion

	#region Static Fields

	private static UIManager _instance;

	#endregion

	#region Public Properties

	public static UIManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<UIManager>();
			}
			return _instance;
		}
	}

	#endregion

	#region MonoBehaviour Methods

	private void Start()
	{
		// Show Objective Screen at First
		if (!PlayerManager.Instance.testPlayer)
		{
			objectiveScreen.Enable();
		}

		pauseScreen.SetVolume();
	}

	#endregion
}
