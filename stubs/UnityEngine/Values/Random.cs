// Stand-in for UnityEngine.Random: seedable pseudo-random numbers.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        // Seeds the generator, so a run can be repeated.
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // 0..1, both ends included.
        public static float value => (float)(generator.Next(0, 16777217) / 16777216.0);

        // min..max, both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // min..max-1: the maximum is excluded; min when the range is empty.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return generator.Next(min, max);
            return max + 1 + generator.Next(0, min - max);
        }
    }
}
