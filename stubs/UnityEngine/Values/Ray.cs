// Stand-in for UnityEngine.Ray: an origin and a (normalized) direction.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 directionValue;

        public Vector3 origin { get; set; }

        // Kept normalized, as the engine does.
        public Vector3 direction
        {
            get => directionValue;
            set
            {
                float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
                directionValue = length > 1e-5f ? value * (1f / length) : Vector3.zero;
            }
        }
    }
}
