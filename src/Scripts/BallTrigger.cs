/*
 * Acts on entry into GameManager's miss, four or six trigger and ignores any collider but the
 * current ball. A miss scores 0. A boundary scores 4 or 6 with animation, commentary and cheer,
 * after both boundary triggers are disabled. Each counted ball then asks GameManager for a new
 * ball with PlayNewBall(2f).
 */
using UnityEngine;

/// <summary>
/// On GameManager's miss, four and six triggers: scores the current ball that enters them.
/// </summary>
public class BallTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        GameManager gameManager = GameManager.Instance;
        if (gameManager.Ball == null || other.gameObject != gameManager.Ball.gameObject)
        {
            return;
        }

        Collider trigger = GetComponent<Collider>();
        if (trigger == gameManager.missTrigger)
        {
            SoundManager.Instance.PlayBallMissAudio();
            gameManager.UpdateScore(0);
        }
        else if (trigger == gameManager.sixTrigger && !gameManager.isBallInAir)
        {
            // A ball that is not in the air does not count on the six trigger, and no new ball is
            // requested.
            return;
        }
        else
        {
            bool six = trigger == gameManager.sixTrigger;
            gameManager.boundary = true;
            // With both triggers off, a ball that has scored one boundary cannot score again in
            // the other trigger.
            gameManager.fourTrigger.enabled = false;
            gameManager.sixTrigger.enabled = false;

            gameManager.PlayTextAnimation(six ? AnimationType.Six : AnimationType.Four);
            SoundManager.Instance.PlayCommentary(six ? ShotType.Six : ShotType.Four);
            SoundManager.Instance.PlayCrowdCheerAudio();
            gameManager.UpdateScore(six ? 6 : 4);
        }

        // Only the miss and boundary cases reach this line.
        gameManager.PlayNewBall(2f);
    }
}
