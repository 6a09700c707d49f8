// Stand-in for UnityEngine.Random (Unity's engine is not available here): a seeded System.Random with Unity's ranges.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);
        // In [0,1], both ends included, as Unity's.
        public static float value => rng.Next(16777217) / 16777216f;
        public static float Range(float min, float max) => min + (max - min) * value;
        // Maximum excluded; if max < min the range is (max, min]; if they are equal, min.
        public static int Range(int min, int max) =>
            max > min ? min + rng.Next(max - min) : max < min ? min - rng.Next(min - max) : min;

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (p.sqrMagnitude > 1f);
                return p;
            }
        }
    }
}
