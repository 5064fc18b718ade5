/*
 * Turns a touch swipe into a cricket shot for the batsman, then decides when and how hard the ball
 * is struck. Update collects a swipe while GameManager allows a shot, and PlayShot picks a shot
 * type, starts its animation and picks a direction Transform from the normal or power ("_6") set.
 * CheckShotTiming measures the ball-to-bat distance every frame, and once the ball is within 2
 * units it either hits or leaves the ball. SetShotTiming sets the force from that distance, and
 * HitBall launches the ball, moves the camera and sends fielders. Reset clears the per-ball state
 * before the next delivery.
 */
using UnityEngine;

public class BatsmanStriker : MonoBehaviour {
	// Properties
	AudioSource m_AudioSource;
	Collider m_Collider;

	[SerializeField]
	BatsmanAnimator m_BatsmanAnimator;
	[SerializeField]
	Bat m_Bat;

	// Batsman Shot Direction
	[Header("Shot Selection Normal")]
	[SerializeField]
	Transform m_LateCut;
	[SerializeField]
	Transform m_Cut;
	[SerializeField]
	Transform m_SquareCut;
	[SerializeField]
	Transform m_CoverDrive;
	[SerializeField]
	Transform m_StraightDrive;
	[SerializeField]
	Transform m_OnDrive;
	[SerializeField]
	Transform m_Pull;
	[SerializeField]
	Transform m_Hook;

	// Batsman Shot Direction
	[Header("Shot Selection 6's")]
	[SerializeField]
	Transform m_LateCut_6;
	[SerializeField]
	Transform m_Cut_6;
	[SerializeField]
	Transform m_SquareCut_6;
	[SerializeField]
	Transform m_CoverDrive_6;
	[SerializeField]
	Transform m_StraightDrive_6;
	[SerializeField]
	Transform m_OnDrive_6;
	[SerializeField]
	Transform m_Pull_6;
	[SerializeField]
	Transform m_Hook_6;

	// Swipe Control
	Vector2 m_FirstPressPos;
	Vector2 m_SecondPressPos;
	Vector2 m_CurrentSwipe;
	/// <summary>
	/// Stays None when a swipe matches no zone. In the Tutorial mode this makes PlayShot ignore the
	/// swipe.
	/// </summary>
	BatsmanShot m_BatsmanShotType;

	// Timing
	float m_BallTiming;
	bool m_PlayShot;
	/// <summary>
	/// Makes the leave-the-ball branch in CheckShotTiming run at most once per delivery, until
	/// Reset clears it.
	/// </summary>
	bool m_IsShotPlayed;

	[HideInInspector]
	public Transform ballHitDirection;

	// Ball Impulse Force
	[Header("Shot force")]
	[SerializeField]
	float m_BallForceEarly;
	[SerializeField]
	float m_BallForcePerfect;
	[SerializeField]
	float m_BallForceLate;
	/// <summary>
	/// Zero means no hit: HitBall does nothing unless SetShotTiming has set a positive force first.
	/// </summary>
	float m_CurrentBallForce;
	float m_BallDistance;

	[HideInInspector]
	public float earlyBallDistance;

	// Audio
	[Header("Audio")]
	[SerializeField]
	AudioClip m_BallHit;

	[Header("Cameras")]
	public GameObject winCamera;
	public GameObject loseCamera;

	public Collider Collider { get { return m_Collider; } }
	public BatsmanShot BatsmanShot { get { return m_BatsmanShotType; } }

	void Awake() {
		m_AudioSource = GetComponent<AudioSource>();
		m_Collider = GetComponent<Collider>();
	}

	void Update() {
		// Swipes are read only while the GameManager allows a shot, but the timing check runs
		// every frame, so an unplayed ball is still left once it arrives.
		if(GameManager.Instance.canPlayShot) {
			SwipeMobile();
		}
		CheckShotTiming();
	}

