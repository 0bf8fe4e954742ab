// Stand-in for UnityEngine.RaycastHit: what Physics.Raycast found (left default on a miss).
namespace UnityEngine
{
    public struct RaycastHit
    {
        // Filled by the stand-in's Physics.Raycast.
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }
}
