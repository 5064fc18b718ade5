/*
 * Passes each call on to the fielders in m_Fielders: readying them, marking those of one
 * FielderType active, telling them the ball stopped, or resetting them.
 */
using UnityEngine;

public class FielderController : MonoBehaviour
{
    [SerializeField] private Fielder[] m_Fielders;

    public void ReadyFielders(bool isReady)
    {
        for (int i = 0; i < m_Fielders.Length; i++)
        {
            m_Fielders[i].Ready(isReady);
        }
    }

    public void ActivateFielder(FielderType fielderType)
    {
        for (int i = 0; i < m_Fielders.Length; i++)
        {
            if (m_Fielders[i].FielderType == fielderType)
            {
                // Fielders may share a type: every match is activated, and none is if no type
                // matches.
                m_Fielders[i].isActive = true;
            }
        }
    }

    public void BallStopped()
    {
        for (int i = 0; i < m_Fielders.Length; i++)
        {
            m_Fielders[i].BallStopped();
        }
    }

    public void Reset()
    {
        for (int i = 0; i < m_Fielders.Length; i++)
        {
            m_Fielders[i].ResetFielder();
        }
    }
}
