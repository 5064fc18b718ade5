using UnityEngine;

public class LowMatchPointPopUp : MonoBehaviour
{
}
