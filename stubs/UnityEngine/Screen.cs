// Stand-in for UnityEngine.Screen and SystemInfo: sizes and facts the host or a test may set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 96f;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get; set; } = 4096;
    }
}
