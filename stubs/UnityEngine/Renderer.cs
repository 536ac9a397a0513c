// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, ParticleSystemRenderer):
// they keep their materials and settings; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] mats;

        public string sortingLayerName { get; set; } = "Default";

        public Material[] materials
        {
            get
            {
                mats ??= new[] { new Material((Shader)null) { name = name } };
                return mats;
            }
            set => mats = value;
        }

        public Material material
        {
            get => materials.Length > 0 ? materials[0] : null;
            set
            {
                if (mats == null || mats.Length == 0)
                {
                    mats = new Material[1];
                }
                mats[0] = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        private Mesh meshValue;

        public Mesh mesh
        {
            get => meshValue ??= new Mesh { name = name };
            set => meshValue = value;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
    }
}
