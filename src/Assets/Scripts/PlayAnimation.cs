/*
 * Base for animations triggered on demand; the base trigger does nothing.
 */
using UnityEngine;
public class PlayAnimation : MonoBehaviour
{
    [SerializeField] protected float m_Speed;
    public virtual void PlayAnimationNow() { }
}
