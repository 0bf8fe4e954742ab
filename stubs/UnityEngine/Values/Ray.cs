// Stand-in for UnityEngine.Ray: an origin and a (normalized) direction.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Vector3 origin { get => m_Origin; set => m_Origin = value; }

        // Kept normalized, as the engine does.
        public Vector3 direction
        {
            get => m_Direction;
            set
            {
                float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
                m_Direction = length > 1e-5f ? value * (1f / length) : Vector3.zero;
            }
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "Origin: {0}, Dir: {1}", m_Origin, m_Direction);
    }
}
