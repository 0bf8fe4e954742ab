// Stand-in for UnityEngine.Rect: a 2D rectangle (its y position and its size).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        [SerializeField]
        private float yValue;

        [SerializeField]
        private float widthValue;

        [SerializeField]
        private float heightValue;

        internal Rect(float y, float width, float height)
        {
            yValue = y;
            widthValue = width;
            heightValue = height;
        }

        public float y { get => yValue; set => yValue = value; }
        public float width => widthValue;
        public float height { get => heightValue; set => heightValue = value; }
    }
}
