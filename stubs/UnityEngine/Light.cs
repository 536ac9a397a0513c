// Stand-in for UnityEngine.Light, RenderSettings and Gizmos: lighting values are kept; drawing does nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color ambientLight { get; set; } = Color.gray;
        public static Material skybox { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
