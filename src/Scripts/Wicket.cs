using UnityEngine;

public class Wicket : MonoBehaviour
{
    private Vector3 m_SpawnPosition;
    private Quaternion m_SpawnRotation;

    private void Awake()
    {
        m_SpawnPosition = transform.position;
        m_SpawnRotation = transform.rotation;
    }

    public void Reset()
    {
        transform.position = m_SpawnPosition;
        transform.rotation = m_SpawnRotation;
    }
}
