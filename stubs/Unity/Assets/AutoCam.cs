// Stand-in for the Unity Standard Assets AutoCam camera rig: follows the target's position and yaw.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform m_Target;
        public float m_MoveSpeed = 3;
        public float m_TurnSpeed = 1;

        void LateUpdate()
        {
            if (m_Target == null)
            {
                return;
            }
            transform.position = Vector3.Lerp(transform.position, m_Target.position, Time.deltaTime * m_MoveSpeed);
            Quaternion yaw = Quaternion.Euler(0, m_Target.eulerAngles.y, 0);
            transform.rotation = Quaternion.Lerp(transform.rotation, yaw, Time.deltaTime * m_TurnSpeed);
        }
    }
}
