/*
 * Sets the keeper's Idle or Celebrate trigger on the Animator found in Awake.
 */
using UnityEngine;

public class WicketKeeper : MonoBehaviour
{
    public bool moveKeeper;

    private Animator m_Animator;

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    public void Idle()
    {
        m_Animator.SetTrigger("Idle");
    }

    public void Celebrate()
    {
        m_Animator.SetTrigger("Celebrate");
    }
}
