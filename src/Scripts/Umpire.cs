/*
 * Shows the umpire's Four, Six or Out signal through Animator triggers. Reset rebinds the
 * Animator, which clears them.
 */
using UnityEngine;

public class Umpire : MonoBehaviour
{
    private Animator m_Animator;

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    public void PlayAnimation(AnimationType animationType)
    {
        switch (animationType)
        {
            // None sets no trigger, as does any value not listed in the switch.
            case AnimationType.None:
                break;
            case AnimationType.Four:
                m_Animator.SetTrigger("Four");
                break;
            case AnimationType.Six:
                m_Animator.SetTrigger("Six");
                break;
            case AnimationType.Out:
                m_Animator.SetTrigger("Out");
                break;
        }
    }

    public void Reset()
    {
        m_Animator.Rebind();
    }
}
