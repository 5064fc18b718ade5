/*
 * Drives the bowler's animations and a ball icon. BowlFast shows the held ball and starts the
 * throw, SpawnBall hides it and asks GameManager for the real ball, and Update keeps the icon over
 * that ball.
 */
using UnityEngine;

public class Bowler : MonoBehaviour {
	// Properties
	Animator m_BowlerAnimator;

	[SerializeField]
	GameObject m_Ball;
	[SerializeField]
	Transform m_BallIcon;

	public void Awake() {
		m_BowlerAnimator = GetComponent<Animator>();
	}

	void Update() {
		if(GameManager.Instance.Ball) {
			m_BallIcon.position = new Vector3(GameManager.Instance.Ball.transform.position.x, m_BallIcon.position.y, GameManager.Instance.Ball.transform.position.z);
		}
	}

	public void BowlFast() {
		// Activate Ball
		m_Ball.SetActive(true);

		m_BowlerAnimator.SetTrigger("BowlFast");
	}

	public void SpawnBall() {
		// Deactivate Ball
		m_Ball.SetActive(false);

		GameManager.Instance.SpawnBall();
		m_BallIcon.gameObject.SetActive(true);
	}

    public void Celebrate() {
		// The integer Random.Range excludes its upper bound, so this picks celebration 1 or 2.
		m_BowlerAnimator.SetInteger("RandomCelebration", Random.Range(1,3));
		m_BowlerAnimator.SetTrigger("Celebrate");
	}

	public void Reset() {
		m_BowlerAnimator.Rebind();
		m_BallIcon.gameObject.SetActive(false);
	}
}
