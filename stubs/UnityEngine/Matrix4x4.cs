// Stand-in for UnityEngine.Matrix4x4: translation-rotation-scale transforms of points.
namespace UnityEngine
{
    /// <summary>
    /// Only the TRS parts are kept, with no element access or matrix products as in Unity.
    /// </summary>
    public struct Matrix4x4
    {
        private Vector3 t;
        private Quaternion r;
        private Vector3 s;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { t = pos, r = q, s = s };

        public Vector3 MultiplyPoint3x4(Vector3 p) => t + r * Vector3.Scale(s, p);
    }
}
