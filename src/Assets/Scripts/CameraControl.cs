/*
 * Eases the main camera between two preset views, normal and batsman zoom. Each frame, Update
 * moves a follow component's distance and the camera's field of view toward the preset for the
 * current camera type. Setting the CameraType property changes the follow height at once, while
 * distance and field of view change gradually. Awake takes the SmoothFollow and SmoothLookAt
 * components from this same object, and the setter and Update both rely on them.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    [System.Serializable]
    private class CameraSetting
    {
        public float distance;
        public float height;
        public float cameraFieldView;
    }

    public CameraType CameraType
    {
        get { return m_CameraType; }
        set 
        {
            m_CameraType = value;
            switch (m_CameraType)
            {
               case CameraType.Normal:
                  smoothFollow.height = m_NormalCamera.height;
                  break;
               case CameraType.ZoomBatsman:
                  smoothFollow.height = m_ZoomBatsmanCamera.height;
                  break;
            }
        }
    }

    [HideInInspector] public SmoothFollow smoothFollow;
    [HideInInspector] public SmoothLookAt smoothLookAt;

    [SerializeField] private Camera m_MainCamera;
    [SerializeField] private CameraSetting m_NormalCamera;
    [SerializeField] private CameraSetting m_ZoomBatsmanCamera;
    [SerializeField] private float m_FOVLerpSpeed;

    /// <summary>
    /// Assigning this field directly changes the preset that Update eases toward but skips the
    /// immediate height switch done by the CameraType setter.
    /// </summary>
    public CameraType m_CameraType;
    
    private void Awake()
    {
        smoothFollow = GetComponent<SmoothFollow>();
        smoothLookAt = GetComponent<SmoothLookAt>();       
    }
    private void Update()
    {
        UpdateCamera();
    }
    private void UpdateCamera()
    {
        switch (m_CameraType)
        {
            case CameraType.Normal:
                // The lerp factor is deltaTime times speed, so the value nears the target
                // gradually without exact arrival; at speed 2 and 60 fps each frame covers about
                // 3.3% of the remaining gap.
                smoothFollow.distance = Mathf.Lerp(smoothFollow.distance, m_NormalCamera.distance, Time.deltaTime * m_FOVLerpSpeed);
                m_MainCamera.fieldOfView = Mathf.Lerp(m_MainCamera.fieldOfView, m_NormalCamera.cameraFieldView, Time.deltaTime * m_FOVLerpSpeed);
                break;
            case CameraType.ZoomBatsman:
                smoothFollow.distance = Mathf.Lerp(smoothFollow.distance, m_ZoomBatsmanCamera.distance, Time.deltaTime * m_FOVLerpSpeed);
                m_MainCamera.fieldOfView = Mathf.Lerp(m_MainCamera.fieldOfView, m_ZoomBatsmanCamera.cameraFieldView, Time.deltaTime * m_FOVLerpSpeed);
                break;
        }
    }
}
