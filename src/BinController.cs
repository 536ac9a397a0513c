/*
 * Marks a drop target for one garbage type. It compares a dropped garbage's type with its own and
 * plays a correct or wrong particle after a short delay. It also exposes its collider and snap
 * point, so the drag controller can enable the bin only while dragging and place dropped garbage
 * on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BinController : MonoBehaviour
{
    [SerializeField]
    private GarbageType garbageType;

    [SerializeField]
    private BoxCollider boxCollider;

    [SerializeField]
    private Transform snapTransform;

    [SerializeField]
    private ParticleSystem correctParticlePrefab;

    [SerializeField]
    private ParticleSystem wrongParticlePrefab;

    public BoxCollider BoxCollider { get { return boxCollider; } }

    public Transform SnapTransform { get { return snapTransform; } }

    public bool CheckIsMatchGarbageTypeAndPlayParticle(GarbageController garbageController)
    {
        bool isMatchGarbageType = CheckIsMatchGarbageType(garbageController);
        ParticleSystem particleToPlay = isMatchGarbageType ? correctParticlePrefab : wrongParticlePrefab;
        // The match result is returned at once, while the chosen particle plays 0.8 seconds later
        // from a coroutine on this bin.
        StartCoroutine(WaitToPlayParticle(particleToPlay));
        return isMatchGarbageType;
    }

    public bool CheckIsMatchGarbageType(GarbageController garbageController)
    {
        return garbageController.GarbageType == garbageType;
    }

    public void SetEnabledCollider(bool enabled)
    {
        boxCollider.enabled = enabled;
    }

    private IEnumerator WaitToPlayParticle(ParticleSystem particleToPlay)
    {
        yield return new WaitForSeconds(0.8f);
        particleToPlay.Play();
    }
}
