// Stand-in for UnityEngine.Bounds: an axis-aligned box (center and extents).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        [SerializeField]
        private Vector3 centerValue;

        [SerializeField]
        private Vector3 extentsValue;

        internal Bounds(Vector3 center, Vector3 size)
        {
            centerValue = center;
            extentsValue = size * 0.5f;
        }

        public Vector3 center => centerValue;

        public Vector3 min => centerValue - extentsValue;

        public Vector3 max => centerValue + extentsValue;
    }
}
