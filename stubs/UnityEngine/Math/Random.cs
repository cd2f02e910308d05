// Stand-in for the Unity engine: UnityEngine.Random (Range: int max exclusive, float max inclusive).
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// A seed gives other numbers than Unity's generator.
        /// </summary>
        static System.Random rng = new System.Random();

        // 测试可固定种子
        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
    }
}
