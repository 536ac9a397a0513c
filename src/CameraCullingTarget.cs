/*
 * Swaps a mesh's materials between its originals and translucent copies when the camera's culling
 * box detects or releases it.
 */
using UnityEngine;

public class CameraCullingTarget : MonoBehaviour
{
    /// <summary>
    /// Shared by all targets and looked up once, by the first target whose Start finds it unset.
    /// </summary>
    static Shader transparentShader;
    MeshRenderer meshRenderer;
    Material[] tempMaterials;
    Material[] materials;

    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        // The renderer's materials getter returns per-renderer instances; these are kept as the
        // set that UnDetected puts back.
        tempMaterials = meshRenderer.materials;

        if (Extensions.IsNull(transparentShader))
        {
            transparentShader = Shader.Find("Mobile/TransparentShader");
        }
    }

    public void Detected()
    {
        // The faded materials are built on the first Detected call and reused after. Each keeps
        // the original main texture at 10% alpha.
        if (materials == null)
        {
            materials = new Material[tempMaterials.Length];

            for (int i = 0; i < materials.Length; i++)
            {
                Material m = new Material(transparentShader);
                m.SetColor("_Color", new Color(1, 1, 1, 0.1f));
                m.SetTexture("_MainTex", tempMaterials[i].GetTexture("_MainTex"));
                materials[i] = m;
            }
        }

        meshRenderer.materials = materials;
    }

    public void UnDetected()
    {
        meshRenderer.materials = tempMaterials;
    }
}
