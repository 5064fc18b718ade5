/*
 * Reacts to ball collisions and predicts where the ball will land. Pitch contact turns gravity on,
 * and ground contact clears GameManager's in-air flag. PredictGroundHit stores an estimated
 * landing point in GameManager.ballCatchPosition.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	Rigidbody m_RigidBody;
	PhysicMaterial m_PhysicsMaterial;
	TrailRenderer m_TrailRenderer;

	public Rigidbody RigidBody { get { return m_RigidBody; } }
	public PhysicMaterial PhysicMaterial { get { return m_PhysicsMaterial; } }
	public TrailRenderer TrailRenderer { get { return m_TrailRenderer; } }

	void Awake() {
		m_RigidBody = GetComponent<Rigidbody>();
		m_PhysicsMaterial = GetComponent<Collider>().material;
		m_TrailRenderer = GetComponent<TrailRenderer>();
	}

	void OnCollisionEnter(Collision collision) {
		// Bounce
		if(collision.collider.CompareTag("Pitch")) {
			m_RigidBody.useGravity = true;
			// Each pitch bounce keeps 80% of the horizontal speed and leaves the vertical
			// component as the physics response set it.
			m_RigidBody.velocity = new Vector3(0.8f * m_RigidBody.velocity.x, m_RigidBody.velocity.y, 0.8f * m_RigidBody.velocity.z);
		}

		if(collision.collider.CompareTag("Ground") && GameManager.Instance.isBallInAir) {
			GameManager.Instance.isBallInAir = false;
		}
	}

	public void PredictGroundHit() {
		float height = 0f - (transform.position.y + 0.5f);
		float gravityAcceleration = Physics.gravity.magnitude;
		float vel = m_RigidBody.velocity.y - 1f; // minus 1 for difference in friction on ground vs predictPosition.

		// This is the positive root of y + vel·t − g·t²/2 = −0.5, the time until the ball is half
		// a unit below zero height. For example, with g = 10, y = 4.5 and velocity.y = 1: vel = 0
		// and height = −5, so time = √1 = 1 s.
		float time = vel/gravityAcceleration + Mathf.Sqrt((vel * vel)/(gravityAcceleration*gravityAcceleration) - 2*height/gravityAcceleration);

		// Predict X and Z point on end-position
		float predictedX = transform.position.x + m_RigidBody.velocity.x * time;
		float predictedZ = transform.position.z + m_RigidBody.velocity.z * time;

		GameManager.Instance.ballCatchPosition = new Vector3(predictedX, 0f, predictedZ);
	}
}
