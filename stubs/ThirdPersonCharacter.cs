// Stand-in for Standard Assets' ThirdPersonCharacter: Move walks the transform by
// move * Time.deltaTime and turns it to face the horizontal direction of the move.
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour
{
    public void Move(Vector3 move, bool crouch, bool jump)
    {
        transform.position += move * Time.deltaTime;

        Vector3 horizontal = new Vector3(move.x, 0f, move.z);
        if (horizontal.sqrMagnitude > 0f)
        {
            transform.rotation = Quaternion.LookRotation(horizontal);
        }
    }
}
