// A small working stand-in for the DOTween tween library (DG.Tweening): the shortcut tweens on Transform and Material (DOMoveX, DOScale, DOShakeScale, DOJump, ...).
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Tweens that change a Transform or a Material. Each reads its start value when it starts (after its delay).</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return new ValueTween<float>(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, Lerp.Float, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTween<float>(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, Lerp.Float, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTween<float>(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, Lerp.Float, endValue, duration);
        }

        /// <summary>Rotates the shortest way to the given world euler angles.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            var tweener = new ValueTween<Vector3>(target, () => target.rotation.eulerAngles,
                v => target.rotation = Quaternion.Euler(v), Lerp.Vector, endValue, duration);
            tweener.fixEnd = ShortestAngles;
            return tweener;
        }

        /// <summary>Rotates to the given local euler angles; FastBeyond360 turns the full way (e.g. 360 = one whole turn).</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tweener = new ValueTween<Vector3>(target, () => target.localEulerAngles,
                v => target.localRotation = Quaternion.Euler(v), Lerp.Vector, endValue, duration);
            if (mode == RotateMode.Fast) tweener.fixEnd = ShortestAngles;
            return tweener;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTween<Vector3>(target, () => target.localScale, v => target.localScale = v, Lerp.Vector, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Shakes the local scale by random offsets of up to 'strength', 'vibrato' times a second, each drawn within
        /// 'randomness' degrees of the opposite of the last, shrinking to nothing. Ends on the start scale.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            Vector3[] points = null;
            var tweener = new ValueTween<Vector3>(target, () => target.localScale, v => target.localScale = v, Lerp.Vector, Vector3.zero, duration);
            tweener.onBegin = start => points = ShakePoints(duration, strength, vibrato, randomness);
            tweener.evaluate = (start, end, t) => Add(start, AlongPoints(points, t));
            tweener.ease = Ease.Linear;
            return tweener;
        }

        /// <summary>
        /// Jumps to endValue in 'numJumps' arcs 'jumpPower' high. Returns a Sequence holding the move.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            int jumps = Math.Max(numJumps, 1);
            var move = new ValueTween<Vector3>(target, () => target.position, v => target.position = v, Lerp.Vector, endValue, duration);
            move.ease = Ease.Linear;
            move.evaluate = (start, end, t) =>
            {
                Vector3 p = Lerp.Vector(start, end, t);
                float phase = t * jumps - (float)Math.Floor(t * jumps);
                if (t >= 1f) phase = 0f;
                p.y += jumpPower * 4f * phase * (1f - phase);
                return p;
            };
            Sequence sequence = DOTween.Sequence();
            sequence.Append(move);
            return sequence;
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return new ValueTween<Color>(target, () => target.color, c => target.color = c, Lerp.Colour, endValue, duration);
        }

        static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        // The end angles moved by whole turns so each axis turns the short way (at most 180 degrees).
        static Vector3 ShortestAngles(Vector3 start, Vector3 end)
        {
            return new Vector3(start.x + DeltaAngle(start.x, end.x), start.y + DeltaAngle(start.y, end.y), start.z + DeltaAngle(start.z, end.z));
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        // Offsets from the start: zero, the shake points, zero again.
        static Vector3[] ShakePoints(float duration, float strength, int vibrato, float randomness)
        {
            int count = Math.Max(2, (int)Math.Round(vibrato * duration));
            var points = new Vector3[count + 1];
            Vector3 direction = RandomDirection();
            float mix = Math.Min(Math.Max(randomness, 0f), 180f) / 180f;
            for (int i = 1; i < count; i++)
            {
                Vector3 opposite = new Vector3(-direction.x, -direction.y, -direction.z);
                direction = Normalize(Lerp.Vector(opposite, RandomDirection(), mix), opposite);
                float size = strength * (count - i) / count;
                points[i] = new Vector3(direction.x * size, direction.y * size, direction.z * size);
            }
            return points;
        }

        static Vector3 AlongPoints(Vector3[] points, float t)
        {
            int segments = points.Length - 1;
            float at = Math.Min(Math.Max(t, 0f), 1f) * segments;
            int i = Math.Min((int)at, segments - 1);
            return Lerp.Vector(points[i], points[i + 1], at - i);
        }

        static Vector3 RandomDirection()
        {
            Vector3 v = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
            return Normalize(v, new Vector3(0f, 1f, 0f));
        }

        static Vector3 Normalize(Vector3 v, Vector3 fallback)
        {
            float length = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            if (length < 1e-5f) return fallback;
            return new Vector3(v.x / length, v.y / length, v.z / length);
        }
    }
}