	void SwipeUnityEditor() {
		if(Input.GetMouseButtonDown(0)) {
			m_FirstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}

		if(Input.GetMouseButtonUp(0)) {
			m_SecondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			m_CurrentSwipe = new Vector2(m_SecondPressPos.x - m_FirstPressPos.x, m_SecondPressPos.y - m_FirstPressPos.y);
			m_CurrentSwipe.Normalize();
			// The zones below are tried in order and the first match wins. For example, a
			// normalised (-0.3, 0.2) is a Cut, not a SquareCut, and (-1, 0) fails Cut's strict x >
			// -1 and becomes a SquareCut.
			m_BatsmanShotType = BatsmanShot.None;
			
			// LateCut
			if(m_CurrentSwipe.x > -0.25f && m_CurrentSwipe.x < 0.25f && m_CurrentSwipe.y > 0.75f) {
				m_BatsmanShotType = BatsmanShot.LateCut;
			}
			else if(m_CurrentSwipe.x > -1f && m_CurrentSwipe.x < -0.25f && m_CurrentSwipe.y > 0f) {
				m_BatsmanShotType = BatsmanShot.Cut;
			}
			else if(m_CurrentSwipe.x < 0f && m_CurrentSwipe.y > -0.5f && m_CurrentSwipe.y < 0.5f) {
				m_BatsmanShotType = BatsmanShot.SquareCut;
			}
			else if(m_CurrentSwipe.x > -1f && m_CurrentSwipe.x < -0.25f && m_CurrentSwipe.y > -1f && m_CurrentSwipe.y < 0f) {
				m_BatsmanShotType = BatsmanShot.CoverDrive;
			}
			else if(m_CurrentSwipe.x > -0.25f && m_CurrentSwipe.x < 0.25f && m_CurrentSwipe.y < -0.75f) {
				m_BatsmanShotType = BatsmanShot.StraightDrive;
			}
			else if(m_CurrentSwipe.x > 0.25f && m_CurrentSwipe.x < 1f && m_CurrentSwipe.y < 0f) {
				m_BatsmanShotType = BatsmanShot.OnDrive;
			}
			else if(m_CurrentSwipe.x > 0f && m_CurrentSwipe.y > -0.5f && m_CurrentSwipe.y < 0.5f) {
				m_BatsmanShotType = BatsmanShot.Pull;
			}
			else if(m_CurrentSwipe.x > 0.25f && m_CurrentSwipe.x < 1f && m_CurrentSwipe.y > 0f) {
				m_BatsmanShotType = BatsmanShot.Hook;
			}

			PlayShot();
		}
	}

	/// <summary>
	/// Only the first touch is tracked. The swipe runs from where it Began to where it Ended, and
	/// shot zones use the normalised direction, so swipe length does not matter.
	/// </summary>
	void SwipeMobile() {
		if(Input.touches.Length > 0) {
			Touch firstTouch = Input.GetTouch(0);

			if(firstTouch.phase == TouchPhase.Began) {
				m_FirstPressPos = new Vector2(firstTouch.position.x, firstTouch.position.y);
			}

			if(firstTouch.phase == TouchPhase.Ended) {
				m_SecondPressPos = new Vector2(firstTouch.position.x, firstTouch.position.y);
				m_CurrentSwipe = new Vector3(m_SecondPressPos.x - m_FirstPressPos.x, m_SecondPressPos.y - m_FirstPressPos.y);
				m_CurrentSwipe.Normalize();
				// A tap with no movement normalises to (0, 0), which matches no zone and leaves
				// None.
				m_BatsmanShotType = BatsmanShot.None;

				// LateCut
				if(m_CurrentSwipe.x > -0.25f && m_CurrentSwipe.x < 0.25f && m_CurrentSwipe.y > 0.75f) {
					m_BatsmanShotType = BatsmanShot.LateCut;
				}
				else if(m_CurrentSwipe.x > -1f && m_CurrentSwipe.x < -0.25f && m_CurrentSwipe.y > 0f) {
					m_BatsmanShotType = BatsmanShot.Cut;
				}
				else if(m_CurrentSwipe.x < 0f && m_CurrentSwipe.y > -0.5f && m_CurrentSwipe.y < 0.5f) {
					m_BatsmanShotType = BatsmanShot.SquareCut;
				}
				else if(m_CurrentSwipe.x > -1f && m_CurrentSwipe.x < -0.25f && m_CurrentSwipe.y > -1f && m_CurrentSwipe.y < 0f) {
					m_BatsmanShotType = BatsmanShot.CoverDrive;
				}
				else if(m_CurrentSwipe.x > -0.25f && m_CurrentSwipe.x < 0.25f && m_CurrentSwipe.y < -0.75f) {
					m_BatsmanShotType = BatsmanShot.StraightDrive;
				}
				else if(m_CurrentSwipe.x > 0.25f && m_CurrentSwipe.x < 1f && m_CurrentSwipe.y < 0f) {
					m_BatsmanShotType = BatsmanShot.OnDrive;
				}
				else if(m_CurrentSwipe.x > 0f && m_CurrentSwipe.y > -0.5f && m_CurrentSwipe.y < 0.5f) {
					m_BatsmanShotType = BatsmanShot.Pull;
				}
				else if(m_CurrentSwipe.x > 0.25f && m_CurrentSwipe.x < 1f && m_CurrentSwipe.y > 0f) {
					m_BatsmanShotType = BatsmanShot.Hook;
				}

				PlayShot();
			}
		}
	}

