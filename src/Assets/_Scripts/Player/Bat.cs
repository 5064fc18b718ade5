using UnityEngine;

public class Bat : MonoBehaviour
{
	#region Public Fields

	/// <summary>
	/// Direction the ball should travel when hit
	/// </summary>
	public Transform ballDirection;

	#endregion

	#region Private Fields

	/// <summary>
	/// Force applied on the ball
	/// </summary>
	[SerializeField]
	private float m_BallForce;

	#endregion

	#region MonoBehaviour Methods

	void OnCollisionEnter(Collision collision)
	{
	}

	#endregion
}
