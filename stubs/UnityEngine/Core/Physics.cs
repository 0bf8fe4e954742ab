// Stand-in for Unity's physics, plain: Collider/BoxCollider boxes, Rigidbody flags, Physics.Raycast against collider bounds, and OnTriggerEnter when boxes start to overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        private static int nextId;

        [NonSerialized]
        internal readonly int id = ++nextId;

        [SerializeField]
        private bool enabledValue = true;
        [SerializeField]
        private bool isTriggerValue;

        // A disabled collider is not hit by rays and sends no triggers.
        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public bool isTrigger
        {
            get { return isTriggerValue; }
            set { isTriggerValue = value; }
        }

        // The world-space box around the collider.
        public Bounds bounds
        {
            get { return WorldBounds(); }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        // The Rigidbody on this object or the nearest parent, which also hears this collider's triggers.
        internal Rigidbody AttachedRigidbody()
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                if (body != null)
                {
                    return body;
                }
            }
            return null;
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 centerValue = Vector3.zero;
        [SerializeField]
        private Vector3 sizeValue = Vector3.one;

        // In the object's local space.
        public Vector3 center
        {
            get { return centerValue; }
            set { centerValue = value; }
        }

        public Vector3 size
        {
            get { return sizeValue; }
            set { sizeValue = value; }
        }

        // The box's centre and half-axes through the transform, and the axis-aligned box around them.
        internal override Bounds WorldBounds()
        {
            Transform t = transform;
            Vector3 worldCenter = t.TransformPoint(centerValue);
            Quaternion rotation = t.rotation;
            Vector3 scale = t.lossyScale;
            Vector3 ax = rotation * new Vector3(sizeValue.x * scale.x * 0.5f, 0f, 0f);
            Vector3 ay = rotation * new Vector3(0f, sizeValue.y * scale.y * 0.5f, 0f);
            Vector3 az = rotation * new Vector3(0f, 0f, sizeValue.z * scale.z * 0.5f);
            Vector3 extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(worldCenter, extents * 2f);
        }
    }

    // Holds the flags the scripts set; nothing is simulated.
    public class Rigidbody : Component
    {
        [SerializeField]
        private bool isKinematicValue;
        [SerializeField]
        private bool useGravityValue = true;

        public bool isKinematic
        {
            get { return isKinematicValue; }
            set { isKinematicValue = value; }
        }

        public bool useGravity
        {
            get { return useGravityValue; }
            set { useGravityValue = value; }
        }
    }

    public static class Physics
    {
        // The pairs of colliders that overlapped at the last check.
        private static HashSet<long> overlapping = new HashSet<long>();

        // The nearest enabled collider on an active object in the mask whose box the ray enters within maxDistance.
        // A ray that starts inside a box doesn't hit it. On a miss hitInfo stays default.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider nearest = null;
            float nearestDistance = maxDistance;
            Vector3 nearestNormal = Vector3.zero;
            foreach (Collider collider in World.colliders)
            {
                if (!IsLive(collider) || (layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                float distance;
                Vector3 normal;
                if (RayEntersBox(ray, collider.bounds, out distance, out normal) && distance <= nearestDistance)
                {
                    nearest = collider;
                    nearestDistance = distance;
                    nearestNormal = normal;
                }
            }
            if (nearest == null)
            {
                return false;
            }
            hitInfo.collider = nearest;
            hitInfo.point = ray.origin + ray.direction * nearestDistance;
            hitInfo.normal = nearestNormal;
            return true;
        }

        private static bool IsLive(Collider collider)
        {
            return !collider.destroyed && collider.enabled && collider.gameObject.activeInHierarchy;
        }

        // Slab test: the distance at which the ray enters the box, and the face it enters through.
        private static bool RayEntersBox(Ray ray, Bounds box, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 origin = ray.origin;
            Vector3 direction = ray.direction;
            Vector3 min = box.min;
            Vector3 max = box.max;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            int enterAxis = -1;
            float enterSign = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-9f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis];
                float t2 = (hi[axis] - o[axis]) / d[axis];
                float sign = -1f;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                    sign = 1f;
                }
                if (t1 > enter)
                {
                    enter = t1;
                    enterAxis = axis;
                    enterSign = sign;
                }
                exit = Math.Min(exit, t2);
            }
            if (enterAxis < 0 || enter < 0f || enter > exit)
            {
                return false;
            }
            distance = enter;
            float[] n = { 0f, 0f, 0f };
            n[enterAxis] = enterSign;
            normal = new Vector3(n[0], n[1], n[2]);
            return true;
        }

        // After each fixed step: OnTriggerEnter for each pair of live colliders on different objects (and not on one
        // Rigidbody), one of them a trigger, whose boxes overlap now and did not at the last check. Sent to the scripts
        // on both objects (and on an attached Rigidbody's object), disabled scripts included, as in Unity.
        internal static void RunTriggers()
        {
            List<Collider> live = World.colliders.FindAll(IsLive);
            List<Bounds> boxes = live.ConvertAll(c => c.bounds);
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if ((!a.isTrigger && !b.isTrigger) || !Overlap(boxes[i], boxes[j]) || ReferenceEquals(a.gameObject, b.gameObject))
                    {
                        continue;
                    }
                    Rigidbody body = a.AttachedRigidbody();
                    if (!ReferenceEquals(body, null) && ReferenceEquals(body, b.AttachedRigidbody()))
                    {
                        continue;
                    }
                    long key = PairKey(a, b);
                    now.Add(key);
                    if (!overlapping.Contains(key))
                    {
                        entered.Add(new KeyValuePair<Collider, Collider>(a, b));
                    }
                }
            }
            overlapping = now;

            foreach (KeyValuePair<Collider, Collider> pair in entered)
            {
                SendTriggerEnter(pair.Key, pair.Value);
                SendTriggerEnter(pair.Value, pair.Key);
            }
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        private static long PairKey(Collider a, Collider b)
        {
            int low = Math.Min(a.id, b.id);
            int high = Math.Max(a.id, b.id);
            return ((long)low << 32) | (uint)high;
        }

        private static void SendTriggerEnter(Collider self, Collider other)
        {
            if (!IsLive(self) || !IsLive(other))
            {
                return;
            }
            SendTo(self.gameObject, other);
            Rigidbody body = self.AttachedRigidbody();
            if (body != null && !ReferenceEquals(body.gameObject, self.gameObject))
            {
                SendTo(body.gameObject, other);
            }
        }

        private static void SendTo(GameObject go, Collider other)
        {
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.awakeCalled && !behaviour.destroyed && go.activeInHierarchy)
                {
                    Messages.Send(behaviour, Messages.For(behaviour).OnTriggerEnter, other);
                }
            }
        }

        internal static void Clear()
        {
            overlapping = new HashSet<long>();
        }
    }

    // Layers by number (0..31), with names: "Default" is layer 0, and each new name takes the next free layer.
    public struct LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default" };

        private int maskValue;

        public static implicit operator int(LayerMask mask)
        {
            return mask.maskValue;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.maskValue = intVal;
            return mask;
        }

        // Stand-in: there is no project layer list, so a name not seen before takes the next free layer (-1 once all 32 are taken).
        public static int NameToLayer(string layerName)
        {
            int layer = names.IndexOf(layerName);
            if (layer < 0 && names.Count < 32)
            {
                names.Add(layerName);
                layer = names.Count - 1;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
