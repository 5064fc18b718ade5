using UnityEngine;

public class UnlockCountryPopUp : MonoBehaviour
{
}
