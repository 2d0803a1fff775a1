// Stand-in for Cinemachine: a plain stand-in for the free-look camera rig, holding the axis speeds.
using System;
using UnityEngine;

namespace Cinemachine
{
    [Serializable]
    public struct AxisState
    {
        public float m_MaxSpeed;
    }

    public class CinemachineFreeLook : MonoBehaviour
    {
        public AxisState m_XAxis;
        public AxisState m_YAxis;
    }
}
