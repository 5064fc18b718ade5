/*
 * Keeps the camera behind and above a target after each frame's movement. Yaw and height ease
 * toward the target's values, the camera is placed distance units behind along the eased yaw, and
 * it then looks at the target.
 */
using UnityEngine;

[AddComponentMenu ("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
		
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	void LateUpdate ()
	{
		if (!target)
			return;
		
		// Early out if we don't have a target		
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		

		float currentRotationAngle = transform.eulerAngles.y;	
		float currentHeight = transform.position.y;
	
		// Damping times deltaTime is the fraction closed each frame: rotationDamping 3 at 60 fps
		// closes 5% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		

		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt (target);
	}
}
