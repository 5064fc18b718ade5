/*
 * Grows the object's scale on all axes by m_Speed per second each frame until the x scale reaches
 * the target.
 */
using System.Collections;
using UnityEngine;

public class ScaleUpAnimation : PlayAnimation
{
    [SerializeField] private float m_TargetScale;

    public override void PlayAnimationNow()
    {
        base.PlayAnimationNow();
        StartCoroutine(WaitAndPlayAnimation());
    }
    IEnumerator WaitAndPlayAnimation()
    {
        while (transform.localScale.x < m_TargetScale)
        {
            transform.localScale += new Vector3(m_Speed * Time.deltaTime, m_Speed * Time.deltaTime, m_Speed * Time.deltaTime);
            yield return null;
        }
        // Snapping removes the last step's overshoot: 0.98 plus a 0.05 step gives 1.03, then 1.
        transform.localScale = new Vector3(m_TargetScale, m_TargetScale, m_TargetScale);
    }
}
