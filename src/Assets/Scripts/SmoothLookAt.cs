/*
 * Turns this object toward a target each physics step, either easing by a slerp fraction of
 * damping times deltaTime or snapping at once. Nothing happens while no target is set.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{   
    public Transform target;
    
    private Transform _myTransform; // our transform   
    
    public float damping = 6.0f;
    public bool smooth = true;
    
    void Awake() 
    {
        _myTransform = transform;
    }

    void FixedUpdate()
    {  
        if (target)
        { 
            if (smooth)
            {
                Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
                _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                Vector3 dir = target.position - _myTransform.position;
                // The snap rotation carries forward onto the normalized direction to the target.
                _myTransform.rotation = Quaternion.FromToRotation(Vector3.forward, dir.normalized);
            }
        }
    }
}
