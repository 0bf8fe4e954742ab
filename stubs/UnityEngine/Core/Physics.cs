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
        private bool m_Enabled = true;
        [SerializeField]
        private bool m_IsTrigger;

        // A disabled collider is not hit by rays and sends no triggers.
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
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
        private Vector3 m_Center = Vector3.zero;
        [SerializeField]
        private Vector3 m_Size = Vector3.one;

        // In the object's local space.
        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        // The box's centre and half-axes through the transform, and the axis-aligned box around them.
        internal override Bounds WorldBounds()
        {
            Transform t = transform;
            Vector3 worldCenter = t.TransformPoint(m_Center);
            Quaternion rotation = t.rotation;
            Vector3 scale = t.lossyScale;
            Vector3 ax = rotation * new Vector3(m_Size.x * scale.x * 0.5f, 0f, 0f);
            Vector3 ay = rotation * new Vector3(0f, m_Size.y * scale.y * 0.5f, 0f);
            Vector3 az = rotation * new Vector3(0f, 0f, m_Size.z * scale.z * 0.5f);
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
        private bool m_IsKinematic;
        [SerializeField]
        private bool m_UseGravity = true;

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public bool useGravity
        {
            get { return m_UseGravity; }
            set { m_UseGravity = value; }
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

        private sealed class Entry
        {
            public Collider collider;
            public GameObject gameObject;
            public bool isTrigger;
            public Vector3 min;
            public Vector3 max;
            public Rigidbody body;
            public float sweepMin;
            public float sweepMax;
        }

        // After each fixed step: OnTriggerEnter for each pair of live colliders, one of them a trigger,
        // whose boxes overlap now and did not at the last check. Sent to the scripts on both objects
        // (and on an attached Rigidbody's object), disabled scripts included, as in Unity.
        internal static void RunTriggers()
        {
            List<Entry> entries = new List<Entry>();
            Vector3 low = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            Vector3 high = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            foreach (Collider collider in World.colliders)
            {
                if (!IsLive(collider))
                {
                    continue;
                }
                Bounds b = collider.bounds;
                Entry entry = new Entry();
                entry.collider = collider;
                entry.gameObject = collider.gameObject;
                entry.isTrigger = collider.isTrigger;
                entry.min = b.min;
                entry.max = b.max;
                entry.body = collider.AttachedRigidbody();
                entries.Add(entry);
                low = new Vector3(Math.Min(low.x, entry.min.x), Math.Min(low.y, entry.min.y), Math.Min(low.z, entry.min.z));
                high = new Vector3(Math.Max(high.x, entry.max.x), Math.Max(high.y, entry.max.y), Math.Max(high.z, entry.max.z));
            }

            // Sweep along the axis the colliders spread most on (the running direction, mostly).
            int axis = 0;
            if (high.y - low.y > high.x - low.x)
            {
                axis = 1;
            }
            if (high.z - low.z > Math.Max(high.x - low.x, high.y - low.y))
            {
                axis = 2;
            }
            foreach (Entry entry in entries)
            {
                entry.sweepMin = axis == 0 ? entry.min.x : axis == 1 ? entry.min.y : entry.min.z;
                entry.sweepMax = axis == 0 ? entry.max.x : axis == 1 ? entry.max.y : entry.max.z;
            }
            entries.Sort((a, b) => a.sweepMin.CompareTo(b.sweepMin));

            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry a = entries[i];
                for (int j = i + 1; j < entries.Count; j++)
                {
                    Entry b = entries[j];
                    if (b.sweepMin >= a.sweepMax)
                    {
                        break;
                    }
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    if (!(a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z))
                    {
                        continue;
                    }
                    if (ReferenceEquals(a.gameObject, b.gameObject) || (!ReferenceEquals(a.body, null) && ReferenceEquals(a.body, b.body)))
                    {
                        continue;
                    }
                    long key = PairKey(a.collider, b.collider);
                    now.Add(key);
                    if (!overlapping.Contains(key))
                    {
                        entered.Add(new KeyValuePair<Collider, Collider>(a.collider, b.collider));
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

    // Layers by number (0..31), with names: Unity's built-in ones, and each new name gets the next free layer.
    public struct LayerMask
    {
        private static readonly string[] names = NewNames();

        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }

        private static string[] NewNames()
        {
            string[] list = new string[32];
            list[0] = "Default";
            list[1] = "TransparentFX";
            list[2] = "Ignore Raycast";
            list[4] = "Water";
            list[5] = "UI";
            return list;
        }

        // Stand-in: there is no project layer list, so a name not seen before takes the next free user layer (8 up).
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == layerName)
                {
                    return i;
                }
            }
            for (int i = 8; i < names.Length; i++)
            {
                if (names[i] == null)
                {
                    names[i] = layerName;
                    return i;
                }
            }
            return -1;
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
