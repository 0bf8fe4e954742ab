// A small working stand-in for the DOTween tween library (DG.Tweening): unclamped interpolation of the tweened value types.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Straight-line interpolation without clamping, so Incremental loops go on past the end value.</summary>
    internal static class Lerp
    {
        internal static float Float(float a, float b, float t) => a + (b - a) * t;

        internal static Vector3 Vector(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Float(a.x, b.x, t), Float(a.y, b.y, t), Float(a.z, b.z, t));
        }

        internal static Color Colour(Color a, Color b, float t)
        {
            return new Color(Float(a.r, b.r, t), Float(a.g, b.g, t), Float(a.b, b.b, t), Float(a.a, b.a, t));
        }
    }
}
