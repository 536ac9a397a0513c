// Stand-in for UnityEngine.PostProcessing.GraphicsUtils: only Destroy, which hands on to Object.Destroy.
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
