/*
 * Drives the rotation speed of a Cinemachine FreeLook camera. Activate writes the current
 * sensitivity into both axes' max speed, and Deactivate writes zero, which stops orbiting.
 * Sensitivity is stored as a fraction of a ceiling that Start captures from the serialized value.
 */
using Cinemachine;
using UnityEngine;

namespace Game.Gameplay.Player
{
    public class PlayerCameraController : MonoBehaviour
    {
        public bool IsEnabled { get; private set; } = false;

        [Header("Cameras")]
        [SerializeField] private Camera defaultCamera;

        [SerializeField] private CinemachineFreeLook cinemachineCamera;

        public Camera DefaultCamera => defaultCamera;
        public CinemachineFreeLook CinemachineCamera => cinemachineCamera;

        [Header("Rotation Settings")]
        [SerializeField] private Vector2 sensetivity = new Vector2(300f, 3.4f);

        /// <summary>
        /// Ceiling for sensitivity, 80% of the inspector value, set once in Start; a SetSensetivity
        /// call before Start scales against zero.
        /// </summary>
        private Vector2 maxSensetivity;

        private void Start()
        {
            // This must run before SetSensetivity overwrites sensetivity. With the default (300,
            // 3.4) the ceiling is (240, 2.72), and the 0.5 call below makes sensetivity (120,
            // 1.36). Because IsEnabled starts false, the axes stay at zero until Activate.
            maxSensetivity = 0.8f * sensetivity;
            SetMaxSpeed(IsEnabled ? sensetivity : Vector2.zero);
            SetSensetivity(0.5f);
        }

        private void SetMaxSpeed(Vector2 speed)
        {
            cinemachineCamera.m_XAxis.m_MaxSpeed = speed.x;
            cinemachineCamera.m_YAxis.m_MaxSpeed = speed.y;
        }

        public void Activate()
        {
            SetMaxSpeed(sensetivity);
            IsEnabled = true;
        }

        public void Deactivate()
        {
            SetMaxSpeed(Vector2.zero);
            IsEnabled = false;
        }

        public void SetSensetivity(float value)
        {
            // The new value reaches the camera only while enabled; otherwise it waits for
            // Activate.
            sensetivity = value * maxSensetivity;

            if (IsEnabled)
                SetMaxSpeed(sensetivity);
        }
    }
}
