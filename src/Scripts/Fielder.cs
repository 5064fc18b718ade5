/*
 * Moves one fielder each frame in response to GameManager's ball. While isActive is set, a ball
 * exists and no boundary is flagged, FielderUpdate catches an airborne ball, picks up a grounded
 * one, or steers the NavMeshAgent toward it and moves ThirdPersonCharacter from the agent's
 * desired velocity. Awake records the spawn pose so that ResetFielder can restore it, and a catch
 * notifies the parent FielderController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Fielder : MonoBehaviour {
	// Properties
	Animator m_Animator;
    ThirdPersonCharacter m_Character;
    NavMeshAgent m_NavAgent;
	FielderController m_FieldController;

	[SerializeField]
	FielderType m_FielderType;

	public FielderType FielderType { get { return m_FielderType; } }

	// Position
	[SerializeField]
	Transform m_FielderOffset;
	[SerializeField]
	float m_ActiveDistance = 45f;
	[SerializeField]
	float m_BallCatchDistance = 6f;
	[SerializeField]
	float m_BallStopDistance = 5f;
	[HideInInspector]
	public bool isActive;

	// Rotation
	[SerializeField]
	float m_RotationSpeed = 5f;

	// Spawn
	Vector3 m_SpawnPosition;
	Quaternion m_SpawnRotation;

	// Awake
	void Awake() {
		m_Animator = GetComponent<Animator>();
		m_Character = GetComponent<ThirdPersonCharacter>();
		m_NavAgent = GetComponent<NavMeshAgent>();
		m_FieldController = transform.parent.GetComponent<FielderController>();

		// The pose is captured before any movement so that ResetFielder can return the fielder
		// here.
		m_SpawnPosition = transform.position;
		m_SpawnRotation = transform.rotation;

		InitFielder();
    }

	void Update() {
		FielderUpdate();
	}

	void InitFielder() {
		// Deep positions get animator value 2 and inner positions get 1. Any other FielderType
		// leaves the parameter unchanged.
		switch(m_FielderType) {
			// Walk
			case FielderType.ThirdMan:
			case FielderType.DeepCover:
			case FielderType.LongOn:
			case FielderType.DeepSquareLeg:
			case FielderType.LongLeg:
			case FielderType.DeepMidWicket:
				m_Animator.SetFloat("FielderType", 2f);
				break;

			// Jog
			case FielderType.Point:
			case FielderType.Cover:
			case FielderType.MidOff:
			case FielderType.MidWicket:
			case FielderType.SquareLeg:
				m_Animator.SetFloat("FielderType", 1f);
				break;
		}
	}
	void FielderUpdate() {
		if(isActive && GameManager.Instance.Ball != null && !GameManager.Instance.boundary) {
			float distanceToBall = Vector3.Distance(m_FielderOffset.position, GameManager.Instance.Ball.transform.position);

			// With the default distances (catch 6, stop 5), a grounded ball between 5 and 6 units
			// away matches neither inner branch. It is not chased either, because the chase branch
			// needs at least the catch distance.
			if(distanceToBall < m_BallCatchDistance) {
				if(GameManager.Instance.isBallInAir) {
					StopAndDisableBall();
					GameManager.Instance.isLevelFailed = true;
					m_Animator.SetBool("CatchBall", true);
					
					GameManager.Instance.UpdateScore(-1);
					UIManager.Instance.inputScreen.ScoreBoard(true);

					GameManager.Instance.ShowUmpireOut(3f);
					SoundManager.Instance.PlayCommentary(OutType.Catch);
					SoundManager.Instance.PlayCrowdCheerAudio();
				} else if(distanceToBall < m_BallStopDistance) {
					int randomPick = Random.Range(1, 3);
					m_Animator.SetFloat("RandomPick", randomPick);
					
					m_Animator.SetBool("PickBall", true);

					GameManager.Instance.PlayNewBall(2f);
					GameManager.Instance.UpdateScore(0);
					SoundManager.Instance.PlayCommentary(ShotType.StraighToTheFielder);
				}
			} else if(distanceToBall < m_ActiveDistance) {
				if(GameManager.Instance.isBallInAir) {
					m_NavAgent.SetDestination(GameManager.Instance.ballCatchPosition);
				} else if(distanceToBall > m_BallStopDistance) {
					// For a grounded ball, the target is 5 units along BallHitDirection's up axis
					// from the ball rather than the ball itself.
					Vector3 position = GameManager.Instance.Ball.transform.position + (GameManager.Instance.BallHitDirection.up * 5f);
					m_NavAgent.SetDestination(position);
				} else {
					m_NavAgent.SetDestination(GameManager.Instance.Ball.transform.position);
				}

				// Without an enabled agent, no movement or rotation is applied this frame.
				if(!m_NavAgent.enabled) return;

				// Move
				if(m_NavAgent.remainingDistance > m_NavAgent.stoppingDistance) {
					// Movement goes through ThirdPersonCharacter at half the agent's desired
					// velocity.
					m_Character.Move(m_NavAgent.desiredVelocity / 2, false, false);
				} else {
					// Stop Move
					m_Character.Move(Vector3.zero, false, false);

					// Rotate
					Vector3 direction = (GameManager.Instance.Ball.transform.position - transform.position).normalized;
					Quaternion lookRotation = Quaternion.LookRotation(direction);

					transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * m_RotationSpeed);
					// Slerp eases toward the ball over several frames. Zeroing X and Z keeps the
					// fielder upright when the ball is above or below.
					transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
				}
			}
		} else {
			// This runs every frame while the fielder is inactive, keeping the agent stopped and
			// the animator parameter at 2.
			BallStopped();
			m_Character.Move(Vector3.zero, false, false);
		}
	}

	public void Ready(bool isReady) {
		switch(m_FielderType) {
			// Walk
			case FielderType.ThirdMan:
			case FielderType.DeepCover:
			case FielderType.LongOn:
			case FielderType.DeepSquareLeg:
			case FielderType.LongLeg:
			case FielderType.DeepMidWicket:
				break;

			// Jog
			case FielderType.Point:
			case FielderType.Cover:
			case FielderType.MidOff:
			case FielderType.MidWicket:
			case FielderType.SquareLeg:
				// Only inner fielders have the Ready pose toggled; deep fielders ignore the call.
				m_Animator.SetBool("Ready", isReady);
				break;
		}
	}

	public void ResetFielder() {
		transform.position = m_SpawnPosition;
		transform.rotation = m_SpawnRotation;

		m_Animator.SetBool("PickBall", false);
		m_Animator.SetBool("CatchBall", false);
		m_Animator.Rebind();

		InitFielder();
		// This leaves the fielder inactive, with the agent stopped and its path cleared.
		BallStopped();
	}

	public void BallStopped() {
		isActive = false;
		m_NavAgent.isStopped = true;
		m_NavAgent.ResetPath();
		m_Animator.SetFloat("FielderType", 2f);
	}

	void StopAndDisableBall() {
		m_FieldController.BallStopped();
		m_Character.Move(Vector3.zero, false, false);
		GameManager.Instance.Ball.gameObject.SetActive(false);
	}

	IEnumerator WaitAndDisableBall(float waitTime) {
        yield return new WaitForSeconds(waitTime);

		GameManager.Instance.Ball.gameObject.SetActive(false);
    }
}
