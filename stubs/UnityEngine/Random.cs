// Stand-in for UnityEngine.Random: a seedable generator (int Range excludes max, float Range includes it).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();
        private static int seedValue;

        public static int seed
        {
            get => seedValue;
            set => InitState(value);
        }

        public static void InitState(int seed)
        {
            seedValue = seed;
            rng = new System.Random(seed);
        }

        public static float value => (float)rng.NextDouble();

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);

        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do
                {
                    p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (p.sqrMagnitude > 1f);
                return p;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 p;
                do
                {
                    p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                }
                while (p.sqrMagnitude > 1f);
                return p;
            }
        }

        public static Quaternion rotation =>
            new Quaternion(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)).normalized;
    }
}
