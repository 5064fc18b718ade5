using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManagerBase : MonoBehaviour
{
	#region Public Methods

	/// <summary>
	/// Load the scene of the given type in the paramater
	/// </summary>
	public void LoadScene(SceneType sceneType)
	{
		switch (sceneType)
		{
			case SceneType.Menu:
				SceneManager.LoadScene(0);
				break;

			case SceneType.Tutorial:
				SceneManager.LoadScene(1);
				break;

			case SceneType.Game:
				SceneManager.LoadScene(2);
				break;

			default: break;
		}
	}

	#endregion
}
