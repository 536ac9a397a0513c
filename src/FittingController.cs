/*
 * Keeps at most one fitted object per equipment slot (body, hair or prop) on a character. Fitting
 * a mesh first destroys whatever that slot held and records the mesh's grandparent object as the
 * slot's new occupant. It then swaps the skinned mesh onto the slot's attachment point through the
 * shared model helper.
 */
using System;
using System.Collections;
using UnityEngine;

public class FittingController : MonoBehaviour
{
    public EquipmentType type;
    public GameObject bodyAttached;
    public GameObject hairAttached;
    public GameObject propAttached;
    private GameObject currentBody;
    private GameObject currentHair;
    private GameObject currentProp;

    public void FittingEquipment(SkinnedMeshRenderer fittingMesh, EquipmentType type)
    {
        DeleteEquipment(type);

        // The object that is recorded, and later destroyed, sits two levels above the renderer, so
        // the mesh must be at least that deep in its hierarchy.
        var fittingObject = fittingMesh.transform.parent.parent.gameObject;
        GameObject targetAttached;
        switch (type)
        {
            case EquipmentType.Body:
                currentBody = fittingObject;
                targetAttached = bodyAttached;
                break;
            case EquipmentType.Hair:
                currentHair = fittingObject;
                targetAttached = hairAttached;
                break;
            case EquipmentType.Prop:
                currentProp = fittingObject;
                targetAttached = propAttached;
                break;
            default:
                // Equipment types other than the three slots are refused with an exception, here
                // and in DeleteEquipment.
                throw new ArgumentOutOfRangeException();
        }

        Fitting(targetAttached, fittingMesh);
    }

    public void DeleteEquipment(EquipmentType type)
    {
        GameObject currentMesh;
        switch (type)
        {
            case EquipmentType.Body:
                currentMesh = currentBody;
                break;
            case EquipmentType.Hair:
                currentMesh = currentHair;
                break;
            case EquipmentType.Prop:
                currentMesh = currentProp;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        DestroyGameObjectMesh(currentMesh);
    }

    private void DestroyGameObjectMesh(GameObject currentMesh)
    {
        // Unity's object truth test is false for both null and already destroyed objects, so an
        // empty or cleared slot is skipped.
        if (currentMesh)
        {
            DestroyImmediate(currentMesh);
        }
    }

    /// <summary>
    /// Fitting Function
    /// </summary>
    /// <param name="targetAttached">Target attached.</param>
    /// <param name="fittingMesh">Fitting mesh.</param>
    private void Fitting(GameObject targetAttached, SkinnedMeshRenderer fittingMesh)
    {
        MonoInstance<CharacterModelHelper>.Instance.SwapSkinnedMesh(targetAttached, fittingMesh);
    }

    /// <summary>
    /// Coroutine that performs the swap after five seconds; unlike FittingEquipment, it neither
    /// clears the slot nor records the new object.
    /// </summary>
    public IEnumerator DoSwapSkinnedMesh(GameObject targetAttached, SkinnedMeshRenderer fittingMesh)
    {
        yield return new WaitForSeconds(5);
        Fitting(targetAttached, fittingMesh);
    }
}
