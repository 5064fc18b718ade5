/*
 * Prepares and launches each delivery. SetBall picks a target entry, stores the choice in
 * GameManager's shared currentBallId, shows the target marker, tunes the striker's early distance,
 * starts the bowler and readies fielders. SpawnBall relies on the target chosen there to aim the
 * new ball. ResetBall puts the bowler, marker and camera back in their pre-delivery state.
 */
using System.Collections;
using UnityEngine;

public class BallManager : MonoBehaviour
{
    public Transform CurrentTarget { get { return m_CurrentBallTargetPoint; } }

    [SerializeField] private BatsmanStriker m_BatsmanStriker;

    [SerializeField] private Bowler m_Bowler;

    [SerializeField] private Ball m_BallPrefab;

    [SerializeField] private Transform m_BallSpawnPoint;

    [SerializeField] private Transform m_BowlerSpawnPoint;

    private Transform m_CurrentBallTargetPoint;

    [HideInInspector] public float currentBallVelocity;

    [HideInInspector] public Ball currentBall;

    [System.Serializable]
    private struct BallTarget
    {
        public Transform target;
        public float ballVelocity;
        public float ballTime;
    }

    [SerializeField] private BallTarget[] m_BallTarget;

    [SerializeField] private float m_MaxBallEarlyDistance;

    void Start()
    {
        m_Bowler.transform.position = m_BowlerSpawnPoint.position;
    }

    public void SetBall()
    {
        if (PlayerManager.Instance.gameMode == GameMode.Tutorial)
        {
            GameManager.Instance.currentBallId = 0;
        }
        else
        {
            // The integer overload of Random.Range excludes its upper bound, so the result is
            // always a valid index into a non-empty array.
            GameManager.Instance.currentBallId = Random.Range(0, m_BallTarget.Length);
        }
        m_CurrentBallTargetPoint = m_BallTarget[GameManager.Instance.currentBallId].target;
        currentBallVelocity = m_BallTarget[GameManager.Instance.currentBallId].ballVelocity;
        m_CurrentBallTargetPoint.gameObject.SetActive(true);

        // A shorter ballTime lowers the early distance: with a max of 15 and ballTime 0.8, it is
        // 15 - 10 * 0.2 = 13.
        m_BatsmanStriker.earlyBallDistance = m_MaxBallEarlyDistance - (10 * (1 - m_BallTarget[GameManager.Instance.currentBallId].ballTime));

        m_Bowler.BowlFast();

        GameManager.Instance.currentFieldController.ReadyFielders(true);
    }
    public void SpawnBall()
    {
        GameManager.Instance.isPlaying = true;
        GameManager.Instance.canPlayShot = true;
        currentBall = Instantiate(m_BallPrefab, m_BallSpawnPoint.position, m_BallSpawnPoint.rotation);
        // The force is the offset to the target times the velocity, so a farther target gets a
        // proportionally larger push.
        currentBall.RigidBody.AddForce((m_CurrentBallTargetPoint.position - currentBall.transform.position) * currentBallVelocity);
    }
    IEnumerator WaitAndSetPlay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameManager.Instance.canPlayShot = true;
    }

    public void Celebrate()
    {
        m_Bowler.Celebrate();
    }
    public void ResetBall()
    {
        m_Bowler.Reset();
        m_Bowler.transform.position = m_BowlerSpawnPoint.position;
        
        m_CurrentBallTargetPoint.gameObject.SetActive(false);

        // Clears the follow rotation and turns look-at off, then returns the camera to the normal
        // view.
        GameManager.Instance.cameraControl.smoothFollow.transform.rotation = Quaternion.identity;
        GameManager.Instance.cameraControl.smoothLookAt.enabled = false;
        GameManager.Instance.cameraControl.smoothFollow.enabled = true;
        GameManager.Instance.cameraControl.CameraType = CameraType.Normal;

        GameManager.Instance.isBallInAir = false;
    }
}
