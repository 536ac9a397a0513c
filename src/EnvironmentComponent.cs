/*
 * Each time the object is enabled, its particle emission is turned on or off by
 * RandomUtil.RandomPercent(percent). Objects without a ParticleSystem are left alone.
 */
using UnityEngine;

public class EnvironmentComponent : MonoBehaviour
{
    [SerializeField]
    private float percent;

    private void OnEnable()
    {
        var particleSystem = GetComponent<ParticleSystem>();
        if (particleSystem)
        {
            var emission = particleSystem.emission;
            emission.enabled = RandomUtil.RandomPercent(percent);
        }
    }
}
