/*
 * Turns batting events into triggers and parameters on the Animator of this GameObject: each shot,
 * leaving the ball, getting ready, winning and losing sets a named trigger, and SetRandomIdle
 * picks one of two idle variants. HoldAnimation freezes the Animator for three seconds, and
 * SetShotTiming passes straight through to the assigned BatsmanStriker. Awake must run before any
 * other method, since every method except SetShotTiming uses the cached Animator.
 */
using UnityEngine;
using System.Collections;

public enum BatsmanShot
{
	None, LateCut, Cut, SquareCut, CoverDrive, StraightDrive, OnDrive, Pull, Hook
}

public class BatsmanAnimator : MonoBehaviour
{
	#region Private Fields

	[SerializeField]
	private BatsmanStriker m_BatsmanStriker;

	/// <summary>
	/// Reference to the animator component
	/// </summary>
	private Animator m_Animator;

	#endregion

	#region MonoBehaviour Methods

	private void Awake()
	{
		// Needs an Animator on this same GameObject; every later call works through this cached
		// reference.
		m_Animator = GetComponent<Animator>();
	}

	#endregion

	#region Other Methods

	/// <summary>
	/// Play the given batsman shot
	/// </summary>
	/// <param name="batsmanShot">Shot fired by the batsman</param>
	public void PlayShot(BatsmanShot batsmanShot)
	{
		// Each trigger name must match a trigger parameter in the Animator controller. None, or
		// any value without a case, falls to default and sets nothing.
		switch (batsmanShot)
		{
			case BatsmanShot.LateCut:
				m_Animator.SetTrigger("LateCut");
				break;
			
			case BatsmanShot.Cut:
				m_Animator.SetTrigger("Cut");
				break;

			case BatsmanShot.SquareCut:
				m_Animator.SetTrigger("SquareCut");
				break;

			case BatsmanShot.CoverDrive:
				m_Animator.SetTrigger("CoverDrive");
				break;
			
			case BatsmanShot.StraightDrive:
				m_Animator.SetTrigger("StraightDrive");
				break;
			
			case BatsmanShot.OnDrive:
				m_Animator.SetTrigger("OnDrive");
				break;
			
			case BatsmanShot.Pull:
				m_Animator.SetTrigger("Pull");
				break;

			case BatsmanShot.Hook:
				m_Animator.SetTrigger("Hook");
				break;

			default:
				break;
		}
	}

	public void LeaveTheBall()
	{
		m_Animator.SetTrigger("LeaveBall");
	}

	public void SetShotTiming()
	{
		m_BatsmanStriker.SetShotTiming();
	}

	public void SetRandomIdle()
	{
		m_Animator.enabled = true;
		// Rebind returns the Animator to its default state before the idle variant is chosen.
		m_Animator.Rebind();
		// The integer overload excludes the upper bound, so this yields only 1 or 2.
		int _rand = Random.Range(1,3);
		m_Animator.SetFloat("RandomIdle", _rand);
	}


	public void Ready()
	{
		m_Animator.SetTrigger("Ready");
	}

	public void Celebrate()
	{
		m_Animator.enabled = true;
		m_Animator.SetTrigger("Win");
	}

	public void Lose()
	{
		m_Animator.enabled = true;
		m_Animator.SetTrigger("Lose");
	}

	public void HoldAnimation()
	{
		StartCoroutine(WaitAndEnableAnimator(3f));
	}

	IEnumerator WaitAndEnableAnimator(float waitTime)
	{
		// Each call starts its own coroutine, so an earlier hold can re-enable the Animator before
		// a later hold's three seconds have passed.
		m_Animator.enabled = false;

		yield return new WaitForSeconds(waitTime);

		m_Animator.enabled = true;
	}

	#endregion
}