	void PlayShot() {
		// In the Tutorial mode an unmatched swipe returns before canPlayShot is cleared, so the
		// player can swipe again.
		if(PlayerManager.Instance.gameMode == GameMode.Tutorial && m_BatsmanShotType == BatsmanShot.None) {
			return;
		}
		
		m_BatsmanAnimator.PlayShot(m_BatsmanShotType);
		m_PlayShot = true;

		// None has no case here, so a None shot outside the tutorial still animates, but
		// ballHitDirection keeps its value.
		switch(m_BatsmanShotType) {
			case BatsmanShot.LateCut:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_LateCut_6;
				} else {
					ballHitDirection = m_LateCut;
				}
				break;

			case BatsmanShot.Cut:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_Cut_6;
				} else {
					ballHitDirection = m_Cut;
				}
				break;

			case BatsmanShot.SquareCut:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_SquareCut_6;
				} else {
					ballHitDirection = m_SquareCut;
				}
				break;

			case BatsmanShot.CoverDrive:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_CoverDrive_6;
				} else {
					ballHitDirection = m_CoverDrive;
				}
				break;

			case BatsmanShot.StraightDrive:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_StraightDrive_6;
				} else {
					ballHitDirection = m_StraightDrive;
				}
				break;

			case BatsmanShot.OnDrive:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_OnDrive_6;
				} else {
					ballHitDirection = m_OnDrive;
				}
				break;

			case BatsmanShot.Pull:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_Pull_6;
				} else {
					ballHitDirection = m_Pull;
				}
				break;

			case BatsmanShot.Hook:
				if(GameManager.Instance.powerShot) {
					ballHitDirection = m_Hook_6;
				} else {
					ballHitDirection = m_Hook;
				}
				break;
		}

		// Stops further swipes for this delivery, until something else sets the flag again.
		GameManager.Instance.canPlayShot = false;
	}

	void CheckShotTiming() {
		if(GameManager.Instance.Ball != null) {
			// SetShotTiming reads this stored distance.
			m_BallDistance = Vector3.Distance(GameManager.Instance.Ball.transform.position, m_Bat.transform.position);
			// Within 2 units the delivery is settled: a swiped shot is hit or dropped, and an
			// unswiped ball is left.
			if(m_BallDistance <= 2f) {
				if(m_PlayShot) {
					if(ballHitDirection != null) {
						if(m_BatsmanShotType != BatsmanShot.None) {
							HitBall();
						}
					}

					// Clears the timing state after each attempt, so the same swipe cannot hit
					// again on later frames while the ball stays close.
					m_CurrentBallForce = 0;
					m_BallDistance = 0;
					m_BallTiming = 0;
					m_PlayShot = false;
					m_IsShotPlayed = true;
					
				} else if(!m_IsShotPlayed) {
					m_BatsmanAnimator.LeaveTheBall();
					m_IsShotPlayed = true;
					GameManager.Instance.canPlayShot = false;
				}
			} else {
				m_BallTiming += Time.deltaTime;
			}
		}
	}

	public void SetShotTiming() {
		if(PlayerManager.Instance.gameMode == GameMode.Tutorial) {
			m_CurrentBallForce = m_BallForcePerfect;
			HitBall();
		} else {
			// Example with earlyBallDistance 5: a distance of 6 is early and is forced into the
			// straight-drive direction, and 4.5 is perfect.
			if(m_BallDistance > earlyBallDistance) {
				m_CurrentBallForce = m_BallForceEarly;
				ballHitDirection = m_StraightDrive;
			}
			// Strict comparisons: a distance exactly equal to earlyBallDistance, or to
			// earlyBallDistance - 1, leaves the force as it was.
			if(m_BallDistance < earlyBallDistance && m_BallDistance > earlyBallDistance - 1f) {
				m_CurrentBallForce = m_BallForcePerfect;
			}
			// With earlyBallDistance 5, a distance of 1.5 is perfect, while 3 or 0.5 is late.
			if(m_BallDistance < earlyBallDistance - 1f && m_BallDistance >= 0f && ballHitDirection != null) {
				if(m_BallDistance < 2 && m_BallDistance > 1) {
					m_CurrentBallForce = m_BallForcePerfect;
				} else if(m_BallDistance > 0) {
					m_CurrentBallForce = m_BallForceLate;
				}
			}
		}
	}
	
	void HitBall() {
		if(m_CurrentBallForce > 0) {
			m_AudioSource.PlayOneShot(m_BallHit);
			UIManager.Instance.inputScreen.TogglePowerButton(false);

			// Turns off the striker's collider and the GameManager's miss trigger as soon as the
			// ball is struck.
			m_Collider.enabled = false;
			GameManager.Instance.missTrigger.enabled = false;
			
			// Hit Ball
			if(GameManager.Instance.Ball != null) {
				GameManager.Instance.Ball.RigidBody.useGravity = true;
				// Zeroing the velocity first means the launch speed is exactly the chosen force
				// along the direction's up vector, whatever the delivery speed was.
				GameManager.Instance.Ball.RigidBody.velocity = Vector3.zero;
				GameManager.Instance.Ball.PhysicMaterial.bounciness = 0.25f;
				GameManager.Instance.Ball.RigidBody.velocity = ballHitDirection.up * m_CurrentBallForce;
				GameManager.Instance.Ball.TrailRenderer.enabled = true;
				GameManager.Instance.Ball.PredictGroundHit();
			}

			// Field Controller
			GameManager.Instance.currentFieldController.ReadyFielders(false);

			// The match is by value: an early hit restarts with a new ball after 2 seconds and
			// scores 0, and the camera and fielders are not moved. If two force settings hold the
			// same value, the other one takes this branch too.
			if(m_CurrentBallForce == m_BallForceEarly) {
				GameManager.Instance.PlayNewBall(2f);
				GameManager.Instance.UpdateScore(0);
			} else {
				// Only this branch updates isBallInAir, so after an early hit the audio check
				// below reads whatever value it had before.
				GameManager.Instance.isBallInAir = GameManager.Instance.powerShot;

				// Camera
				GameManager.Instance.cameraControl.smoothFollow.enabled = false;
				// The camera stops following and instead looks at the struck ball.
				GameManager.Instance.cameraControl.smoothLookAt.target = GameManager.Instance.Ball.transform;
				GameManager.Instance.cameraControl.smoothLookAt.enabled = true;
				GameManager.Instance.cameraControl.CameraType = CameraType.Normal;

				// Picks the fielders for the region the shot is aimed at. Some shots send more
				// than one fielder, and a None shot sends none.
				switch(m_BatsmanShotType) {
					case BatsmanShot.LateCut:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.ThirdMan);
						break;

					case BatsmanShot.Cut:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.ThirdMan);
						break;

					case BatsmanShot.SquareCut:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.Point);
						break;

					case BatsmanShot.CoverDrive:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.Cover);
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.DeepCover);
						break;

					case BatsmanShot.StraightDrive:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.MidOff);
						break;

					case BatsmanShot.OnDrive:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.LongOn);
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.SquareLeg);
						break;

					case BatsmanShot.Pull:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.MidWicket);
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.DeepSquareLeg);
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.SquareLeg);
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.DeepMidWicket);
						break;

					case BatsmanShot.Hook:
						GameManager.Instance.currentFieldController.ActivateFielder(FielderType.LongLeg);
						break;
				}
			}

			UIManager.Instance.inputScreen.ScoreBoard(true);
			
			// Play BallInAir Audio Clip
			if(GameManager.Instance.isBallInAir) {
				SoundManager.Instance.PlayBallInAirAudio();
			}
		}
	}

	public void SetRandomIdle() {
		m_BatsmanAnimator.SetRandomIdle();
	}

	public void Ready() {
		m_BatsmanAnimator.Ready();
	}

	public void StartCelebration() {
		m_BatsmanAnimator.Celebrate();
		SoundManager.Instance.PlayWinAudio();
	}

	public void Lose() {
		m_BatsmanAnimator.Lose();
		SoundManager.Instance.PlayLoseAudio();
	}

	/// <summary>
	/// Restores the per-delivery state, so the next ball needs a new swipe and a new positive force
	/// before it can be hit.
	/// </summary>
	public void Reset() {
		m_BatsmanShotType = BatsmanShot.None;
		ballHitDirection = null;

		// Timing
		m_CurrentBallForce = 0;
		m_BallTiming = 0;
		m_PlayShot = false;
		m_IsShotPlayed = false;
	}
}
