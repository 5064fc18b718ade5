using UnityEngine;

public class StadiumScreen : MonoBehaviour
{
}
