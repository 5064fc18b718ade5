using UnityEngine;

public class CountryScreen : MonoBehaviour
{
}
