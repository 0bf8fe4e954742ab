// Stand-in for UnityEngine.Transform and RectTransform: an object's place in the hierarchy and its local and world pose.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized]
        internal Transform parentTransform;
        [NonSerialized]
        internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized]
        internal Vector3 localPositionValue = Vector3.zero;
        [NonSerialized]
        internal Quaternion localRotationValue = Quaternion.identity;
        [NonSerialized]
        internal Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        /// <summary>
        /// Read-only in this stub, while Unity's parent also has a setter, which behaves like
        /// SetParent(value, true).
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// Internal in this stub, while Unity's root is public.
        /// </summary>
        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // With worldPositionStays the world pose is kept; otherwise the local pose is kept.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentTransform))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent would put " + name + " under itself; ignored.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;

            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                gameObject.dontDestroyOnLoad = false;
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent != null ? parent.lossyScale : Vector3.one;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }

            if (parent != null && parent.gameObject.isAsset && !gameObject.isAsset)
            {
                World.MarkAsAsset(gameObject);
                return;
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                World.ActiveInHierarchyChanged(gameObject, isActive);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.TransformPoint(localPositionValue) : localPositionValue; }
            set { localPositionValue = parentTransform != null ? parentTransform.InverseTransformPointInternal(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform != null ? parentTransform.rotation * localRotationValue : localRotationValue; }
            set { localRotationValue = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        /// <summary>
        /// Read-only in this stub, while Unity's localEulerAngles can also be set.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
        }

        // The product of the scales up the hierarchy (rotations between them ignored).
        internal Vector3 lossyScale
        {
            // Internal in this stub, while Unity's lossyScale is public.
            get
            {
                Vector3 s = localScaleValue;
                for (Transform t = parentTransform; t != null; t = t.parentTransform)
                {
                    s = new Vector3(s.x * t.localScaleValue.x, s.y * t.localScaleValue.y, s.z * t.localScaleValue.z);
                }
                return s;
            }
        }

        // Rotates in local space by the given Euler angles.
        public void Rotate(Vector3 eulers)
        {
            localRotationValue = localRotationValue * Quaternion.Euler(eulers);
        }

        /// <summary>
        /// Internal in this stub, while Unity's TransformPoint is public; the inverse below is also
        /// internal and is not named InverseTransformPoint as in Unity.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 point)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                Vector3 s = t.localScaleValue;
                point = t.localPositionValue + t.localRotationValue * new Vector3(point.x * s.x, point.y * s.y, point.z * s.z);
            }
            return point;
        }

        internal Vector3 InverseTransformPointInternal(Vector3 point)
        {
            if (parentTransform != null)
            {
                point = parentTransform.InverseTransformPointInternal(point);
            }
            Vector3 p = Quaternion.Inverse(localRotationValue) * (point - localPositionValue);
            return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        // Used when a GameObject's Transform is swapped for a RectTransform.
        internal void CopyPoseAndHierarchyFrom(Transform old)
        {
            localPositionValue = old.localPositionValue;
            localRotationValue = old.localRotationValue;
            localScaleValue = old.localScaleValue;
            parentTransform = old.parentTransform;
            if (parentTransform != null)
            {
                int index = parentTransform.children.IndexOf(old);
                parentTransform.children[index] = this;
            }
            foreach (Transform child in old.children)
            {
                child.parentTransform = this;
                children.Add(child);
            }
            old.children.Clear();
            old.parentTransform = null;
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 anchoredPositionValue;
        [SerializeField]
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        internal RectTransform()
        {
        }

        /// <summary>
        /// Kept apart from localPosition in this stub, so setting it moves nothing, unlike Unity,
        /// where anchoredPosition and localPosition change together.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return anchoredPositionValue; }
            set { anchoredPositionValue = value; }
        }

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        // The rectangle around the pivot (its centre), sized by sizeDelta.
        public Rect rect
        {
            get { return new Rect(-sizeDeltaValue.y * 0.5f, sizeDeltaValue.x, sizeDeltaValue.y); }
        }
    }
}
