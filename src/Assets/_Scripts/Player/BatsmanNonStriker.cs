/*
 * Drives the non-striking batsman's Animator: Awake caches it, Ready toggles its "Ready" bool, and
 * Reset clears that bool, rebinds the Animator, then sets "RandomState" to 2.
 */
using UnityEngine;

public class BatsmanNonStriker : MonoBehaviour
{
	#region Private Fields

	/// <summary>
	/// Reference to the animator component
	/// </summary>
	Animator m_Animator;

	#endregion

	#region MonoBehaviour Methods

	private void Awake()
	{
		// Ready and Reset both use this cached reference, so an Animator is needed on this
		// GameObject.
		m_Animator = GetComponent<Animator>();
	}


	#endregion

	#region Public Methods

	public void Ready(bool isReady)
	{
		m_Animator.SetBool("Ready", isReady);
	}

	public void Reset()
	{
		Ready(false);
		m_Animator.Rebind();
		m_Animator.SetInteger("RandomState", 2);
	}

	#endregion
}
