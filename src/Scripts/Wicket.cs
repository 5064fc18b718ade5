/*
 * When GameManager's current ball hits the wicket, it ends the innings as bowled. Reset puts the
 * wicket back in the pose it had in Awake.
 */
using UnityEngine;

public class Wicket : MonoBehaviour
{
    private Vector3 m_SpawnPosition;
    private Quaternion m_SpawnRotation;

    private void Awake()
    {
        m_SpawnPosition = transform.position;
        m_SpawnRotation = transform.rotation;
    }

    private void OnCollisionEnter(Collision collision)
    {
        GameManager gameManager = GameManager.Instance;
        if (gameManager.Ball == null || collision.gameObject != gameManager.Ball.gameObject)
        {
            return;
        }

        // The ball is hidden so it cannot reach a trigger and score after the wicket.
        gameManager.Ball.gameObject.SetActive(false);
        gameManager.isLevelFailed = true;

        // -1 marks the out for UpdateScore, alongside the 0, 4 and 6 that BallTrigger sends.
        gameManager.UpdateScore(-1);
        UIManager.Instance.inputScreen.ScoreBoard(true);

        gameManager.ShowUmpireOut(3f);
        SoundManager.Instance.PlayCommentary(OutType.Bowled);
        SoundManager.Instance.PlayCrowdCheerAudio();
    }

    public void Reset()
    {
        transform.position = m_SpawnPosition;
        transform.rotation = m_SpawnRotation;
    }
}
