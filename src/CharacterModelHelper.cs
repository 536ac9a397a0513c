/*
 * Loads equipment meshes from Resources under "Model/" and rebinds a skinned mesh to another
 * renderer's skeleton by matching bone names, so the fitted mesh follows the target character's
 * bones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CharacterModelHelper : MonoInstance<CharacterModelHelper>
{
    public void SetEquipment(EquipmentBean eq, SkinnedMeshRenderer skinMesh)
    {
        // If nothing exists at that path, Resources.Load returns null and the renderer is left
        // with no mesh.
        skinMesh.sharedMesh = GetMeshFromPath(eq.Path);
    }

    public Mesh GetMeshFromPath(string path)
    {
        return Resources.Load<Mesh>("Model/"+path);
    }

    public void SwapSkinnedMesh(GameObject targetAttached, SkinnedMeshRenderer fittingMesh)
    {
        var smr = targetAttached.GetComponent<SkinnedMeshRenderer>();
        var boneList = new List<Transform>(smr.bones);
        // Keys are bone names, so two target bones with the same name make ToDictionary throw.
        var boneMap = boneList.ToDictionary(transform => transform.name);
        var bones = fittingMesh.bones;
        for (var i = 0; i < bones.Length; i++)
        {
            var boneName = bones[i].name;
            if (boneMap.ContainsKey(boneName))
            {
                // A bone that is not found by name keeps the fitting mesh's own transform, and
                // only an error is logged.
                bones[i] = boneMap[boneName];
            }
            else
            {
                Debug.LogError("Failed to get bone: " + boneName);
            }
        }

        fittingMesh.bones = bones;
        fittingMesh.rootBone = smr.rootBone;
    }
}
